/*
 * Turns on the star images of a level button, from either the normal set or the secret set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonStarsConstructor : MonoBehaviour {


    [SerializeField] Image[] stars;
    [SerializeField] Image[] secretStars;

    public void setStars(int amount, bool secretLevel)
    {
        // Enables the first amount images, e.g. amount 2 enables index 0 and 1. Nothing is
        // disabled here, and an amount above the array length throws.
        for(int i = 0; i < amount; i++)
        {
            if (secretLevel)
            {
                secretStars[i].enabled = true;
            }
            else
            {
                stars[i].enabled = true;
            }
        }
    }

}
