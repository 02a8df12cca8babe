/*
 * Drives the next-level button. On Start it looks up the following level in this world, or else
 * the next world. It removes itself when there is nowhere to go and greys itself out when too few
 * stars are owned. Clicking waits for the black bar transition, then loads either the next level
 * or level 1 of the next world.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

public class GoToNextLevel : MonoBehaviour
{

    [SerializeField] float hideDelay;
    [SerializeField] GameObject nextLevelText;

    LevelData nextLevel;
    WorldData nextWorld;
    WorldData worldData;

    void Start()
    {
        worldData = GameInformation.Instance.CurrentWorldData;

        // Secret worlds never set nextWorld, so in a secret world with no next level the button is
        // removed.
        if (!worldData.SecretWorld)
        {
            nextWorld = GameInformation.Instance.NextWorld;
        }

        nextLevel = GameInformation.Instance.NextLevel;

        bool fullWorldMode = FullWorldModeManager.Instance.FullWorldMode;

        if(nextLevel == null)
        {
            // In full-world mode the button is removed whenever the world has no further level,
            // even if a next world exists.
            if (nextWorld == null || fullWorldMode)
            {
                DestroyImmediate(gameObject);
                return;
            }
        }

        if(nextLevel != null)
        {
            // Compares the total stars owned with the level's threshold, e.g. 10 owned against 12
            // needed locks the button.
            if (GameInformation.Instance.StarsOwned < nextLevel.starsNeededToUnlock)
            {
                LockButton(nextLevel.starsNeededToUnlock);
            }
        }
    }

    void LockButton(int amountNeeded)
    {
        // Hides the label, dims the button to half opacity and disables clicks, then shows the
        // required count through LockedByStars.
        nextLevelText.SetActive(false);
        GetComponent<CanvasGroup>().alpha = 0.5f;
        GetComponent<Button>().interactable = false;
        GetComponent<LockedByStars>().SetLockedStars(amountNeeded);
    }

    public void LoadScene()
    {
        StartCoroutine(DelayBeforeScene());
    }

    IEnumerator DelayBeforeScene()
    {
        yield return new WaitForSeconds(hideDelay);

        BlackBarController blackBar = FindObjectOfType<BlackBarController>();

        yield return new WaitForSeconds(blackBar.FadeDuration + blackBar.BlackWait);

        if (nextLevel == null)
        {
            // SetLevel first switches GameInformation to level 1 of the next world, so the
            // CurrentWorldData and CurrentLevelData read below describe that new level.
            GameInformation.Instance.SetLevel(nextWorld.World, 1);

            worldData = GameInformation.Instance.CurrentWorldData;
            nextLevel = GameInformation.Instance.CurrentLevelData;

            GameLoader.LoadLevel(nextWorld.World, nextLevel.Level, worldData.SecretWorld);
        }
        else
        {
            GameLoader.LoadLevel(worldData.World, nextLevel.Level, worldData.SecretWorld);
        }

    }
}
