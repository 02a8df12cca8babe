/*
 * Swings the object back and forth about its z axis while Activated is true, driven by a sine of
 * the time spent active, and mirrors Activated into the Animator's "selected" bool.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour
{
    [SerializeField]
    private bool activated;

    public bool Activated
    {
        get { return activated; }
        set {
            activated = value;
            // Relies on Awake having already cached the Animator.
            animator.SetBool("selected", activated);
        }
    }

    [SerializeField]
    private bool startOnAwake = true;

    [SerializeField]
    private float maxRotation = 30;

    [SerializeField]
    private float speedFactor = 1;

    [SerializeField]
    private float rotationOffset = 0;

    private Animator animator;

    private float timeOffset;

    private Transform _transform;

    void Awake()
    {
        this._transform = this.transform;
        this.animator = this.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (this.Activated)
        {
            // timeOffset is never reset, so after deactivating, the swing resumes from the phase
            // where it paused.
            this.timeOffset += Time.deltaTime;
            
            float rotationAmount = this.timeOffset * this.speedFactor;

            // One full swing takes 2 / speedFactor seconds; with speedFactor 1 and timeOffset 0.5,
            // sin(π/2) = 1 gives the full maxRotation (30).
            rotationAmount = Mathf.Sin(rotationAmount * Mathf.PI * 1) * this.maxRotation;

            this._transform.eulerAngles = new Vector3(0, 0, rotationAmount + this.rotationOffset);
        }
    }
}
