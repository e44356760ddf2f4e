using UnityEngine;

/// <summary>
/// Plays this object's AudioSource once on start; fails if none is attached.
/// </summary>
public class AudioScripts : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        print("Audio is Started");
        this.GetComponent<AudioSource>().Play();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
