/*
 * Reveals the first two children of every object tagged HealthText; RoundManager calls it once,
 * when the first turn starts.
 */
using UnityEngine;

public class ActivateTextAfterFirstWait : MonoBehaviour
{
    public void ActivateText()
    {
        GameObject[] list = GameObject.FindGameObjectsWithTag("HealthText");
        for (int i = 0; i < list.Length; i++)
        {
            list[i].transform.GetChild(0).gameObject.SetActive(true);
            list[i].transform.GetChild(1).gameObject.SetActive(true);
        }
    }
}
