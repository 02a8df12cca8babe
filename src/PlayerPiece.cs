/*
 * Short-lived piece. Each time it is enabled, it turns itself off after lifetime seconds. If it
 * has a trail, it also shrinks its scale and trail width every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerPiece : MonoBehaviour {

    [SerializeField]
    private float lifetime = 1;
    [SerializeField]
    private float shrinkingSpeed = 0.2f;

    private float timer = 0;
    private TrailRenderer trailRenderer;
    private float scale;

    private void OnEnable() {
        scale = 0;
        StartCoroutine(DisableSelf());
        trailRenderer = GetComponent<TrailRenderer>();
        if (trailRenderer != null) {
            StartCoroutine(RefreshTrail());
        }
    }

    private IEnumerator DisableSelf() {
        yield return new WaitForSeconds(lifetime);
        // Clearing the trail before deactivating keeps old trail points from showing when the
        // piece is enabled again.
        if (trailRenderer != null) {
            trailRenderer.Clear();
        }
        gameObject.SetActive(false);
    }

    private IEnumerator RefreshTrail() {
        yield return null;

        // After a one-frame wait, the x scale becomes the start size. The size then drops by
        // shrinkingSpeed per second, is clamped to 0..1, and sets the trail to half that width. A
        // start of 1 at speed 0.2 reaches 0.8 after one second.
        scale = transform.localScale.x;
        while (enabled) {
            transform.localScale = new Vector2(scale, scale);
            trailRenderer.widthMultiplier = scale/2;
            scale -= Time.deltaTime * shrinkingSpeed;
            scale = Mathf.Clamp01(scale);
            yield return null;
        }
    }
}
