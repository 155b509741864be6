/*
 * Asks the quiz object to skip the reaction video and move on.
 */
using UnityEngine;
using UnityEngine.UI;

public class nextbutton : MonoBehaviour
{
    public GameObject system;
    public void skipcorrect()
    {
        system.SendMessage("skipcorrecteffect");
    }
}
