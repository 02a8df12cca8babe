/*
 * Lets the user drag a level-editor handle to rotate its element. A click whose raycast hits this
 * object starts a coroutine. While the button is held, the coroutine turns the handle to face the
 * mouse, snapped to angleSnap steps, and passes each angle to the element. On release, the change
 * from the starting to the final angle is queued as an undo action, tagged with the piece name
 * when the target has one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class RotationNode : MonoBehaviour
{
	private LevelEditorManager manager;
	[SerializeField]
	private LayerMask rotatableLayerMask;
	[SerializeField]
	private float rotationOffset = 90.0f;

    [SerializeField]
    private float angleSnap = 15.0f;

	[SerializeField]
	private SelectableNode selectableNode;

	private DrawPlatformCanvasButton canvasButton;
	private LevelEditorUndoManager levelEditorUndoManager;

    public float Rotation
    {
        get
        {
            return this.transform.eulerAngles.z;
        }
        // Keeps the handle and the element at the same z angle by writing the value to both.
        set {
            Vector3 currentRotation = this.transform.eulerAngles;
            currentRotation.z = value;

            this.transform.eulerAngles = currentRotation;

			EditableElement element = this.selectableNode.Element;
			element.SetRotation(value);
        }
    }

    void Start () {
		this.canvasButton = FindObjectOfType<DrawPlatformCanvasButton> ();
		this.manager = FindObjectOfType<LevelEditorManager> ();
		this.levelEditorUndoManager = FindObjectOfType<LevelEditorUndoManager>();

		EditableElement element = this.selectableNode.Element;
		// Aligns the handle with the element's existing rotation at start so that the first drag
		// begins from the real angle.
		if (element.CanRotate) {
			var rotation = this.transform.eulerAngles;
			rotation.z = element.TransformToRotate.eulerAngles.z;
			this.transform.eulerAngles = rotation;

			element.SetRotation(rotation.z);
		}
	}

	void Update () {
		// Grabs are only accepted while the canvas button reports readyToDraw.
		if(Input.GetMouseButtonDown(0) && canvasButton.readyToDraw)
		{
			RaycastHit hit;
			var ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			
			if(Physics.Raycast(ray, out hit, float.MaxValue, rotatableLayerMask))
			{
				if(hit.collider.transform == this.transform)
				{
					StartCoroutine(GrabNode());
				}
			}
		}
	}

	IEnumerator GrabNode()
	{
		float oldRotation = this.Rotation;
		while (Input.GetMouseButton (0)) {
			Vector3 target = manager.MousePosNoSnap ();
			float xDiff = target.x - transform.position.x;
			float yDiff = target.y - transform.position.y;
			// Angle from the node to the mouse in degrees, from -180 to 180; a mouse straight
			// above gives 90.
			float angle = (Mathf.Atan2 (yDiff, xDiff) * 180.0f) / Mathf.PI;

			angle += this.rotationOffset;

            // Example: a mouse at 50° plus the offset of 90 gives 140; 140 / 15 ≈ 9.33 rounds to
            // 9, so the angle becomes 135.
            angle = Mathf.Round(angle / this.angleSnap) * this.angleSnap;

			this.Rotation = angle;

			yield return null;
		}

		RotateGenericNodeAction rotateAction = new RotateGenericNodeAction(this, oldRotation, this.Rotation);

		EditorPieceName pieceName = this.selectableNode.Target.GetComponent<EditorPieceName>();

		if (pieceName != null) {
			rotateAction.Context = pieceName.PieceName;
		}

		rotateAction.Restore ();
		levelEditorUndoManager.QueueAction (rotateAction);
	}
}
