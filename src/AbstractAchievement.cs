using System.Collections;
using UnityEngine;

/// <summary>
/// One achievement, a child of AchievementManager. Subclasses set NeededAmount when enabled and
/// CurrentAmount when checked; the first time CurrentAmount reaches NeededAmount the achievement
/// pops through AchievementCanvas, once ever (remembered in the save under the object's name).
/// </summary>
public abstract class AbstractAchievement : MonoBehaviour
{
	[SerializeField]
	private Sprite achievementImage;

	[SerializeField]
	private Sprite achievementLockedImage;

	private int currentAmount;

	public abstract string AchievementName { get; }
	public abstract string AchievementDescription { get; }

	public Sprite AchievementImage { get { return achievementImage; } }
	public Sprite AchievementLockedImage { get { return achievementLockedImage; } }

	public int NeededAmount { get; set; }

	/// <summary>
	/// Subclasses set this after base.CheckAchievement, so reaching the goal is noticed here.
	/// </summary>
	public int CurrentAmount
	{
		get { return currentAmount; }
		set
		{
			currentAmount = value;
			PopIfNewlyComplete();
		}
	}

	/// <summary>
	/// 0..1; exactly 1 once CurrentAmount reaches NeededAmount (more counts as complete too).
	/// </summary>
	public float Progress
	{
		get
		{
			if ( NeededAmount <= 0 )
				return 0;
			return Mathf.Clamp01((float)CurrentAmount / NeededAmount);
		}
	}

	private string PoppedKey { get { return "achievementPopped_" + name; } }

	protected virtual void OnEnable ()
	{
		// Subclasses finish their setup after base.OnEnable, so the check waits one frame.
		StartCoroutine(CheckAfterEnable());
	}

	IEnumerator CheckAfterEnable ()
	{
		yield return null;
		CheckAchievement();
	}

	public virtual void CheckAchievement ()
	{
		PopIfNewlyComplete();
	}

	private void PopIfNewlyComplete ()
	{
		if ( GameSaver.LoadBool(PoppedKey) || Progress < 1 )
			return;
		// Without a canvas in the scene the pop waits for a later check.
		AchievementCanvas canvas = FindObjectOfType<AchievementCanvas>();
		if ( canvas == null )
			return;
		GameSaver.SaveBool(PoppedKey, true);
		canvas.AddAchievementToPop(this);
	}
}
