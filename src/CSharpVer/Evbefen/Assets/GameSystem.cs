/*
 * Runs a multiple-choice quiz as a state machine that advances on each FixedUpdate, driven by two
 * values. VideoSystem.isv picks the phase: title video, intro video, quiz or ending video. While
 * isv is 0, the Status field steps through asking a question, waiting for a click, reacting and
 * checking for the end. Clicks arrive by SendMessage into DecCorrect, skipcorrecteffect and
 * setstart. The UI EventSystem is switched off between an answer click and the next question, so
 * only one answer counts per question.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Video;

public class GameSystem : MonoBehaviour
{
    /// <summary>
    /// STAY waits for an answer click and STAYVIDEO waits for the reaction video to stop. QUESTION,
    /// CORRECT and WRONG are each handled in one step and then moved on. CLEAR hands control to the
    /// ending-video phase.
    /// </summary>
    public enum Status
    {
        STAY, QUESTION, CORRECT, WRONG, CLEAR, STAYVIDEO
    }
    Status status;

    [SerializeField]
    Text centertext;
    Questions question;
    public Text[] buttons;
    public GameObject StartButton;

    /// <summary>
    /// Text of the current question's correct answer, compared as a string with the clicked
    /// button's label.
    /// </summary>
    [SerializeField]
    string correctvalue;
    /// <summary>
    /// Number of correct answers so far; the quiz is cleared only when it exceeds clearpoint.
    /// </summary>
    [SerializeField]
    int point;
    public int clearpoint;
    [SerializeField]
    public EventSystem uievent;
    public VideoSystem videos;
    public GameObject BAnimCtrl;
    public GameObject TAnimCtrl;
    public GameObject BGAnimCtrl;
    public GameObject NAnimCtrl;
    /// <summary>
    /// vstart records that the current video phase's one-time start has already run, and each phase
    /// resets it when handing off. isstart is flipped by setstart.
    /// </summary>
    bool vstart = false;
    bool isstart = false;

    public GameObject Bimage;
    public GameObject nextbutton;

    public Text scoretxt;

    public bool isclick = false;
    private void Start()
    {
        question = GetComponent<Questions>();
        videos = GetComponent<VideoSystem>();
        point = 0;
        scoretxt.text = "0/5";
        nextbutton.SetActive(false);
        Bimage.SetActive(false);
        status = Status.QUESTION; 
        // Overrides any Inspector value. With 4, clearcheck needs point to reach 5, which matches
        // the "/5" score display.
        clearpoint = 4;
    }

    private void FixedUpdate()
    {
        // isv starts at 1 in VideoSystem and is changed here: 1 is the title, 2 the intro, 0 the
        // quiz and 3 the ending. 4, or any other value, does nothing.
        switch (videos.isv)
        {
            case (0):
                statuscheck();
                break;
            case (1)://<--移動タイトル再生
                // vstart keeps the video start from repeating on every step of this phase.
                if (!vstart)
                {
                    videos.Wakeup();
                    vstart = true;
                    StartButton.SetActive(true);
                }
                if (isstart)
                {
                    videos.isv = 2;
                    vstart = false;
                    StartButton.SetActive(false);
                }
                break;
            case (2)://<--クイズ開始の動画
                if (!vstart)
                {
                    videos.QuizStart();
                    vstart = true;
                }
                // Once the intro video stops, the question panel is brought in and the quiz phase
                // begins.
                if (!videos.isplay())
                {
                    BGAnimCtrl.GetComponent<Objectanime>().inwindow();
                    videos.Dinst();
                    videos.isv = 0;
                    vstart = false;
                }
                break;
            case (3)://<--クリアの前の動画
                if (!vstart)
                {
                    BGAnimCtrl.GetComponent<Objectanime>().outwindow();
                    videos.QuizEnd();
                    vstart = true;
                }
                if (!videos.isplay())
                {
                    videos.Dinst();
                    // Moving to 4 keeps this switch from running the ending again before the
                    // application quits.
                    videos.isv = 4;
                    GameClear();
                }
                break;
            default:
                break;
        }
    }
 
    void statuscheck()
    {
        switch (status)
        {
            case (Status.STAY):
                break;
            case (Status.STAYVIDEO):
                if (!videos.isplay())//動画が再生されていないとき
                {
                    Bimage.SetActive(true);
                    // clearcheck decides between another question and the clear once the reaction
                    // video has ended.
                    clearcheck();
                }
                break;
            case (Status.CORRECT):
                Bimage.SetActive(false);
                scoretxt.enabled = false;
                CorrectAnswer();
                // The reaction is started once and the state moves on at once, so the following
                // steps only poll for the video's end.
                status = Status.STAYVIDEO;
                break;
            case (Status.WRONG):
                Bimage.SetActive(false);
                scoretxt.enabled = false;
                WrongAnswer();
                status = Status.STAYVIDEO;
                break;
            case (Status.QUESTION):
                nextbutton.SetActive(false);
                updatequestion(buttons.Length, buttons);
                TAnimCtrl.GetComponent<Objectanime>().inwindow();
                BAnimCtrl.GetComponent<Objectanime>().inwindow();
                
                Bimage.SetActive(true);
                scoretxt.enabled = true;
                videos.Dinst();
                // Re-enables the clicks that DecCorrect disabled. STAY then holds until a button
                // click calls DecCorrect.
                EventEnabled(uievent);

                status = Status.STAY;
                break;
            case (Status.CLEAR):
                // Leaving phase 0 stops statuscheck from running. FixedUpdate's case 3 then plays
                // the ending video and quits.
                videos.isv = 3;
                Bimage.SetActive(false);
                nextbutton.SetActive(false);
                break;
        }
    }

    IEnumerator nextquestionbutton()
    {
        // The coroutine runs synchronously up to its first yield, and the caller sets STAYVIDEO
        // only after starting it. So status is still CORRECT or WRONG at this check.
        if (status == Status.WRONG)
        {
            NAnimCtrl.GetComponent<NextObjectanime>().buttonroop();
        }
        else
        {
            NAnimCtrl.GetComponent<NextObjectanime>().buttonstop();
        } 

        // After 4.5 seconds, clicks are allowed again and the next button appears, so
        // skipcorrecteffect can cut the reaction short.
        yield return new WaitForSeconds(4.5f);
        EventEnabled(uievent);
        nextbutton.SetActive(true);
    }

    void CorrectAnswer()
    {
        PointCount();
        BAnimCtrl.GetComponent<Objectanime>().outwindow();
        TAnimCtrl.GetComponent<Objectanime>().outwindow();
        videos.pleasure();
        StartCoroutine("nextquestionbutton");
    }

    void WrongAnswer()
    {
        BAnimCtrl.GetComponent<Objectanime>().outwindow();
        TAnimCtrl.GetComponent<Objectanime>().outwindow();
        videos.fuckyou();
        StartCoroutine("nextquestionbutton");
    }

    void GameClear()
    {
        // Application.Quit has no effect when running inside the Unity Editor.
        Application.Quit();
    }

    /// <summary>
    /// Puts the correct answer on a random button and fills the remaining buttons with answers
    /// taken from randomly chosen questions.
    /// </summary>
    void updatequestion(int bnum ,Text[] buttons)
    {
        int count = 0;
        string[] array = new string[bnum]; 
        for(int i = 0; i < bnum; i++)
        {
            buttons[i].text = string.Empty;
        }
        int randnum = UnityEngine.Random.Range(0, question.Qnum);
        centertext.text = question.GetQuestionText(randnum);
        int breaknum = UnityEngine.Random.Range(0, bnum);
        buttons[breaknum].text = question.GetCorrectText(randnum);
        correctvalue = question.GetCorrectText(randnum);
        array[count] = question.GetCorrectText(randnum);
        count ++;
        // Random slots are tried until every button is filled. count tracks filled buttons,
        // including the one holding the correct answer.
        while (count < bnum)
        {
            int n = UnityEngine.Random.Range(0, bnum);
            if(buttons[n].text == string.Empty)
            {
                int num = UnityEngine.Random.Range(0, question.Qnum);
                // With fewer questions than buttons, there are not enough distinct answers to fill
                // every slot, so only the current question's own index is excluded and other
                // answers may repeat. Otherwise array holds the texts already placed, and any
                // repeat is rejected.
                if (question.Qnum < bnum)
                {
                    if (num != randnum)
                    {
                        buttons[n].text = question.GetCorrectText(num);
                        count++;
                    }
                }
                else
                {
                    bool qcheck = false;
                    for(int s = 0; s < count; s++)
                    {
                        if (array[s] == question.GetCorrectText(num)) qcheck = true;
                    }
                    if (!qcheck)
                    {
                        buttons[n].text = question.GetCorrectText(num);
                        array[count] = question.GetCorrectText(num);
                        count++;
                    }
                }
                
            }
        }
    }

    void clearcheck()
    {
        // Example: with clearpoint 4, the fifth correct answer makes point 5 and ends the quiz,
        // while 4 correct answers lead to another question.
        if(point > clearpoint)
        {
            BAnimCtrl.GetComponent<Objectanime>().outwindow();
            TAnimCtrl.GetComponent<Objectanime>().outwindow();
            status = Status.CLEAR;
        }
        else
        {
            status = Status.QUESTION;
        }
    }
    
    void PointCount()
    {
        point++;
        scoretxt.text = point + "/5";
    }

    void DecCorrect(string value)
    {
        // Clicks are disabled first, so a second click cannot change the verdict before
        // statuscheck handles it.
        EventDisabled(uievent);
        if (value == correctvalue)
        { 
            status = Status.CORRECT;
        }
        else
        {
            status = Status.WRONG;
        }
    }

    void EventDisabled(EventSystem eve)
    {
        eve.enabled = false;
    }
    void EventEnabled(EventSystem eve)
    {
        eve.enabled = true;
    }

    /// <summary>
    /// Called from the next button. It stops the reaction video and decides between the next
    /// question and the clear at once, without waiting in STAYVIDEO.
    /// </summary>
    void skipcorrecteffect()
    {
        nextbutton.SetActive(false);
        videos.Dinst();
        clearcheck();
    }

    void setstart()
    {
        // Flipped rather than set. FixedUpdate's phase 1 reads it and leaves it true.
        isstart = !isstart;
    }
}
