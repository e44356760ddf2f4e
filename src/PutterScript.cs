/*
 * Destroys any colliding object named "Pick Up1".
 */
using UnityEngine;

public class PutterScript : MonoBehaviour
{
    void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.name == "Pick Up1")
        {
            Destroy(coll.gameObject);
        }
    }
}
