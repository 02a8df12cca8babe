using UnityEngine;
using Rewired;
using System.Collections;

public class SlowMotion : MonoBehaviour
{
    bool isSlowing = false;
    [SerializeField] float scale = 1;
    [SerializeField] float speed = 1;
    [SerializeField] float targetSlowMotion = 0.2f;
    [SerializeField] float burstDuration = 1;


    public void SlowMotionBurst()
    {
        // Stopping the running burst first means another call restarts the full duration instead
        // of ending early.
        StopAllCoroutines();
        StartCoroutine(SlowingLoop());
    }

    IEnumerator SlowingLoop()
    {
        isSlowing = true;
        // The realtime wait keeps the burst length independent of the time scale.
        yield return new WaitForSecondsRealtime(burstDuration);
        isSlowing = false;
    }

    void Update()
    {

        // Holding the key restarts the burst every frame.
        if (Input.GetKey("z"))
        {
            SlowMotionBurst();
        }

        if (isSlowing)
        {
            SlowDown();
        }
        else
        {
            SpeedUp();
        }
    }

    // The scale eases between targetSlowMotion and 1 and is written to Time.timeScale only while it
    // moves, so a pause set elsewhere is left alone once it rests.
    void SlowDown()
    {
        if (scale > targetSlowMotion)
        {
            scale = Mathf.Max(scale - speed * Time.deltaTime, targetSlowMotion);
            Time.timeScale = scale;
        }
    }

    void SpeedUp()
    {
        if (scale < 1)
        {
            scale = Mathf.Min(scale + speed * Time.deltaTime, 1);
            Time.timeScale = scale;
        }
    }
}
