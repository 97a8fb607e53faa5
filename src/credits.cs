/*
 * Loads the scene named menu whenever OpenMenu is called, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class credits : MonoBehaviour
{
    public void OpenMenu()
    {
        SceneManager.LoadScene("menu");
    }
}
