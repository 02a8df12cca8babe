/// <summary>
/// A world of the player's own levels: a folder under UserLevels.
/// </summary>
public class UserWorld
{
	public string name { get; private set; }

	public UserWorld(string name)
	{
		this.name = name;
	}
}
