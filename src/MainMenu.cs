/*
 * Loads the game, credits or tutorial scene by name, or quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public void PlayGame()
    {
        SceneManager.LoadScene("New Scene");
    }

    public void Opencredits()
    {
        SceneManager.LoadScene("credits");
    }

    public void OpenTutorial()
    {
        SceneManager.LoadScene("tutorial");
    }

    public void QuitGame()
    {
        // Application.Quit does nothing when running inside the Unity editor.
        Application.Quit();
    }

}
