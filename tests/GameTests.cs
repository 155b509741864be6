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
        // Blank lines are left out before dividing: 15 non-empty lines give 5 records, and integer
        // division drops any partial record.
        Assert.Equal(lines.Count(line => line != "") / 3, questions.Qnum);
        for (int i = 0; i < questions.Qnum; i++)
        {
            Assert.Equal(lines[3 * i + 1], questions.GetQuestionText(i));
            Assert.Equal(lines[3 * i + 2], questions.GetCorrectText(i));
        }
    }

    // the title, start, and the quiz-start video played out, with a question on screen
    static Scene Started()
    {
        var scene = new Scene();
        scene.Run(0.1);
        scene.Click("start");
        // 4 s, 200 frames, outlasts the 3 s quiz start video, so the first question is showing.
        scene.Run(4);
        return scene;
    }

    /// <summary>
    /// The line after the displayed question is its answer; if the question is not in the file,
    /// IndexOf gives -1 and lines[0] is returned.
    /// </summary>
    static string Correct(Scene scene) => lines[Array.IndexOf(lines, scene.centertext.text) + 1];

    static string Answer(Scene scene, bool right) =>
        (Array.FindIndex(scene.game.buttons, b => (b.text == Correct(scene)) == right) + 1).ToString();

    static string Playing(Scene scene) => scene.videos.videoinstance.isPlaying ? scene.videos.videoinstance.name : null;

    [Fact]
    public void TitleThenStartShowsAQuestion()
    {
        var scene = new Scene();
        scene.Run(0.1);
        Assert.Equal("title(Clone)", Playing(scene));
        Assert.Contains("[start]", scene.Screen());
        scene.Click("1");
        scene.Click("next");
        scene.Click("start");
        scene.Run(1);
        Assert.Equal("quiz start(Clone)", Playing(scene));
        Assert.False(scene.game.StartButton.activeSelf);
        scene.Run(3);
        Assert.True(scene.game.Bimage.activeSelf);
        var answers = scene.game.buttons.Select(b => b.text).ToList();
        Assert.Equal(4, answers.Distinct().Count());
        Assert.Contains(Correct(scene), answers);
        Assert.Equal("0/5", scene.game.scoretxt.text);
    }

    [Fact]
    public void RightAnswerScoresAndShowsNextAfterFourAndAHalfSeconds()
    {
        var scene = Started();
        scene.Click(Answer(scene, true));
        // A second answer to the same question must leave the score at 1/5.
        scene.Click(Answer(scene, false));
        // 4.4 s is just short of the 4.5 s before the next button appears.
        scene.Run(4.4);
        Assert.Equal("1/5", scene.game.scoretxt.text);
        Assert.Equal("right answer(Clone)", Playing(scene));
        Assert.False(scene.game.nextbutton.activeSelf);
        scene.Click("next");
        scene.Click(Answer(scene, false));
        // 4.6 s in, next is visible while the 6 s answer video still plays.
        scene.Run(0.2);
        Assert.True(scene.game.nextbutton.activeSelf);
        Assert.Equal("right answer(Clone)", Playing(scene));
        Assert.Equal("1/5", scene.game.scoretxt.text);
    }

    [Fact]
    public void WrongAnswerKeepsTheScore()
    {
        var scene = Started();
        scene.Click(Answer(scene, false));
        scene.Run(1);
        Assert.Equal("0/5", scene.game.scoretxt.text);
        Assert.Equal("wrong answer(Clone)", Playing(scene));
    }

    [Fact]
    public void NextSkipsTheVideoElseTheQuestionComesWhenItEnds()
    {
        var scene = Started();
        scene.Click(Answer(scene, false));
        scene.Run(4.6);
        scene.Click("next");
        scene.Run(0.1);
        Assert.Null(Playing(scene));
        Assert.True(scene.game.Bimage.activeSelf);
        Assert.Contains(Correct(scene), scene.game.buttons.Select(b => b.text));
        scene.Click(Answer(scene, true));
        // Without next, 5.8 s is still inside the 6 s answer video, so the question stays hidden;
        // the further 0.3 s passes its end.
        scene.Run(5.8);
        Assert.False(scene.game.Bimage.activeSelf);
        scene.Run(0.3);
        Assert.True(scene.game.Bimage.activeSelf);
        Assert.Contains("score: 1/5", scene.Screen());
    }

    [Fact]
    public void FiveRightAnswersPlayTheQuizEndAndQuit()
    {
        var scene = Started();
        for (int i = 0; i < 5; i++)
        {
            Assert.True(scene.game.Bimage.activeSelf);
            scene.Click(Answer(scene, true));
            // 6.1 s passes each 6 s right answer video.
            scene.Run(6.1);
        }
        Assert.Equal("quiz end(Clone)", Playing(scene));
        Assert.False(PlayerLoop.quit);
        scene.Run(3);
        Assert.True(PlayerLoop.quit);
        Assert.EndsWith("The game has ended.\n", scene.Screen());
    }
}
