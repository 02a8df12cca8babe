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

	/// <summary>
	/// Sums saved best stars; each level contributes 0 to 3, so this never exceeds
	/// TotalMaximumWorldStars.
	/// </summary>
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

	/// <summary>
	/// Secret worlds are always unlocked. allLevelsUnlocked reads each level's Unlocked flag, so
	/// levels must have run LoadData first or the result is stale.
	/// </summary>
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
			Unlocked = false;
		}

		allLevelsUnlocked = true;
		foreach ( LevelData level in levelDatas )
		{
			if ( ! level.Unlocked )
			{
				allLevelsUnlocked = false;
			}
		}
	}

    /// <summary>
    /// World 1 counts as already unlocked when no key is stored, so it never triggers an unlock
    /// popup.
    /// </summary>
    void DoUnlock()
    {
		string reserv = GameObjectSingleton<TwoPlayerManager>.Instance.Modifier+"World"+this.World+"IssUnlocked";

		bool allreadyUnlocked = this.World == 1; 
		if ( GameSaver.HasKey(reserv) ) 
		{
			allreadyUnlocked = GameSaver.LoadBool(reserv);
		}

		// Enough stars is not sufficient when a gate level is set: that level needs at least one
		// star, otherwise the world stays locked and nothing is saved.
		if ( LevelNeededToUnlock != null )
		{
			if ( LevelNeededToUnlock.HighestStarsAchieved <= 0 ) 
			{
				this.Unlocked = false;
				return;
			}
		}

		// popup!
		if ( ! allreadyUnlocked )
		{
			GameObjectSingleton<GameInformation>.Instance.PopupWorldUnlocked(this.World);
		}

        this.Unlocked = true;
		GameSaver.SaveBool(reserv, this.Unlocked);
    }

	private void SearchForLevels ()
	{
		// Loads every LevelData under Resources and keeps those matching this world and the secret
		// flag, sorted by level number.
		var a  = Resources.LoadAll<LevelData>(string.Empty).Where(t => t.World == this.World && t.SecretLevel == SecretWorld);
		a = a.OrderBy(t=>t.Level);

		levelDatas = a.ToList();
	}

	/// <summary>
	/// Each call returns a new Material instance, so callers own it and colours never leak between
	/// objects.
	/// </summary>
	private Material NewMaterial ()
	{
		return new Material(Shader.Find("Unlit/Color"));
	}

	public Material GetStaticColor ()
	{
		Material back = NewMaterial();
		back.color = this.StaticColor;
		
		return back;
	}

	public Material GetInteractableColor ()
	{
		Material back = NewMaterial();
		back.color = this.interactableColor;
		
		return back;
	}

	public Material GetPlayer1InteractableColor ()
	{
		Material back = NewMaterial();
		back.color = this.player1InteractableColor;
		
		return back;
	}

	public Material GetPlayer2InteractableColor ()
	{
		Material back = NewMaterial();
		back.color = this.player2InteractableColor;
		
		return back;
	}
}
