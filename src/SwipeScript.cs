/*
 * Throws the rigidbody once. It records the start time and position of a one-finger swipe, and on
 * release applies a force equal to the reversed start-minus-end vector, divided by the swipe
 * duration and scaled by throwForce.
 */
using UnityEngine;

public class SwipeScript : MonoBehaviour
{
    Vector2 startPos;
    Vector2 endPos;
    Vector2 direction;

    float touchTimeStart, touchTimeFinish, timeInterval;

    /// <summary>
    /// Cleared after the first throw and never set back, so later swipes are ignored.
    /// </summary>
    bool throwAllowed = true;

    private Rigidbody rb;

    [Range(0.5f, 0.0f)]
    public float throwForce = 0.8f;

    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount == 1)
        {
            Touch t = Input.GetTouch(0);
            if (t.phase == TouchPhase.Began)
            {
                touchTimeStart = Time.time;
                startPos = Input.GetTouch(0).position;

            }
        }
        if (Input.touchCount == 1)
        {
            Touch t = Input.GetTouch(0);
            if (t.phase == TouchPhase.Ended && throwAllowed == true)
            {
                touchTimeFinish = Time.time;

                timeInterval = touchTimeFinish - touchTimeStart;

                endPos = Input.GetTouch(0).position;

                // Negating start-minus-end points the force along the finger's motion. For
                // example, a 200-pixel upward swipe in 0.25 s with throwForce 0.8 gives a force of
                // 640 on y.
                direction = startPos - endPos;
                // A kinematic body ignores AddForce, so physics must be enabled first.
                rb.isKinematic = false;
                GetComponent<Rigidbody>().AddForce(-direction / timeInterval * throwForce);
                throwAllowed = false;
            }
        }
    }
}
