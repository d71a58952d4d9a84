using UnityEngine.UI;
using Xunit;

public class StartSceneTests : SceneTest
{
    [Fact]
    public void StartScreenShowsTheExam()
    {
        Begin("frames 1");
        Assert.Equal("ISACA: CISM", Get<Text>("ExamTitle").text);
        Assert.Equal("Certified Information Security Manager", Get<Text>("ExamFullName").text);
        Assert.Equal("CISM", Get<Text>("TitlePractice").text);
        Assert.Equal("CISM", Get<Text>("TitleExam").text);
        Assert.Equal("631", Get<Text>("QuestionsPremium").text);
        Assert.True(Program.Find("PremiumVersion").activeSelf);
        Assert.True(Program.Find("StartUI").activeSelf);
        Assert.False(Program.Find("PracticeUI").activeSelf);
        Assert.Contains("banner defaultBanner shown", Output);
        Assert.EndsWith("banner defaultBanner removed\n", Output);
    }
}
