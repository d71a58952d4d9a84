/*
 * Drives the practice and tools scenes through Program's commands and checks what they leave
 * behind: question text, review entries, sprites, positions and scales, and the logs that Run
 * returns. Practice tests first resume a saved four-question session and then send swipes, clicks,
 * frames and pinches. The touch test calls DetectTouchMovement.Calculate directly, and the tools
 * tests change the exam text or the .vce file before loading that scene.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PracticeSceneTests : SceneTest
{
    // A session of four questions, resumed at its second.
    void Resume(params string[] commands)
    {
        Save("Practice1", false, new[] { "", "", "", "" }, new[] { "B", "D", "AC", "A" }, 2, new[] { 1, 2, 3, 4 });
        Begin(new[] { "click Practice1 startE", "frames 1" }.Concat(commands).ToArray());
    }

    static string Question => Get<Text>("QuestionText").text;
    static RectTransform Rect(string name) => (RectTransform)Program.Find(name).transform;

    [Fact]
    public void SwipeLeftShowsTheNextQuestionAndRightThePrevious()
    {
        // A leftward drag of 100 with a 20 rise moves from question 2 to 3. The expected text is
        // that question's whole block, trimmed, up to but not including its Answer line.
        Resume("swipe SwipeArea 300 100 200 120");
        Assert.Equal("Question No : 3\nWhich two items are part of a risk assessment? (Choose two)\nA. Threat identification\n"
            + "B. Logo design\nC. Impact analysis\nD. Office layout", Question);
        Run("swipe SwipeArea 200 100 300 80");
        Assert.StartsWith("Question No : 2\n", Question);
    }

    [Theory]
    [InlineData("swipe SwipeArea 100 100 150 100", 2)]
    [InlineData("swipe SwipeArea 100 100 40 160", 2)]
    [InlineData("swipe SwipeArea 100 100 300 100", 1)]
    public void ShortOrVerticalSwipesChangeNothingAndTheEndsStayPut(string swipe, int question)
    {
        // Each swipe runs three times. A 50 drag, and a drag of 60 across with 60 down, both leave
        // question 2, and a rightward 200 drag stops at 1. Four long leftward drags then stop at
        // 4, the last question.
        Resume(swipe, swipe, swipe);
        Assert.StartsWith("Question No : " + question + "\n", Question);
        Run("swipe SwipeArea 500 100 100 100");
        Run("swipe SwipeArea 500 100 100 100");
        Run("swipe SwipeArea 500 100 100 100");
        Run("swipe SwipeArea 500 100 100 100");
        Assert.StartsWith("Question No : 4\n", Question);
    }

    [Fact]
    public void ShowMenuHidesTheTitleAndBringsItBack()
    {
        // The click's own frame counts too, so UI stands at 120 after six frames and reaches 350
        // within twenty more.
        Resume("click SwipeArea showMenu", "frames 5");
        Assert.Equal("downArrow", Get<Image>("showMenu").sprite.name);
        Assert.Equal(120, Rect("UI").localPosition.y);
        Run("frames 20");
        Assert.Equal(350, Rect("UI").localPosition.y);
        Assert.Equal(350, Rect("UI2").localPosition.y);
        Assert.Equal(350, Rect("PanelQuestion").offsetMax.y);
        Run("click SwipeArea showMenu");
        Run("frames 20");
        Assert.Equal("upArrow", Get<Image>("showMenu").sprite.name);
        Assert.Equal(0, Rect("UI").localPosition.y);
        Assert.Equal(0, Rect("PanelQuestion").offsetMax.y);
    }

    [Fact]
    public void ReviewItemGoesToItsQuestion()
    {
        Resume("click ReviewUI Open");
        // Entries are labelled from 1, but their names start at ReviewItem0, so ReviewItem3 leads
        // to question 4.
        Assert.Equal(new[] { "1", "2", "3", "4" }, Program.Find("ReviewPanel").GetComponentsInChildren<Text>().Select(t => t.text));
        Run("click ReviewItem3 GotoQ");
        Assert.StartsWith("Question No : 4\n", Question);
        Assert.False(Program.Find("ReviewUI").activeSelf);
    }

    [Fact]
    public void ClickingAnOptionIsClearedByTheNextQuestion()
    {
        Resume("click OptionB optionChanged");
        Assert.True(GameControl.control.HasClickOption);
        Run("swipe SwipeArea 300 100 100 100");
        Assert.False(GameControl.control.HasClickOption);
    }

    [Fact]
    public void ClickingTheImageEnlargesIt()
    {
        Resume();
        // The log returned for the click holds the picture's width, height and sprite name.
        Assert.Equal("600\n400\nQuestionImage\n", Run("click QuestionImage EnlargeImage"));
        Assert.True(Program.Find("EnlargeUI").activeSelf);
        Assert.Equal("QuestionImage", Get<Image>("EnlargeImage").sprite.name);
        Assert.Equal((600, 400, 1f), (Rect("EnlargeImage").sizeDelta.x, Rect("EnlargeImage").sizeDelta.y, Rect("EnlargeImage").localScale.x));
    }

    [Fact]
    public void PinchZoomsWithinItsBounds()
    {
        Resume("click QuestionImage EnlargeImage");
        // Each pinch: the two touches and their moves, then the scale it leaves.
        foreach (var (pinch, scale) in new[] {
            ("100 100 -10 0 200 100 10 0", 1.1f), ("100 100 10 0 200 100 -10 0", 1f),
            ("100 100 -200 0 500 100 200 0", 3f), ("100 100 -200 0 500 100 200 0", 3f), ("100 100 200 0 500 100 -200 0", 1f),
            ("100 100 50 0 500 100 -50 0", 0.5f), ("100 100 50 0 500 100 -50 0", 0.5f), ("100 100 50 0 500 100 -50 0", 0.5f),
            ("100 100 -50 0 500 100 50 0", 1f) })
        {
            // Touches at x 100 and 200 that move 10 apart each take the scale from 1 to 1.1, and
            // the reverse brings it back. Wide spreads stop at 3 and inward ones at 0.5.
            Run("pinch " + pinch);
            Assert.Equal(scale, Rect("EnlargeImage").localScale.x, 4);
        }
    }

    [Fact]
    public void PinchAndTurnDeltasWrapAcrossZeroDegrees()
    {
        // The second touch moved (0, -2) to reach (10, -1), so it crossed the x axis from about
        // 5.71 to -5.71 degrees at the same distance. The pinch delta is 0, the turn delta is
        // -11.42 times π/2, and the angle reads 354.29 rather than -5.71.
        Input.touches = new[] {
            new Touch { position = new Vector2(0, 0), phase = TouchPhase.Moved },
            new Touch { position = new Vector2(10, -1), deltaPosition = new Vector2(0, -2), phase = TouchPhase.Moved } };
        DetectTouchMovement.Calculate();
        Assert.Equal(0, DetectTouchMovement.pinchDistanceDelta, 4);
        Assert.Equal(-2 * 5.7106f * Mathf.PI / 2, DetectTouchMovement.turnAngleDelta, 2);
        Assert.Equal(360 - 5.7106f, DetectTouchMovement.turnAngle, 2);
        Input.touches = new[] { Input.touches[0] };
        DetectTouchMovement.Calculate();
        Assert.Equal((0f, 0f), (DetectTouchMovement.pinchDistanceDelta, DetectTouchMovement.turnAngleDelta));
    }

    [Fact]
    public void CollectAnswersFlagsMissingQuestionsAndLogsTheKey()
    {
        File.WriteAllBytes(Path.Combine(data, "Isaca.vce"), new byte[0]);
        Begin();
        string log = Run("scene tools");
        // Five questions have keys; question 6 is both absent and unanswered, and every question
        // after the fifth up to TotalQuestionsPro is listed with an empty key.
        Assert.DoesNotContain("Question 5:", log);
        Assert.Contains("Question 6: Doesn't exist !", log);
        Assert.Contains("Question 6: No answer !", log);
        Assert.Contains("Answers:\"B\",\"D\",\"AC\",\"A\",\"C\",\"\",", log);
        Assert.EndsWith(string.Concat(Enumerable.Repeat("\"\",", Settings.control.TotalQuestionsPro - 5)) + "\n", log);

        // A question without its answer line, in the middle and at the end of the text.
        string text = Path.Combine(System.AppContext.BaseDirectory, "Resources", "NoAnswers.txt");
        // Questions 1 and 3 have no Answer line, question 3 because the text ends first, so their
        // keys come out empty.
        File.WriteAllText(text, "Question No : 1\nFirst?\nA. one\nB. two\n\nQuestion No : 2\nSecond?\nA. one\nB. two\nAnswer : B\n\n"
            + "Question No : 3\nLast?\nA. one\nB. two\n");
        (Settings.control.ExamName, Settings.control.TotalQuestionsPro) = ("NoAnswers", 3);
        log = Run("scene tools");
        // The file is deleted before the asserts, so a failing assert does not leave it beside the
        // build.
        File.Delete(text);
        Assert.Contains("Question 1: No answer !", log);
        Assert.Contains("Question 3: No answer !", log);
        Assert.DoesNotContain("Wrong answer list", log);
        Assert.EndsWith("Answers:\"\",\"B\",\"\",\n", log);
    }

    [Theory]
    [InlineData(12, "67305985\n134678021\n202050057\n")]
    [InlineData(10, "67305985\n134678021\n")]
    public void ReadVCELogsEachWholeInteger(int length, string logged)
    {
        // The bytes read as little-endian ints, so 1, 2, 3, 4 give 0x04030201, which is 67305985.
        // With 10 bytes, the 2 left after the second int are not logged.
        File.WriteAllBytes(Path.Combine(data, "Isaca.vce"), Enumerable.Range(1, length).Select(i => (byte)i).ToArray());
        Begin();
        Assert.EndsWith(logged, Run("scene tools"));
    }
}
