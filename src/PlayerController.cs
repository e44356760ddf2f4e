/*
 * Moves the rigidbody on a one-finger swipe. The start and end positions give a screen-space
 * vector, which is turned into a horizontal direction relative to the main camera's yaw and
 * applied as a fixed-speed velocity.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    public float speed;

   
    private Rigidbody rb;

    private Vector2 touchStart;
    private Vector2 touchEnd;
    GameObject ball;

    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody>();

    }

    void Update()
    {
        if (Input.touchCount == 1)
        {
            Touch t = Input.GetTouch(0);
            if (t.phase == TouchPhase.Began)
            {
                touchStart = Input.GetTouch(0).position;

            }
        }

        if (Input.touchCount == 1)
        {
            Touch t = Input.GetTouch(0);
            if (t.phase == TouchPhase.Ended)
            {
                touchEnd = Input.GetTouch(0).position;

                float heading = Camera.main.transform.eulerAngles.y;

                Vector2 normalSwipe = touchEnd - touchStart;
                Vector3 relativeMove = new Vector3(normalSwipe.x, 0, normalSwipe.y);
                // Normalizing drops the swipe length. For example, a swipe of (30, 40) pixels
                // becomes (0.6, 0, 0.8) before rotation, and a swipe with no movement gives zero,
                // which stops the ball.
                Vector3 normalizeMove = Quaternion.Euler(0, heading, 0) * Vector3.Normalize(relativeMove);
                
                // Velocity is replaced, not added, so each swipe overrides the previous motion.
                rb.velocity = normalizeMove * speed;
            }
        }
    }
}
