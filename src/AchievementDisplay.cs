/*
 * Fills one achievement card with the name and description text. A complete achievement gets the
 * unlocked image, a full bar and "Complete"; any other gets the locked image, a bar scaled on x by
 * Progress and a "current/needed" label.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementDisplay : MonoBehaviour {

    [SerializeField]
    private Image imageField;

    [SerializeField]
    private Text nameField;

    [SerializeField]
    private Text descriptionField;

    [SerializeField]
    private Transform progressBar;

    [SerializeField]
    private Text progressTextField;


	public void GenerateAchievement(AbstractAchievement achievement)
    {
        nameField.text = achievement.AchievementName;
        descriptionField.text = achievement.AchievementDescription;

        // Only an exact Progress of 1 counts as complete; any other value, such as 0.5, scales the
        // bar to half its width.
        if (achievement.Progress == 1)
        {
            imageField.sprite = achievement.AchievementImage;
            progressBar.localScale = Vector3.one;
            progressTextField.text = "Complete";
        }
        else
        {
            imageField.sprite = achievement.AchievementLockedImage;
            Vector3 tempScale = Vector3.one;
            tempScale.x = achievement.Progress;
            progressBar.localScale = tempScale;
            progressTextField.text = achievement.CurrentAmount + "/" + achievement.NeededAmount;
        }
    }
}
