/*
 * Lets the user drag a node in the level editor to set an editable element's distance. A mouse
 * press that raycasts onto this node while the draw button is ready starts a coroutine. While the
 * button stays held, it moves the node to the unsnapped mouse point, pins local x to fixedDistance
 * and local z to 0, and writes local y into the element's Distance.
 */
using ch.sycoforge.Decal.EasyEdit;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using Syrolin;

public class LengthNode : MonoBehaviour
{
    private LevelEditorManager manager;

    [SerializeField]
    private LayerMask rotatableLayerMask;

    [SerializeField]
    private SelectableNode selectableNode;
    private DrawPlatformCanvasButton canvasButton;

    [SerializeField]
    private float fixedDistance = -1.3f;

    void Start()
    {
        canvasButton = FindObjectOfType<DrawPlatformCanvasButton>();
        manager = FindObjectOfType<LevelEditorManager>();
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0) && canvasButton.readyToDraw)
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // The raycast sees only the masked layers, and the node reacts only when it is the
            // object hit.
            if (Physics.Raycast(ray, out hit, float.MaxValue, rotatableLayerMask))
            {
                if (hit.collider.transform == transform)
                {
                    StartCoroutine(GrabNode());
                }
            }
        }
    }

    IEnumerator GrabNode()
    {
        EditableElement editableElement = selectableNode.Element;
        while(Input.GetMouseButton(0))
        {
            Vector3 target = manager.MousePosNoSnap();
            transform.position = target;

            Vector3 clippedPosition = transform.localPosition;

            clippedPosition.x = fixedDistance;
            clippedPosition.z = 0;

            transform.localPosition = clippedPosition;
            // Only the stored Distance is clamped, not the node: local y 5 with limits 1 to 3
            // leaves the node at 5 but sets Distance to 3.
            editableElement.Distance = Mathf.Clamp(clippedPosition.y, editableElement.MinDistance, editableElement.MaxDistance);

            yield return null;
        }
    }
}
