/*
 * Tests of the start scene, each on its own data folder. A test may first write saved sessions or
 * an IAP.data file there, then starts the app and drives it with commands such as "click",
 * "frames", "key" and "scene". It then checks UI objects found by name, files in the data folder
 * and what the app printed. Settings.control and Engine.roots are shared static state; the base
 * constructor clears both, so tests depend on running one at a time.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartSceneTests : SceneTest
{
    /// <summary>
    /// Reads only activeSelf, so an object counts as shown even when a parent of it is inactive.
    /// </summary>
    static bool Shown(string name) => Program.Find(name).activeSelf;

    [Fact]
    public void OneSettingsIsKeptAcrossScenes()
    {
        // Reloading the start scene must reuse the Settings from the first start, and leave
        // exactly one root object that carries a Settings component.
        Begin();
        var settings = Settings.control;
        Run("scene start");
        Assert.Same(settings, Settings.control);
        Assert.Single(Engine.roots, r => r.GetComponent<Settings>() != null);
    }

    /// <summary>
    /// A missing IAP.data gets "True" written, and UpgradePro is then true. "False" is read as it
    /// stands. "yes", which does not read as a boolean, is replaced by "True".
    /// </summary>
    [Theory]
    [InlineData(null, "True", true)]
    [InlineData("False", "False", false)]
    [InlineData("yes", "True", true)]
    public void IAPDataIsReadAndWrittenWhenMissingOrUnreadable(string stored, string written, bool upgradePro)
    {
        if (stored != null) File.WriteAllText(Path.Combine(data, "IAP.data"), stored);
        Begin();
        Assert.Equal(written, File.ReadAllText(Path.Combine(data, "IAP.data")));
        Assert.Equal(upgradePro, Settings.control.UpgradePro);
    }

    [Fact]
    public void StartScreenShowsTheExam()
    {
        // One frame runs after start; within it the banner is shown and then removed, and the
        // removal is the last thing printed.
        Begin("frames 1");
        Assert.Equal("ISACA: CISM", Get<Text>("ExamTitle").text);
        Assert.Equal("Certified Information Security Manager", Get<Text>("ExamFullName").text);
        Assert.Equal("CISM", Get<Text>("TitlePractice").text);
        Assert.Equal("CISM", Get<Text>("TitleExam").text);
        Assert.Equal("631", Get<Text>("QuestionsPremium").text);
        Assert.True(Shown("PremiumVersion") && Shown("StartUI"));
        Assert.False(Shown("PracticeUI") || Shown("ExamUI"));
        Assert.Contains("banner defaultBanner shown", Output);
        Assert.EndsWith("banner defaultBanner removed\n", Output);
    }

    [Theory]
    [InlineData(true, "PracticeUI")]
    [InlineData(false, "ExamUI")]
    public void StartScreenReturnsToThePanelItCameFrom(bool fromPractice, string panel)
    {
        // The two flags are set by hand before the scene starts again. The scene picks the panel
        // from them and must clear both, as the last assertion checks.
        Begin();
        Settings.control.isFromPractice = fromPractice;
        Settings.control.isFromExam = !fromPractice;
        Run("scene start");
        Assert.True(Shown(panel));
        Assert.False(Shown("StartUI"));
        Assert.False(Settings.control.isFromPractice || Settings.control.isFromExam);
    }

    [Fact]
    public void SavedSessionsAreListedWithTheirScores()
    {
        // Worked scores, using the grouping rule tested below. In Practice2, "AC" against "A:C" is
        // right but "C" against "A" is wrong, so 3 of 4 is 75%, a pass. In Exam1 only "B" is
        // right, so 1 of 4 is 25%. Each in-progress session shows its two empty answers as the
        // unanswered count.
        string[] four = { "B", "D", "AC", "A" };
        Save("Practice1", false, new[] { "B", "", "C", "" }, four);
        Save("Practice2", true, new[] { "B", "D", "AC", "C" }, new[] { "B", "D", "A:C", "A" });
        Save("Exam1", true, new[] { "B", "A", "", "" }, four);
        Save("Exam2", false, new[] { "", "", "C" }, new[] { "B", "D", "C" });
        // 9 of 16 right is 56.25%, the pass mark itself: not above it.
        Save("Exam3", true, Enumerable.Repeat("A", 16).ToArray(), Enumerable.Range(0, 16).Select(i => i < 9 ? "A" : "B").ToArray());
        Begin();

        // Checks which history panel holds the item and that its background sprite matches that
        // panel. It also checks that the item's second child is active, then returns the text of
        // its first child.
        string Item(string name, string panel)
        {
            var item = Program.Find(name);
            Assert.Equal(panel, item.transform.parent.name);
            Assert.Equal(panel.Contains("Practice") ? "PracticeBackground" : "ExamBackground", item.GetComponent<Image>().sprite.name);
            Assert.True(item.transform.GetChild(1).gameObject.activeSelf);
            return item.transform.GetChild(0).GetComponent<Text>().text;
        }
        Assert.StartsWith("Practice1 (In progress)\nUnanswered: 2\nupdated:", Item("Practice1", "HistoryPanelPractice"));
        Assert.StartsWith("Practice2 (Completed)\nScore: 75%, Pass\nupdated:", Item("Practice2", "HistoryPanelPractice"));
        Assert.StartsWith("Exam1 (Completed)\nScore: 25%, Fail\nupdated:", Item("Exam1", "HistoryPanelExam"));
        Assert.StartsWith("Exam2 (In progress)\nunanswered: 2\nupdated:", Item("Exam2", "HistoryPanelExam"));
        Assert.StartsWith("Exam3 (Completed)\nScore: 56.25%, Fail\nupdated:", Item("Exam3", "HistoryPanelExam"));
    }

    /// <summary>
    /// The parts between ':' are groups. Letters in a group may come in any order, but they must
    /// fill that group's places. For "AB:C", "BAC" is right because B and A fill the first two
    /// places and C the third. "ACB" is wrong because C sits in the first group's places.
    /// </summary>
    [Theory]
    [InlineData("B", "B", true)]
    [InlineData("C", "B", false)]
    [InlineData("", "B", false)]
    [InlineData("BAC", "AB:C", true)]
    [InlineData("ACB", "AB:C", false)]
    [InlineData("", "AB:C", false)]
    public void AnAnswerIsRightWhenEachGroupStandsAtItsPlace(string user, string correct, bool right)
    {
        Begin();
        Assert.Equal(right, StartControl.control.checkIfAnswerCorrect(user, correct));
    }

    [Fact]
    public void PanelsShowAloneWithTheBannerForPracticeAndExam()
    {
        Begin();
        // The banner is shown for the practice and exam panels and removed on the way back to the
        // start panel. The start panel always ends up showing alone.
        Assert.StartsWith("admob: banner defaultBanner shown\n", Run("click StartControl ShowPracticeUI"));
        Assert.True(Shown("PracticeUI"));
        Assert.False(Shown("StartUI") || Shown("ExamUI"));
        Assert.StartsWith("admob: banner defaultBanner shown\n", Run("click StartControl ShowExamUI"));
        Assert.True(Shown("ExamUI"));
        Assert.False(Shown("StartUI") || Shown("PracticeUI"));
        Assert.Equal("admob: banner defaultBanner removed\n", Run("click StartControl ShowStartUI"));
        Assert.True(Shown("StartUI"));
        Assert.False(Shown("PracticeUI") || Shown("ExamUI"));
    }

    [Theory]
    [InlineData("DeleteSavedFile", false)]
    [InlineData("CancelDeleteSavedFile", true)]
    public void DeleteAsksThenDeletesOrKeepsTheSession(string answer, bool kept)
    {
        // The saved file and its history item are removed only when the deletion is confirmed.
        // Either answer clears tmpdeleteFileName.
        Save("Practice1", false, new[] { "" }, new[] { "A" });
        Begin("click StartControl ShowPracticeUI", "click Practice1 DeleteSavedHistory");
        Assert.True(Shown("Msg_DeleteConfirm"));
        Run("click StartControl " + answer);
        Assert.Equal(kept, File.Exists(Path.Combine(data, "Practice1")));
        Assert.Equal(kept, GameObject.Find("Practice1") != null);
        Assert.Equal("", Settings.control.tmpdeleteFileName);
    }

    [Fact]
    public void ResumeShowsProgressThenOpensTheSession()
    {
        // The session is saved with currentQuestion 2 and question list {1, 4, 5}. startE sets the
        // file name and sizes the progress bar at once. The question text appears only after a
        // frame, and it is question 4, the second entry.
        Save("Exam1", false, new[] { "", "", "" }, new[] { "B", "D", "C" }, 2, new[] { 1, 4, 5 });
        Begin("click StartControl ShowExamUI", "click Exam1 startE");
        Assert.Equal("Exam1", Settings.control.startFileName);
        Assert.True(Shown("StatusBar"));
        Assert.Equal(422.5f, ((RectTransform)Program.Find("StatusPrecess").transform).sizeDelta.x);
        Run("frames 1");
        Assert.StartsWith("Question No : 4\nWhich control", Get<Text>("QuestionText").text);
    }

    [Fact]
    public void RateAndMoreExamOpenTheStore()
    {
        Begin();
        // Each button prints one OpenURL line with its own store address, and nothing else.
        Assert.Equal("OpenURL: market://details?id=com.example.examprep\n", Run("click StartControl Rate"));
        Assert.Equal("OpenURL: market://search?q=pub:Example+Publisher\n", Run("click StartControl MoreExam"));
    }

    [Fact]
    public void InterstitialShowsAndTheNextOneLoadsWhenItCloses()
    {
        // After a load the interstitial is ready. Showing it prints "shown", and its closing loads
        // the next one, so it is ready again.
        Begin("click StartControl loadGoogleAd");
        Assert.True(StartControl.control.ad.isInterstitialReady());
        Assert.StartsWith("admob: interstitial shown\nadmob: interstitial loaded\n", Run("click StartControl showGoogleAd"));
        Assert.True(StartControl.control.ad.isInterstitialReady());
    }

    [Fact]
    public void ExamStartMessageShowsTheExamFacts()
    {
        // Each named text shows one exam fact, in the order Exam, Questions, Length, Pass.
        Begin("click StartControl ShowExamUI");
        Assert.Equal(new[] { "CISM", "150", "240 mins", "56.25%" }, new[] { "Exam", "Questions", "Length", "Pass" }.Select(t => Get<Text>(t).text));
    }

    [Fact]
    public void SettingsPopupOpensClosesTogglesAndSetsTheFontSlider()
    {
        // The slider is moved to 20 while the popup is open. After the popup is toggled closed and
        // open again, it reads 50, so opening resets it.
        Begin("click SettingsPopup Open");
        Assert.True(Shown("SettingsPopup"));
        Assert.Equal(50, Get<Slider>("FontSlider").value);
        Get<Slider>("FontSlider").value = 20;
        Run("click SettingsPopup checkEnable");
        Assert.False(Shown("SettingsPopup"));
        Run("click SettingsPopup checkEnable");
        Assert.True(Shown("SettingsPopup"));
        Assert.Equal(50, Get<Slider>("FontSlider").value);
        Run("click SettingsPopup Close");
        Assert.False(Shown("SettingsPopup"));
    }

    [Fact]
    public void MoreExamButtonIsHidden()
    {
        Begin();
        Assert.False(Shown("MoreExam"));
    }

    [Fact]
    public void KeyCCapturesTheScreenOverTheLastCapture()
    {
        string capture = Path.Combine(data, "FeatureImage.png");
        // The second press must overwrite the "old" placeholder with a fresh PNG. Latin1 maps each
        // byte to one character, so the 0x89 signature byte can be compared.
        Begin("key C");
        Assert.True(File.Exists(capture));
        File.WriteAllText(capture, "old");
        Run("key C");
        Assert.StartsWith("\x89PNG", File.ReadAllText(capture, System.Text.Encoding.Latin1));
    }
}
