/*
 * Lets the level editor read and change the tunable properties of an interactable level element.
 * Inspector flags and min/max pairs say which properties may change and within what range. Most
 * value properties pass through to the AbstractInteractableLevelElement on the same GameObject
 * when their flag is set, and return 0, false or null otherwise. Rotation, distance and size act
 * on transforms directly. Start resolves that element and turns on edit mode when a
 * LevelEditorManager exists, so the element-backed properties need Start to have run first.
 */
using UnityEngine;

/// <summary>
/// One transform that the Size setter moves along axis. halfValue places it at half the size, and
/// valueType can negate the value or take its absolute value. secondaryTarget, when set, gets the
/// same position.
/// </summary>
[System.Serializable]
public class ResizableElement {
	public bool halfValue;
	public ResizableElementValueType valueType;
	public Vector3 axis;
	public Transform target;
	public Transform secondaryTarget;
}

public class EditableElement : MonoBehaviour {
	[Header("Duplication")]
	[SerializeField]
	private bool canDuplicate = true;

	[Header("Rotation")]
	[SerializeField]
	private bool canRotate =true;
	[ConditionalShow("canRotate", true)]
	[SerializeField]
	private Transform transformToRotate;
	[ConditionalShow("canRotate", true)]
	[SerializeField]
	private float baseRotationOffset;

	[Header("End Rotation")]
	[SerializeField]
	private bool canChangeEndRotation = true;
	[ConditionalShow("canChangeEndRotation", true)]
	[SerializeField]
	private Transform transformToRotateEnd;
	[ConditionalShow("canChangeEndRotation", true)]
	[SerializeField]
	private float minEndRotation = -90;
	[ConditionalShow("canChangeEndRotation", true)]
	[SerializeField]
	private float maxEndRotation = 90;
	[ConditionalShow("canChangeEndRotation", true)]
	[SerializeField]
	private float baseEndRotationOffset;

	[Header("Speed")]
	[SerializeField]
	private bool speedChangeable = true;
	[ConditionalShow("speedChangeable", true)]
	[SerializeField]
	private float minSpeed;
	[ConditionalShow("speedChangeable", true)]
	[SerializeField]
	private float maxSpeed = 5;

	[Header("Snapback")]
	[SerializeField]
	private bool snapbackChangeable = true;
	[ConditionalShow("snapbackChangeable", true)]
	[SerializeField]
	private float minSnapback = 0.1f;
	[ConditionalShow("snapbackChangeable", true)]
	[SerializeField]
	private float maxSnapback = 3f;

	[Header("Movement Type")]
	[SerializeField]
	private bool curveChangeable = true;

	[Header("Distance")]
	[SerializeField]
	private bool distanceChangeable = true;
    [ConditionalShow("distanceChangeable", true)]
    [SerializeField]
    private Transform distanceTransform;
    [ConditionalShow("distanceChangeable", true)]
	[SerializeField]
	private float minDistance = -5;
	[ConditionalShow("distanceChangeable", true)]
	[SerializeField]
	private float maxDistance = 5;
    [ConditionalShow("distanceChangeable", true)]
    [SerializeField]
    private Vector3 distanceAxis;

    [Header("Size")]
	[SerializeField]
	private bool canResize = true;
	[ConditionalShow("canResize", true)]
	[SerializeField]
	private ResizableElement[] resizables;
	[ConditionalShow("canResize", true)]
	[SerializeField]
	private float minSize;
	[ConditionalShow("canResize", true)]
	[SerializeField]
	private float maxSize = 0.7f;

	[Header("Flip")]
	[SerializeField]
	private bool canFlip;

	[Header("Automated")]
	[SerializeField]
	private bool canAutomate = true;

	[Header("Pressed Time")]
	[SerializeField]
	private bool pressedTimeChangeable = true;
	[ConditionalShow("pressedTimeChangeable", true)]
	[SerializeField]
	private float minPressedTime;
	[ConditionalShow("pressedTimeChangeable", true)]
	[SerializeField]
	private float maxPressedTime = 2;

	[Header("Released Time")]
	[SerializeField]
	private bool releasedTimeChangeable = true;
	[ConditionalShow("releasedTimeChangeable", true)]
	[SerializeField]
	private float minReleasedTime;
	[ConditionalShow("releasedTimeChangeable", true)]
	[SerializeField]
	private float maxReleasedTime = 2;

	[Header("Time Offset")]
	[SerializeField]
	private bool timeOffsetChangeable = true;
	[ConditionalShow("timeOffsetChangeable", true)]
	[SerializeField]
	private float minTimeOffset;
	[ConditionalShow("timeOffsetChangeable", true)]
	[SerializeField]
	private float maxTimeOffset = 2;

	[Header("Button Channel")]
	[SerializeField]
	private bool buttonChannelChangeable = true;
	[ConditionalShow("buttonChannelChangeable", true)]
	[SerializeField]
	private float minButtonChannel;
	[ConditionalShow("buttonChannelChangeable", true)]
	[SerializeField]
	private float maxButtonChannel = 10;

