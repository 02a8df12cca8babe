/*
 * SetWorld must come before LoadLevel; the pair goes to the first SavingUtility found, and nothing
 * happens if none exists.
 */
using UnityEngine;

public class DebugLoadDynamicLevelButton : MonoBehaviour 
{
	private int world;
	private int level;
	
	public void SetWorld ( int _world )
	{
		world = _world;
	}
	
	public void LoadLevel ( int _level )
	{
		level = _level;

		var savingUtility = FindObjectOfType<SavingUtility>();
		if ( savingUtility != null )
		{
			savingUtility.SetTargetLevel(world, level);
			savingUtility.LoadLevelStaggered();
		}
	}
}
