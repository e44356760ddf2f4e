using UnityEngine;

/// <summary>
/// Attached as a component; it has no behaviour of its own.
/// </summary>
public class DataScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