	/// <summary>
	/// Taken from this GameObject in Start and null before then. The flag-gated properties
	/// dereference it without a check.
	/// </summary>
	private AbstractInteractableLevelElement element;

	public bool CanDuplicate {
		get {
			return canDuplicate;
		}
	}

	public bool CanRotate {
		get {
			return canRotate;
		}
	}

	public Transform TransformToRotate {
		get {
			return transformToRotate;
		}
	}

	/// <summary>
	/// Unity reports eulerAngles.z in [0, 360), so this yields 360 - z: z = 90 gives 270. z = 0
	/// would give 360, which is mapped to 0. The baseRotationOffset that SetRotation adds is not
	/// removed here.
	/// </summary>
	public float Rotation {
		get {
			var val = Mathf.Abs(-360 + transformToRotate.eulerAngles.z);
			if(val == 360) val = 0;
			return val;
		}
	}

	public bool CanChangeEndRotation {
		get {
			return canChangeEndRotation;
		}
	}

	public Transform TransformToRotateEnd {
		get {
			return transformToRotateEnd;
		}
	}

	public float MinEndRotation {
		get {
			return minEndRotation;
		}
	}

	public float MaxEndRotation {
		get {
			return maxEndRotation;
		}
	}

	public float EndRotation {
		get {
			// transformToRotateEnd is only checked for presence, and the angle itself lives in the
			// element's AbstractAdditionalEulers. canChangeEndRotation is not consulted here.
			if(transformToRotateEnd == null) return 0;
			return element.AbstractAdditionalEulers;
		}
		set {
			if (transformToRotateEnd == null) return;
			element.AbstractAdditionalEulers = value;
		}
	}

	public bool SpeedChangeable {
		get {
			return speedChangeable;
		}
	}

	public float Speed {
		get {
			if(SpeedChangeable) {
				return element.speed;
			}
			return 0;
		}
		set {
			if (SpeedChangeable) {
				element.speed = value;
			}
		}
	}

	/// <summary>
	/// The min/max pairs are only exposed; no setter in this class clamps values to them.
	/// </summary>
	public float MinSpeed {
		get {
			return minSpeed;
		}
	}

	public float MaxSpeed {
		get {
			return maxSpeed;
		}
	}

	public bool SnapbackChangeable {
		get {
			return snapbackChangeable;
		}
	}

	public float SnapbackMultiplier {
		get {
			if(snapbackChangeable) {
				return element.snapbackMultiplicator;
			}
			return 0;
		}
		set {
			if (snapbackChangeable) {
				element.snapbackMultiplicator = value;
			}
		}
	}

	public float MinSnapback {
		get {
			return minSnapback;
		}
	}

	public float MaxSnapback {
		get {
			return maxSnapback;
		}
	}

	public bool CurveChangeable {
		get {
			return curveChangeable;
		}
	}

	public AnimationCurve Curve {
		get {
			if(curveChangeable) {
				return element.Curve;
			}
			return null;
		}
		set {
			if(curveChangeable) {
				element.Curve = value;
			}
		}
	}

	public bool DistanceChangeable {
		get {
			return distanceChangeable;
		}
	}

	/// <summary>
	/// The getter is not gated by distanceChangeable, unlike the setter.
	/// </summary>
	public float Distance {
		get {
			if (distanceTransform == null) return 0;
			// Summing x and y reads back the setter's value when distanceAxis is a single unit x
			// or y axis. Axis (0,1,0) with value 3 gives (0,3,0), read back as 3, while axis
			// (1,1,0) with value 2 gives (2,2,0), read back as 4.
			return distanceTransform.localPosition.x + distanceTransform.localPosition.y;
		}
		set {
			if(distanceChangeable && distanceTransform != null) {
				// Replaces the whole local position, so components off distanceAxis become 0.
				distanceTransform.localPosition = distanceAxis * value;
			}
		}
	}

	public float MinDistance {
		get {
			return minDistance;
		}
	}

	public float MaxDistance {
		get {
			return maxDistance;
		}
	}

	public bool CanResize {
		get {
			return canResize;
		}
	}

	/// <summary>
	/// Only resizables[0] is read, so with canResize set the array needs at least one entry.
	/// </summary>
	public float Size {
		get {
			if(canResize) {
				var resizable = resizables[0];

				var pos = resizable.target.localPosition;
				// Takes the largest absolute component, doubled for halfValue. With axis (0,1,0),
				// halfValue and Invert, setting 0.7 puts the target at (0,-0.35,0), and this reads
				// 0.35 · 2 = 0.7 back.
				float max = Mathf.Max(Mathf.Abs(pos.x), Mathf.Max(Mathf.Abs(pos.y), Mathf.Abs(pos.z)));
				if (resizable.halfValue) {
					max *= 2f;
				}
				return max;
			}
			return 0;
		}
		set {
			if(canResize) {
				foreach (var resizable in resizables) {
					float localValue = value;

					// Each entry starts from its own copy of value, so halving or negating for one
					// resizable does not carry into the next.
					if (resizable.halfValue) {
						localValue /= 2;
					}

					if(resizable.valueType == ResizableElementValueType.Invert) {
						localValue *= -1;
					}
					else if(resizable.valueType == ResizableElementValueType.Absolute) {
						localValue = Mathf.Abs(localValue);
					}

					resizable.target.localPosition = resizable.axis * localValue;
					if(resizable.secondaryTarget != null) {
						resizable.secondaryTarget.localPosition = resizable.axis * localValue;
					}
				}
				
			}
		}
	}

