/*
 * Loads the seiyuindex text resource in Awake and splits it on newlines into records of three
 * lines. The first line of each record is skipped, the second is the question and the third is its
 * answer. Example: 10 lines give Qnum 3, and the leftover line is ignored.
 */
using UnityEngine;

public class Questions : MonoBehaviour
{
    public struct Question
    {
        public string questiontext;
        public string correcttext;
    }

    
    TextAsset textasset;
    string[] splittext;
    [SerializeField]
    public int Qnum;
    public Question[] questions;

    private void Awake()
    {
        textasset= Resources.Load("seiyuindex") as TextAsset;
        splittext = textasset.text.Split(char.Parse("\n"));
        Qnum = splittext.Length/3;
        questions = new Question[Qnum];
        for(int i = 0; i < Qnum; i++)
        {
            questions[i].questiontext = splittext[1 + i * 3];
            questions[i].correcttext = splittext[2 + i * 3];
        }
    }

    public string GetQuestionText(int i)
    {
        return questions[i].questiontext;
    }

    public string GetCorrectText(int i)
    {
        return questions[i].correcttext;
    }
}
