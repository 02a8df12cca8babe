/*
 * Once its data is available, fills the view for the current world: it places the world's planet
 * face, shows the localized world name and creates a button for level 1.
 */
using UnityEngine;
using Syrolin;
using UnityEngine.UI;

public class FullWorldModeConstructor : AbstractDataDependantConstructor
{
	[SerializeField]
	private Text worldTitle;
	
	[SerializeField]
	private LevelButton levelButton;
	
	[SerializeField]
	private FaceConstructor planetFace;
	
	public override void DataWasFound ()
	{
		WorldData worldData = GameObjectSingleton<GameInformation>.Instance.CurrentWorldData;
		planetFace.PlaceFace(worldData.PlayerPlanet);
		worldTitle.text = Loca.Get(worldData.WorldName);
		levelButton.CreateButton(worldData.World, 1, false);
	}
}
