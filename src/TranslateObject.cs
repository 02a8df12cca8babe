using UnityEngine;

/// <summary>
/// Translate object
/// </summary>
public class TranslateObject : MonoBehaviour
{
    /// <summary>
    /// Is this object activated
    /// </summary>
    [SerializeField]
    private bool activated;

    /// <summary>
    /// Animation component for this object
    /// </summary>
    private Animator animator;

    /// <summary>
    /// Offset derived from time
    /// </summary>
    private float timeOffset;

    /// <summary>
    /// The transform component
    /// </summary>
    private Transform _transform;

    /// <summary>
    /// The original position
    /// </summary>
    private Vector3 originalPos;

    /// <summary>
    /// Determines whether the position should be randomized when starting the program
    /// </summary>
    [SerializeField]
    private bool RandomStartingOffset = true;

    /// <summary>
    /// Determines whether the translation animation should start immediately
    /// </summary>
    [SerializeField]
    private bool startOnAwake = true;

    /// <summary>
    /// The maximum distance this object can move
    /// </summary>
    [SerializeField]
    private float maxDistance = 30f;

    /// <summary>
    /// The speed of this object
    /// </summary>
    [SerializeField]
    private float speedFactor = 1f;

    /// <summary>
    /// Gets or set whether this object is activated
    /// </summary>
    public bool Activated
    {
        get
        {
            return activated;
        }

        set
        {
            activated = value;
            // The Animator is optional; without one, only the flag changes.
            if (animator != null)
            {
                animator.SetBool("selected", activated);
            }
        }
    }

    /// <summary>
    /// Awake function
    /// </summary>
    private void Awake()
    {
        _transform = transform;
        animator = GetComponent<Animator>();
        originalPos = transform.localPosition;
        if (startOnAwake)
        {
            Activated = true;
        }
        // The zero check avoids dividing by zero. The offset is up to 2 / speedFactor seconds,
        // e.g. 0.5 at speed 1 gives 1 s.
        if (RandomStartingOffset && speedFactor != 0)
        {
            timeOffset = Random.value / speedFactor * 2;
        }
    }

    /// <summary>
    /// Update function
    /// </summary>
    private void Update()
    {
        if (Activated)
        {
            // Time only advances while activated, so a deactivated object freezes in place.
            timeOffset += Time.deltaTime;
            float relativeOffset = timeOffset * speedFactor;
            // The phase advances by pi per second at speed 1, so a full cycle takes 2 /
            // speedFactor seconds. Movement ranges over ±maxDistance.
            relativeOffset = Mathf.Sin(relativeOffset * Mathf.PI * 1) * maxDistance;
            // Only y is animated, around the local position captured in Awake.
            _transform.localPosition = new Vector3(originalPos.x, relativeOffset + originalPos.y, originalPos.z);
        }
    }
}
