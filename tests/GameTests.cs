using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// one class, so that the tests, which share the stand-in's player loop, run one at a time
public class GameTests
{
    static readonly string[] lines = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", "seiyuindex.txt")).Split('\n');

    [Fact]
    public void QuestionsReadEveryRecordOfSeiyuindex()
    {
        PlayerLoop.NewScene();
        var questions = new GameObject("GameSystem").AddComponent<Questions>();
        PlayerLoop.Step();
        Assert.Equal(lines.Count(line => line != "") / 3, questions.Qnum);
        for (int i = 0; i < questions.Qnum; i++)
        {
            Assert.Equal(lines[3 * i + 1], questions.GetQuestionText(i));
            Assert.Equal(lines[3 * i + 2], questions.GetCorrectText(i));
        }
    }
}
