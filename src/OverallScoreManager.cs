using UnityEngine;
using UnityEngine.SceneManagement;

public class OverallScoreManager : MonoBehaviour
{
    private Controls Controls;
    public int ScoreBedingung;
    // Start is called before the first frame update
    void Start()
    {
        Controls = gameObject.GetComponent<Controls>();
    }

    // Update is called once per frame
    void Update()
    {
        // Must sit on the same object as Controls. Reaching ScoreBedingung loads that side's win
        // scene.
        if (Controls.CounterPlayer1 >= ScoreBedingung)
        {
            SceneManager.LoadScene("civwon");
        }

        if (Controls.CounterPlayer2 >= ScoreBedingung)
        {
            SceneManager.LoadScene("naturewon");
        }
    }
}
