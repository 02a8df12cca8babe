/*
 * Moves the object in a straight line. Speed and direction are drawn once in Start from the
 * serialized ranges, and the position then advances each frame, scaled by frame time.
 */
using UnityEngine;


public class Propell : MonoBehaviour
{
	[SerializeField]
	float minAngle;

	[SerializeField]
	float maxAngle;

	[SerializeField]
	float minSpeed;

	[SerializeField]
	float maxSpeed;

	float angle;
	float speed;

	Vector3 heading;

	#region UNITY
		// Use this for initialization
		void Start ()
		{
			speed = Random.Range(minSpeed, maxSpeed);
			angle = Random.Range(minAngle, maxAngle);

			heading = VectorFromAngle(angle, 1f);

		}
		
		// Update is called once per frame
		void Update ()
		{
			var pos = transform.position;

			pos += heading * speed * Time.deltaTime;

			transform.position = pos;
		}
	#endregion
	
	#region PRIVATE
		Vector3 VectorFromAngle(float angle, float strength) {
			var v = Vector3.zero;

			angle = angle * Mathf.Deg2Rad;

			// The angle is measured from +y toward +x, so 0 gives (0,1) and 90 gives (1,0);
			// strength divides the length, so 1f yields a unit heading.
			v.x = Mathf.Sin(angle) / strength;
			v.y = Mathf.Cos(angle) / strength;
			return v;
		}
	#endregion
}
