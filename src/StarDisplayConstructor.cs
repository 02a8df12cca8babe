/*
 * When data is found, writes the owned star count as " x N"; only if at least one secret star is
 * owned does it activate the secret star objects and write their count the same way.
 */
using UnityEngine;
using Syrolin;
using UnityEngine.UI;

public class StarDisplayConstructor : AbstractDataDependantConstructor {

    [SerializeField]
    private Text starCountText;

    [SerializeField]
    private Text secretStarCountText;

    [SerializeField]
    private GameObject[] secretStarObjects;

    public override void DataWasFound() {
        var info = GameObjectSingleton<GameInformation>.Instance;

        starCountText.text = " x " + info.StarsOwned;
        if (info.SecretStarsOwned > 0) {
            foreach (var go in secretStarObjects) {
                go.SetActive(true);
            }

            secretStarCountText.text = " x " + info.SecretStarsOwned;
        }
    }
}
