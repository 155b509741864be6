/*
 * Sends the clicked button's label text to the quiz's answer check.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyButton : MonoBehaviour
{
    public Text valuename;
    public GameObject system;
    public void click()
    {
        system.SendMessage("DecCorrect", valuename.text);
    }
}