	public float MinSize {
		get {
			return minSize;
		}
	}

	public float MaxSize {
		get {
			return maxSize;
		}
	}

	public bool CanFlip {
		get {
			return canFlip;
		}
	}

	/// <summary>
	/// Gated by canAutomate and backed by element.Automated, the same as Automate. canFlip only
	/// feeds CanFlip.
	/// </summary>
	public bool Flip {
		get {
			if(canAutomate) {
				return element.Automated;
			}
			return false;
		}
		set {
			if(canAutomate) {
				element.Automated = value;
			}
		}
	}

	public bool CanAutomate {
		get {
			return canAutomate;
		}
	}

	public bool Automate {
		get {
			if(canAutomate) {
				return element.Automated;
			}
			return false;
		}
		set {
			if(canAutomate) {
				element.Automated = value;
			}
		}
	}

	public bool PressedTimeChangeable {
		get {
			return pressedTimeChangeable;
		}
	}

	public float PressedTime {
		get {
			if(pressedTimeChangeable) {
				return element.pressedWaitTime;
			}
			return 0;
		}
		set {
			if(pressedTimeChangeable) {
				element.pressedWaitTime = value;
			}
		}
	}

	public float MinPressedTime {
		get {
			return minPressedTime;
		}
	}

	public float MaxPressedTime {
		get {
			return maxPressedTime;
		}
	}

	public bool ReleasedTimeChangeable {
		get {
			return releasedTimeChangeable;
		}
	}

	public float ReleasedTime {
		get {
			if(releasedTimeChangeable) {
				return element.notPressedWaitTime;
			}
			return 0;
		}
		set {
			if(releasedTimeChangeable) {
				element.notPressedWaitTime = value;
			}
		}
	}

	public float MinReleasedTime {
		get {
			return minReleasedTime;
		}
	}

	public float MaxReleasedTime {
		get {
			return maxReleasedTime;
		}
	}

	public bool TimeOffsetChangeable {
		get {
			return timeOffsetChangeable;
		}
	}

	public float TimeOffset {
		get {
			if(timeOffsetChangeable) {
				return element.initialOffsetTime;
			}
			return 0;
		}
		set {
			if(timeOffsetChangeable) {
				element.initialOffsetTime = value;
			}
		}
	}

	public float MinTimeOffset {
		get {
			return minTimeOffset;
		}
	}

	public float MaxTimeOffset {
		get {
			return maxTimeOffset;
		}
	}

	public bool ButtonChannelChangeable {
		get {
			return buttonChannelChangeable;
		}
	}

	/// <summary>
	/// The getter is gated by buttonChannelChangeable, but the setter is not.
	/// </summary>
	public float ButtonChannel {
		get {
			if(buttonChannelChangeable) {
				return element.PressureButtonChannel;
			}
			return 0;
		}
		set {
			// The cast truncates toward zero, so 2.9 stores channel 2. UpdateAuto runs only after
			// the new channel is stored.
			element.PressureButtonChannel = (int)value;
			element.UpdateAuto();
		}
	}

	public float MinButtonChannel {
		get {
			return minButtonChannel;
		}
	}

	public float MaxButtonChannel {
		get {
			return maxButtonChannel;
		}
	}

	private void Start() {
		if(transformToRotate == null) {
			// Defaults to this object's transform, so Rotation and SetRotation work without an
			// inspector assignment.
			transformToRotate = transform;
		}
		element = GetComponent<AbstractInteractableLevelElement>();

		var levelEditorManager = FindObjectOfType<LevelEditorManager>();
		// Edit mode is turned on only when a LevelEditorManager exists; otherwise the distance
		// transform's active state is left as it is.
		if(levelEditorManager != null) {
			SetEditMode(true);
		}
	}

	/// <summary>
	/// Does nothing when canRotate is off. Adds baseRotationOffset and wraps into [0, 360): rot 350
	/// with offset 20 gives 370, stored as 10. Only z changes; x and y keep their current values.
	/// </summary>
	public void SetRotation(float rot) {
		if(canRotate) {
			var euler = transformToRotate.eulerAngles;
			euler.z = rot + baseRotationOffset;
			while (euler.z >= 360) {
				euler.z -= 360;
			}
			while( euler.z < 0) {
				euler.z += 360;
			}
			transformToRotate.eulerAngles = euler;
		}
    }

	/// <summary>
	/// Shows or hides the distance transform's GameObject, and does nothing when none is assigned.
	/// </summary>
	public void SetEditMode(bool state) {
		if(distanceTransform != null) {
			distanceTransform.gameObject.SetActive(state);
		}
	}
}
