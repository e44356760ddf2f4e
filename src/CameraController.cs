using UnityEngine;

/// <summary>
/// Keeps the camera at its starting distance from the player.
/// </summary>
public class CameraController : MonoBehaviour
{
    public GameObject player;
    private Vector3 offset;

    // Use this for initialization
    void Start()
    {
        // Captured once, so the camera should be placed where it should sit relative to the
        // player.
        offset = transform.position - player.transform.position;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // LateUpdate runs after movement this frame, so the camera does not lag a frame.
        transform.position = player.transform.position + offset;
    }
}
