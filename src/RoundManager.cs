/*
 * Alternates a pause and a turn on one timer: the pause lasts ChangeTime, the turn lasts
 * StartTime, and the player switches when a turn ends. A bar under the Canvas shrinks with the
 * remaining time, white during a turn and red during the pause.
 */
using UnityEngine;

public class RoundManager : MonoBehaviour
{

    public float StartTime;
    public float ChangeTime;
    /// <summary>
    /// True during a turn; Controls and CameraControls1 only accept input while it is set.
    /// </summary>
    public bool RoundTimeCounter;
    private float Timer;
    public int player;
    public Canvas Canvas;
    float startwidth;
    bool checkonce;

    private void Start()
    {
        player = 1;
        Timer = ChangeTime;
        RoundTimeCounter = false;
        startwidth = Canvas.transform.GetChild(0).transform.GetChild(0).GetComponent<RectTransform>().sizeDelta.x;
        checkonce = true;
    }

    void Update()
    {
        Timer = Timer - Time.deltaTime;
        if (Timer <= 0)
        {
            // Leftover time below zero is dropped when the timer is reset.
            if (RoundTimeCounter == true)
            {
                Timer = ChangeTime;
                if (player == 1)
                    player = 2;
                else
                    if (player == 2)
                    player = 1;
            }
            else
                Timer = StartTime;

            RoundTimeCounter = (!RoundTimeCounter);
        }

        if (RoundTimeCounter == true)
        {
            if (checkonce)
            {
                gameObject.GetComponent<ActivateTextAfterFirstWait>().ActivateText();
                checkonce = false;
            }

            Canvas.transform.GetChild(0).transform.GetChild(0).GetComponent<RectTransform>().GetComponent<UnityEngine.UI.Image>().color = Color.white;
            // StartTime 10 with 5 seconds left gives half of startwidth.
            Canvas.transform.GetChild(0).transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(startwidth * Timer / StartTime, 5);
        }
        else
        {
            Canvas.transform.GetChild(0).transform.GetChild(0).GetComponent<RectTransform>().GetComponent<UnityEngine.UI.Image>().color = Color.red;
            Canvas.transform.GetChild(0).transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(startwidth * Timer / ChangeTime, 5);
        }
    }
}
