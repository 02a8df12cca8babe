using UnityEngine;

public class AnimatedPortal : MonoBehaviour {

	Transform t;
	
	public float speed = 1.0f;
	public bool doScale = true;
	
	Vector3 originalScale;
	
	// Use this for initialization
	void Start () {
		t = transform;
		originalScale = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		 
		Vector3 angle = t.localEulerAngles; 
		// Turns clockwise at 180 degrees per second times speed.
		angle.z += Time.deltaTime * speed * -180;
		t.localEulerAngles = angle;
		
		if(doScale)
			t.localScale = originalScale * (.1f * Mathf.Abs(Mathf.Sin(Time.time)) + .9f);
	}
}
