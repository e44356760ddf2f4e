/*
 * Switches between the menu, option and gameplay panels by toggling their active flags. UI button
 * handlers and the Escape key drive the switches, retry reloads scene index 0 and exit quits the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    public GameObject menuScreen;
    public GameObject optionScreen;
    public GameObject gamePlay;
    public GameObject gameOver;

    // Start is called before the first frame update
    void Start()
    {
        // Activates the panels' parent so the menu can show even if the parent starts inactive.
        menuScreen.transform.parent.gameObject.SetActive(true);
        menuScreen.SetActive(true);
        optionScreen.SetActive(false);
        gamePlay.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // GetKey is true on every frame the key is held, so MainMenu runs repeatedly while Escape
        // stays down.
        if (Input.GetKey("escape"))
        {
            Debug.Log("Escape mode");
            MainMenu();
        }
    }

    // Public built-in Functions
    public void OnClickPlay()
    {
        Debug.Log("Play button is clicked");
        menuScreen.SetActive(false);
        optionScreen.SetActive(false);
        gamePlay.SetActive(true);
        // Only Play hides the gameOver object; the other handlers leave it unchanged.
        gameOver.SetActive(false);
    }

    public void OnClickRetry()
    {
        // Rebuilds the scene from build index 0, while PlayerPrefs values survive the reload.
        SceneManager.LoadScene(0);
    }

    public void OnClickOpions()
    {
        Debug.Log("Option button is clicked");
        // The menu panel stays active, so the option panel shows together with it.
        menuScreen.SetActive(true);
        optionScreen.SetActive(true);
        gamePlay.SetActive(false);
    }

    public void OnClickOpionBack()
    {
        Debug.Log("Option button is clicked");
        menuScreen.SetActive(true);
        optionScreen.SetActive(false);
        gamePlay.SetActive(false);
    }

    public void OnClickExit()
    {
        Debug.Log("Exit button is clicked");
        Application.Quit();
    }

    void MainMenu()
    {
        menuScreen.SetActive(true);
        Debug.Log("Menu option is clicked");
        optionScreen.SetActive(false);
        gamePlay.SetActive(false);
    }

}
