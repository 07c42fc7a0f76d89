/*
 * Runs a login from the start: clicking the sure text shows the loading panel, its bar climbs to
 * 100%, and then the game scene runs with its player.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoginTests
{
    [Fact]
    public void SureShowsTheLoadingBarClimbingThenTheGameSceneRuns()
    {
        Example.Program.Start();
        Assert.False(GameObject.Find("LoadUIPanel"));

        Play.Run("click LoginPanel/SureText", "frames 2");
        Slider bar = Play.Get<Slider>("LoadUIPanel/Slider");
        Assert.InRange(bar.value, 0.05f, 0.5f);
        // The text scales the bar by 10/9, so a value of 0.45 reads (int)(0.45 / 9 * 10 * 100) =
        // 50%.
        Assert.Equal((int)(bar.value / 9 * 10 * 100) + "%", Play.Get<Text>("LoadUIPanel/Text").text);

        string shown = "";
        // Keeps the last text seen before the panel closes, for at most 40 frames.
        for (int i = 0; i < 40 && GameObject.Find("LoadUIPanel"); i++)
        {
            shown = Play.Get<Text>("LoadUIPanel/Text").text;
            Play.Run("frames 1");
        }
        Assert.Equal("100%", shown);
        Assert.False(GameObject.Find("LoginPanel"));
        Assert.Equal("Player", GameMgr.Instance.Player.name);
        Assert.Contains("GameMgr {Player=Player}", Play.Run("show GameMgr"));
    }
}
