/*
 * Squashes and stretches the object along its Rigidbody2D velocity while a game is running, and
 * resizes its circle collider to match. Game events switch deforming on at start and off at reset,
 * and OnDestroy removes both handlers.
 */
using UnityEngine;

public class VelocityBasedDeform : MonoBehaviour {
	Rigidbody2D rigid;
    CircleCollider2D circleCollider;
    Game game;
    bool deforming;

	[SerializeField] float minimumSpeed = 1f;
    [SerializeField] float stretchAllowance = .2f;
	[SerializeField] float speedDampening = 15;
	[SerializeField] bool shrinkCollider = true;
    [SerializeField] float baseColliderSize = .23f;
	// Use this for initialization
	void Start () {
		rigid = GetComponent<Rigidbody2D> ();
        circleCollider = GetComponent<CircleCollider2D>();
        // Assumes Game.instance is already set when Start runs, since the next lines subscribe
        // through it.
        game = Game.instance;
        game.OnGameReset += SetOff;
        game.OnGameStarted += SetOn;
	}

    void OnDestroy()
    {
        if(game != null)
        {
            game.OnGameReset -= SetOff;
            game.OnGameStarted -= SetOn;
        }
    }

    void SetOn()
    {
        deforming = true;
    }

    void SetOff()
    {
        deforming = false;
    }
	
	// Update is called once per frame
	void Update () {
        if (deforming)
        {
            Vector2 velocity = rigid.velocity;
            //angle of the velocity vector
            float physicsAngle = Mathf.Atan2(velocity.y, velocity.x) * 180 / Mathf.PI + 90;
            //angle converted to object space
            physicsAngle -= transform.eulerAngles.z;

            // Only speed above minimumSpeed counts; at speed 4 this gives (4 - 1) / 15 = 0.2.
            float magnitude = Mathf.Clamp(velocity.magnitude - minimumSpeed, 0, float.MaxValue) / speedDampening;
            // Moving straight up at speed 4 with no rotation gives an angle of 180, so y grows by
            // 0.2 and x shrinks by 0.2.
            Vector2 scale = Vector2.one;
            //stretching to the right
            scale.y += Mathf.Abs(magnitude * Mathf.Cos(physicsAngle * Mathf.Deg2Rad));
            //stretching upward
            scale.x += Mathf.Abs(magnitude * Mathf.Sin(physicsAngle * Mathf.Deg2Rad));

            //stretching left
            scale.y -= Mathf.Abs(magnitude * Mathf.Cos((physicsAngle + 90) * Mathf.Deg2Rad));
            //stretching downward
            scale.x -= Mathf.Abs(magnitude * Mathf.Sin((physicsAngle + 90) * Mathf.Deg2Rad));

            // With stretchAllowance 0.2, each axis stays between 0.8 and 1.2.
            scale.x = Mathf.Clamp(scale.x, 1 - stretchAllowance, 1 + stretchAllowance);
            scale.y = Mathf.Clamp(scale.y, 1 - stretchAllowance, 1 + stretchAllowance);

            float maxScaleAxis = scale.x;
            if (scale.y > maxScaleAxis)
                maxScaleAxis = scale.y;

            // Dividing by the larger axis shrinks the radius as stretch grows; 0.23 / 1.2 gives
            // about 0.19.
            circleCollider.radius = baseColliderSize / maxScaleAxis;

            transform.localScale = scale;

        }
    }
}
