/*
 * Intro screen. Start reads whether the intro was seen before. A coroutine then shows the first
 * clip's image and background colour for three seconds and calls finishIntro. finishIntro marks
 * the intro as seen, hides the black bar and loads the next scene through GoToScene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MoviePlayer : MonoBehaviour {
    [Serializable]
    private class VideoClip {
        public float delay;
        public Color backgroundColor;
        public string fileNameOnMobile;
        public Sprite MobileImage;
        public AudioClip movSound;
    }

    [SerializeField]
    private VideoClip[] videoClips;
    [SerializeField]
    private RawImage playingFrame;
    [SerializeField]
    private RawImage backgroundPanel;
    [SerializeField]
    private Image staticFrame;
    [SerializeField]
    private Image staticBackground;
    private int videoIndex;
    private AudioSource audioSource;

    private bool ableToSkip;
    private bool skipActivated;

    private void Start() {
        int hasViewedIntroMovies = PlayerPrefs.GetInt("HasViewedIntroMovies");
        // GetInt returns 0 for a missing key, so skipping is allowed only after a previous run has
        // reached finishIntro.
        ableToSkip = (hasViewedIntroMovies == 1);

        startIntros();
    }

    private void startIntros() {
        playingFrame.enabled = false;
        backgroundPanel.enabled = false;

        playIntrosMobile();
    }

    private void finishIntro() {
        PlayerPrefs.SetInt("HasViewedIntroMovies", 1);
        FindObjectOfType<ForceBlackBarTransition>().HideBar();
        FindObjectOfType<GoToScene>().LoadScene();
    }

    private void playIntrosMobile() {
        StartCoroutine(ShowImage());
    }

    private IEnumerator ShowImage() {
        staticFrame.sprite = videoClips[0].MobileImage;
        staticBackground.color = videoClips[0].backgroundColor;
        yield return new WaitForSeconds(3f);
        finishIntro();
    }


    private void Update() {
        if (ableToSkip) {
            // skipActivated and StopAllCoroutines keep finishIntro from running twice: once from
            // the key press and again when the three-second wait ends.
            if (Input.anyKeyDown && !skipActivated) {
                skipActivated = true;
                StopAllCoroutines();
                finishIntro();
            }
        }
    }
}
