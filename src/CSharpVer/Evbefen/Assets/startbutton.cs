/*
 * Toggles the quiz object's start flag to leave the title screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class startbutton : MonoBehaviour
{
    public GameObject system;
    public void quizstart()
    {
        system.SendMessage("setstart");
    }
}
