using UnityEngine;

/// <summary>
/// Script to allow what ball interact with trigger box in "OnTriggerEnter"
/// </summary>
public class TriggerScript : MonoBehaviour
{

    private int count;  //Storing PlayerPrefs variable in count for counting the score of the player.
    private int storedCounts;   //Storing PlayerPrefs variable in storedCounts for resetting the score of the player.

    private GameManager _gameManager;   //Declaring the GameManagers System.

    void Start()
    {
        _gameManager = GameManager.instance;
        count = 0;
        _gameManager.winText.text = string.Empty;
        _gameManager.gameOver.text = string.Empty;
    }

    void OnTriggerEnter(Collider other)
    {
        // Hitting a hazard respawns the ball and shows the game-over screen.
        if (other.gameObject.CompareTag("Pick Up") == true)
        {
            _gameManager.DestroyGameobject();
            _gameManager.InstantiatePlayer();
            _gameManager.gameOverScreen();
        }
        if (other.gameObject.CompareTag("GoalSensor") == true)
        {
            // The score is kept in PlayerPrefs, so it carries across scene reloads until cleared.
            count = PlayerPrefs.GetInt("counts");
            PlayerPrefs.SetInt("counts", count + 1);
            SetCountText();

            // storedCounts was just refreshed by SetCountText, so at five the ball is not
            // respawned.
            if (storedCounts < 5)
            {
                _gameManager.DestroyGameobject();
                _gameManager.InstantiatePlayer();
            }
        }
    }

    void SetCountText()
    {
        this.storedCounts = PlayerPrefs.GetInt("counts");
        _gameManager.countText.text = "Score count: " + this.storedCounts.ToString();

        if (storedCounts >= 5)
        {
            // Clears every saved key, not just the score, so the next run starts from zero.
            PlayerPrefs.DeleteAll();
            _gameManager.winText.text = "You Win!!";
            // The one-second delay leaves the win message on screen before the game-over screen
            // opens.
            Invoke("OpenGameOverScene", 1.00f);
        }
    }
    void OpenGameOverScene()
    {
        Debug.Log("OpenGameOverScene is invoke");
        _gameManager.StopMusic();
        _gameManager.gameOverScreen();
    }
}
