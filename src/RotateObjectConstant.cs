/*
 * Spins the object about its forward axis at a constant speed that each instance picks once in
 * Awake, between minSpeed and maxSpeed, with an optional random starting z angle.
 */
using System;
using UnityEngine;

public class RotateObjectConstant : MonoBehaviour
{
    [SerializeField]
    private bool randomStartRotation;

    [SerializeField]
    private float minSpeed;

    [SerializeField]
    private float maxSpeed;

    private float speed;

    private Transform _transform;

    private void Awake()
    {
        this.speed = UnityEngine.Random.Range(this.minSpeed, this.maxSpeed);
        this._transform = this.transform;

        if (this.randomStartRotation)
        {
            // The int overload of Random.Range excludes its maximum, so the start angle is a whole
            // degree from 0 to 359.
            this._transform.localEulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(0, 360));
        }
    }

    private void Update()
    {
        this._transform.Rotate(this.transform.forward, this.speed * Time.deltaTime);
    }
}
