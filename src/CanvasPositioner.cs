/*
 * Every frame, anchors this UI element at a world target's viewport position on the main camera,
 * so the element follows that target on screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasPositioner : MonoBehaviour {

    Transform target;
    RectTransform rectTransform;
    [SerializeField] Camera cam;

    private void Start()
    {
        rectTransform = this.GetComponent<RectTransform>();
    }

    private void Update()
    {
        if(target != null)
        {
            Vector2 v = target.position;
            Vector2 viewportPosition = Camera.main.WorldToViewportPoint(v);
            // Setting both anchors to the same point pins the rect there.
            rectTransform.anchorMin = viewportPosition;
            rectTransform.anchorMax = viewportPosition;
        }
    }


}
