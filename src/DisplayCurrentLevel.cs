/*
 * On each enable, writes the translated "level" word followed by the world and level numbers, e.g.
 * world 2, level 5 gives that word plus " 2 - 5".
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayCurrentLevel : MonoBehaviour {

    void OnEnable ()
    {
        string translatedLevel = Loca.Get("level");

        GetComponent<Text>().text = translatedLevel + " " + GameInformation.Instance.CurrentWorldData.World +
            " - " + GameInformation.Instance.CurrentLevelData.Level;
	}
}
