/*
 * Keeps one current VideoPlayer, cloned from a prefab array, and exposes whether it is playing so
 * GameSystem can wait for each clip to end. Each play method disables the previous instance,
 * clones the prefab at a fixed index, aims the clone at the main camera and enables it. The
 * indexes are 1 for the quiz start, 2 for the quiz end, 3 after a correct answer and 4 after a
 * wrong one. Wakeup clones index 0 without disabling or enabling anything. isv holds the phase
 * number that GameSystem switches on.
 */
using UnityEngine;
using UnityEngine.Video;

public class VideoSystem : MonoBehaviour
{
    public VideoPlayer[] videosprefab;
    public VideoPlayer videoinstance;
    public GameObject parent;
    public int isv = 1;

    private void Start()
    {
        videoinstance.enabled = false;
    }

    public void Wakeup()
    {
        videoinstance = Instantiate(videosprefab[0]) as VideoPlayer;
        videoinstance.targetCamera = Camera.main;
    }
    public void QuizStart()
    {
        Dinst();
        videoinstance = Instantiate(videosprefab[1]) as VideoPlayer;
        videoinstance.targetCamera = Camera.main;
        videoinstance.enabled = true;
    }
    public void QuizEnd()
    {
        Dinst();
        videoinstance = Instantiate(videosprefab[2]) as VideoPlayer;
        videoinstance.targetCamera = Camera.main;
        videoinstance.enabled = true;
    }
    public void pleasure()
    {
        Dinst();
        videoinstance = Instantiate(videosprefab[3]) as VideoPlayer;
        videoinstance.targetCamera = Camera.main;
        videoinstance.enabled = true;
    }
    public void fuckyou()
    {
        Dinst();
        videoinstance = Instantiate(videosprefab[4]) as VideoPlayer;
        videoinstance.targetCamera = Camera.main;
        videoinstance.enabled = true;
    }
    public void Dinst()
    {
        videoinstance.enabled = false;
    }

    public bool isplay()
    {
        return videoinstance.isPlaying;
    }
}
