/*
 * Asset for one world: display colours, music, its ordered level list and its unlock logic. Star
 * totals are sum-of-level values, and the maximum is three per level. checkIfUnlocked decides
 * whether the world is unlocked: secret worlds always are, others must meet the star threshold and
 * then pass DoUnlock. It also caches whether every level is unlocked. The colour getters each
 * build a new unlit material.
 */
using System.Linq;
using UnityEngine;
using Syrolin;
using System.Collections.Generic;

[CreateAssetMenu (fileName = "_WORLDx",  menuName = "WorldData", order = 1)]
public class WorldData : ScriptableObject 
{
    public bool DisableWorld = false;
    public bool BonusWorld = false;
    public bool SecretWorld = false;

    public string WorldName;
    public int World;
	public bool Unlocked = false;
	public int StarsNeededToUnlock;
	public LevelData LevelNeededToUnlock;
	public Color InterfaceColor = Color.white;
	public Color InterfaceBackgroundColor = Color.black;
	public Color ControllerTextColor = Color.white;

	public PlayerData PlayerPlanet;

	public Color StaticColor;
	public Color interactableColor;
	public Color player1InteractableColor;
	public Color player2InteractableColor;
	public bool UseDarkControllerGlyphs = false;
	public AudioClip WorldMusic;

	public List<LevelData> levelDatas;

	private void OnEnable ()
	{
	}

	public int TotalCurrentWorldStars
	{
		get
		{
			int stars = 0;
			foreach ( LevelData level in levelDatas )
			{
				stars += level.HighestStarsAchieved;
			}

			return stars;
		}
	}

	public int TotalMaximumWorldStars
	{
		get
		{
			// Ten levels give a maximum of 30.
			return levelDatas.Count*3;
		}
	}

	bool allLevelsUnlocked = false;

	public bool AllLevelsUnlocked
	{
		get
		{
			return allLevelsUnlocked;
		}
	}
	
	public string GenerateLeaderboardName
	{
		get 
		{
			return "com.syrolin.tinyplanet.lead."+this.World;
		}
	}

	public void checkIfUnlocked()
	{
		if ( SecretWorld )
		{
			Unlocked = true;
		}
		else if ( GameObjectSingleton<GameInformation>.Instance.StarsOwned >= StarsNeededToUnlock )
		{
			DoUnlock();
		}
		else
		{
			// Being short of stars re-locks the world even if it was saved as unlocked.
			Unlocked = false;
		}

		// Reflects each level's Unlocked as last set, so it is current only after the levels are
		// loaded and this method has run.
		allLevelsUnlocked = true;
		foreach ( LevelData level in levelDatas )
		{
			if ( ! level.Unlocked )
			{
				allLevelsUnlocked = false;
			}
		}
	}

    void DoUnlock()
    {
		// Modifier is part of the key, so each of its values keeps its own unlock record.
		string unlockedKey = GameObjectSingleton<TwoPlayerManager>.Instance.Modifier+"World"+this.World+"IssUnlocked";

		// With no stored key, world 1 counts as already unlocked, so it gets no popup.
		bool alreadyUnlocked = this.World == 1; 
		if ( GameSaver.HasKey(unlockedKey) ) 
		{
			alreadyUnlocked = GameSaver.LoadBool(unlockedKey);
		}

		if ( LevelNeededToUnlock != null )
		{
			// A required level with no stars blocks the unlock; this returns before anything is
			// saved.
			if ( LevelNeededToUnlock.HighestStarsAchieved <= 0 ) 
			{
				this.Unlocked = false;
				return;
			}
		}

		// popup!
		if ( ! alreadyUnlocked )
		{
			GameObjectSingleton<GameInformation>.Instance.PopupWorldUnlocked(this.World);
		}

        this.Unlocked = true;
		GameSaver.SaveBool(unlockedKey, this.Unlocked);
    }

	private void SearchForLevels ()
	{
		// Secret worlds collect only secret levels and normal worlds only normal ones, sorted by
		// level number.
		var levels  = Resources.LoadAll<LevelData>(string.Empty).Where(t => t.World == this.World && t.SecretLevel == SecretWorld);
		levels = levels.OrderBy(t=>t.Level);

		levelDatas = levels.ToList();
	}

	private Material NewMaterial ()
	{
		// Each call creates a new Material instance.
		return new Material(Shader.Find("Unlit/Color"));
	}

	public Material GetStaticColor ()
	{
		Material material = NewMaterial();
		material.color = this.StaticColor;
		
		return material;
	}

	public Material GetInteractableColor ()
	{
		Material material = NewMaterial();
		material.color = this.interactableColor;
		
		return material;
	}

	public Material GetPlayer1InteractableColor ()
	{
		Material material = NewMaterial();
		material.color = this.player1InteractableColor;
		
		return material;
	}

	public Material GetPlayer2InteractableColor ()
	{
		Material material = NewMaterial();
		material.color = this.player2InteractableColor;
		
		return material;
	}
}
