/*
 * Shows queued achievements one at a time as a popup. Each AddAchievementToPop call appends to a
 * shared list and starts one coroutine if none is running. The coroutine takes the front entry,
 * plays a sound, fills the display and sets the animator's "active" flag. It then counts the
 * shared timer down each frame, clears the flag and waits delayBeforeNext seconds before the next
 * entry. DismissCurrentAchievement zeroes that timer, so the current popup ends on the next frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Syrolin;
using UnityEngine.UI;

public class AchievementCanvas : GameObjectSingleton<AchievementCanvas> {

    [SerializeField]
    private float displaytime = 3;

    [SerializeField]
    private float delayBeforeNext = 1;

    [SerializeField]
    private VariableSound popSound;
    float timer = 0;

    [SerializeField]
    private AchievementDisplay achievementDisplay;

    [SerializeField]
    private Animator achievementAnimator;

    private readonly int popupActiveId = Animator.StringToHash("active");

    private List<AbstractAchievement> achievementsToPop = new List<AbstractAchievement>();

    private Coroutine poppingRoutine = null;

    public void AddAchievementToPop(AbstractAchievement achievement)
    {
        achievementsToPop.Add(achievement);
        // The null check keeps a single coroutine; the routine sets it back to null when the list
        // empties, so a later add starts a new one.
        if (poppingRoutine == null)
        {
            poppingRoutine = StartCoroutine(PoppingRoutine());
        }
    }

    public void DismissCurrentAchievement()
    {
        timer = 0;
    }

    IEnumerator PoppingRoutine()
    {
        while (achievementsToPop.Count > 0)
        {
            timer = displaytime;
            SoundSpawner.Instance.PlaySound(popSound);
            achievementDisplay.GenerateAchievement(achievementsToPop[0]);
            achievementAnimator.SetBool(popupActiveId, true);
            achievementsToPop.RemoveAt(0);
            while (timer > 0)
            {
                timer -= Time.deltaTime;
                yield return null;
            }
            achievementAnimator.SetBool(popupActiveId, false);
            yield return new WaitForSeconds(delayBeforeNext);
        }
        poppingRoutine = null;
    }
}
