/*
 * Holds scene-wide references that other scripts reach through the static instance. It spawns the
 * player prefab under a parent, destroys and respawns it on request, plays or stops the music
 * object's audio and shows the game-over screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    [Header("Player Variables")]
    public GameObject player;
    private GameObject currentPlayer;
    public GameObject playerParent;

    [Header("Text Variables")]
    public Text countText;
    public Text winText;
    public Text looseText;
    public Text gameOver;

    [Header("Music Variables")]
    public GameObject musicObject;
    public GameObject gameOverObjectScreen;


    private void Awake()
    {
        // Assigned in Awake, which runs before Start, so other scripts can read the instance from
        // their own Start.
        instance = this;

        //Get the Music Component
        musicObject = GameObject.Find("Music");
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void StartMusic()
    {
        this.musicObject.transform.GetComponent<AudioSource>().Play();
    }

    public void StopMusic()
    {
        this.musicObject.transform.GetComponent<AudioSource>().Stop();
    }


    void Start()
    {
        this.InstantiatePlayer();
    }

    public void InstantiatePlayer()
    {
        Debug.Log("Instantiate Player");
        // Only the latest spawn is kept, so DestroyGameobject removes just that one.
        currentPlayer = Instantiate(player, playerParent.transform.localPosition, Quaternion.identity, playerParent.transform);
    }

    public void DestroyGameobject()
    {
        Destroy(currentPlayer);
    }

    public void gameOverScreen()
    {
        gameOverObjectScreen.SetActive(true);
    }

    void ResetScore()
    {
        // Zeroes the "counts" key that the score logic reads.
        PlayerPrefs.SetInt("counts", 0);
    }
}
