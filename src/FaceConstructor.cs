/*
 * Lays out a face on UI images from a PlayerData. The eyes and mouth are positioned from scaled
 * offsets, all four sprites are assigned, and each image is then resized to its new sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class FaceConstructor : MonoBehaviour {

    /// <summary>
    /// Converts PlayerData offsets into local UI units, e.g. EyeSpacing 0.1 puts the left eye at x
    /// 43.5 and the right eye at x -43.5.
    /// </summary>
    const float scale = 435;

    [SerializeField] Image leftEye;
    [SerializeField] Image rightEye;
    [SerializeField] Image mouth;
    public Image body;

    public void PlaceFace(PlayerData playerData)
    {
        leftEye.transform.localPosition = new Vector2(playerData.EyeSpacing * scale, playerData.EyeHeight * scale);
        rightEye.transform.localPosition = new Vector2(-playerData.EyeSpacing * scale, playerData.EyeHeight * scale);
        mouth.transform.localPosition = new Vector2(0, -playerData.MouthHeight * scale);

        leftEye.sprite = playerData.DefaultLeftEye;
        rightEye.sprite = playerData.DefaultRightEye;
        mouth.sprite = playerData.DefaultMouth;

        body.sprite = playerData.sprite;

        // Must follow the sprite assignments, because SetNativeSize sizes each image to the sprite
        // it holds at that moment.
        setSizes();
    }

    private void setSizes()
    {
        leftEye.SetNativeSize();
        rightEye.SetNativeSize();
        mouth.SetNativeSize();
        body.SetNativeSize();
    }
}
