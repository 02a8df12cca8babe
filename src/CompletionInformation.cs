/// <summary>
/// Plain record of one level completion: player, world, level, deaths, restarts and time.
/// </summary>
public class CompletionInformation
{

    public string playerId;

    public int world;
    public int level;

    public int deaths;
    public int restarts;

    public float time;

}
