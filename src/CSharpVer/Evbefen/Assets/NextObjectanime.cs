/*
 * Starts or stops the next button's looping animation through the Animator bool isroop; Start
 * takes the Animator from this object.
 */
using UnityEngine;

public class NextObjectanime : MonoBehaviour
{
    public Animator animeCtrl;
    // Use this for initialization
    void Start()
    {
        animeCtrl = this.GetComponent<Animator>();
    }

    public void buttonroop()
    {
        animeCtrl.SetBool("isroop", true);
    }
    public void buttonstop()
    {
        animeCtrl.SetBool("isroop", false);
    }
}
