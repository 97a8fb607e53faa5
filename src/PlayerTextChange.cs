using UnityEngine;

public class PlayerTextChange : MonoBehaviour
{

    public GameObject GameControl;
    // Start is called before the first frame update
    void Start()
    {

        GameControl = GameObject.Find("GameControl");
    }

    // Update is called once per frame
    void Update()
    {
        // Player 1 is Civilization and player 2 is Nature, matching the tags Controls lets each
        // select. Any other value leaves the text unchanged.
        if (GameControl.GetComponent<RoundManager>().player == 1)
        {
            gameObject.GetComponent<UnityEngine.UI.Text>().text = "Civilization";
        }
        if (GameControl.GetComponent<RoundManager>().player == 2)
        {
            gameObject.GetComponent<UnityEngine.UI.Text>().text = "Nature";
        }
    }

}
