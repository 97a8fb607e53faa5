/*
 * Enlarges the object by 0.1 on each call and resets it to unit scale.
 */
using UnityEngine;

public class hover : MonoBehaviour
{


    public void ButtonScale()
    {
        // Calls add up without a cap, so two calls from scale 1 give 1.2.
        transform.localScale += new Vector3(0.1f, 0.1f, 0.1f);
    }
    public void ButtonReScale()
    {
        // Resets to exactly 1 on every axis, whatever scale the object started with.
        transform.localScale = new Vector3(1f, 1f, 1f);
    }
}
