/*
 * Drives an object's in/out animation through the Animator bool isout: inwindow clears it and
 * outwindow sets it.
 */
using UnityEngine;

public class Objectanime : MonoBehaviour
{
    public Animator animeCtrl;
    // Use this for initialization
    void Start()
    {
        animeCtrl = this.GetComponent<Animator>();
    }

    public void inwindow()
    {
        animeCtrl.SetBool("isout", false);
    }
    public void outwindow()
    {
        animeCtrl.SetBool("isout", true);
    }
}
