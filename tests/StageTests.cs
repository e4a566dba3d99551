/*
 * Plays the stage loop through typed commands: a mushroom is a Coin clone, taken by a contact of
 * Neko with the first clone found, and a frame is 0.02 s, so 50 frames make one second. Tests
 * check the four labels, the prefab clones, the sounds, and which stage follows a clear, a time
 * out or the dead tile, each starting from MainScene's first frame of stage 1.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests : MainScene
{
    [Fact]
    public void StageStartsWithItsItemsAndTexts()
    {
        var coinPositions = GameObject.FindGameObjectsWithTag("CoinPos").Select(point => point.transform.position);
        var coins = GameObject.FindGameObjectsWithTag("Coin");

        Assert.All(coins, coin => Assert.Equal("Coin(Clone)", coin.name));
        Assert.Equal(coinPositions, coins.Select(coin => coin.transform.position));
        Assert.Equal("Time_P(Clone)", Assert.Single(GameObject.FindGameObjectsWithTag("Time_P")).name);
        Assert.Equal("Time_M(Clone)", Assert.Single(GameObject.FindGameObjectsWithTag("Time_M")).name);
        AssertTexts("STAGE1", "残り60秒", "キノコ: 0", "");
    }

    [Fact]
    public void TimerCountsDown()
    {
        // 500 frames are 10 s.
        Host.Command("500");

        Assert.Equal("残り50秒", Host.Text("Timer"));
    }

    [Fact]
    public void MushroomCounts()
    {
        CollectMushrooms(1);

        Assert.Equal("キノコ: 1", Host.Text("CoinNum_text"));
        Assert.Contains("Get", Engine.Played);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Coin").Length);
    }

    [Theory]
    [InlineData("Time_P", "残り59秒")]
    [InlineData("Time_M", "残り44秒")]
    public void TimeItemMovesTheTimer(string tag, string timer)
    {
        // 310 frames are 6.2 s; the expected texts are 5 s above and 10 s below the 54 shown.
        Host.Command("310");
        Assert.Equal("残り54秒", Host.Text("Timer"));

        Host.Command("1 Neko+" + tag + "(Clone)");

        Assert.Equal(timer, Host.Text("Timer"));
        Assert.Contains("Timer", Engine.Played);
        Assert.Empty(GameObject.FindGameObjectsWithTag(tag));
    }

    [Fact]
    public void FourMushroomsClearTheStage()
    {
        CollectMushrooms(4);
        Assert.Equal("CLEAR", Host.Text("StageText"));
        Assert.Contains("Clear", Engine.Played);

        // 151 frames, just over 3 s, are waited before the next stage is checked.
        Host.Command("151");

        AssertTexts("STAGE2", "残り60秒", "キノコ: 0", "");
        Assert.Equal(GameObject.Find("SponePoint1").transform.position, GameObject.Find("Neko").transform.position);
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("Coin").Length);
    }

    [Fact]
    public void TenthClearIsWorldClearAndPlayGoesOnAtStageTwo()
    {
        // Nine clears take stage 1 to stage 10.
        for (int stage = 1; stage < 10; stage++)
        {
            ClearStage();
        }
        Assert.Equal("STAGE10", Host.Text("FloarText"));

        CollectMushrooms(4);
        Assert.Equal("WORLD CLEAR!!\nThank you for playing!", Host.Text("StageText"));

        Host.Command("151");
        Assert.Equal("STAGE2", Host.Text("FloarText"));
    }

    [Theory]
    [InlineData(2, "MISS", "STAGE1")]
    [InlineData(3, "SAFE", "STAGE2")]
    public void TimeOutOnStageTwo(int mushrooms, string result, string next)
    {
        ClearStage();
        CollectMushrooms(mushrooms);

        // 3010 frames are 60.2 s, just past the 60 s timer.
        Host.Command("3010");
        Assert.Equal(result, Host.Text("StageText"));
        Assert.Contains("Miss", Engine.Played);

        Host.Command("151");
        AssertTexts(next, "残り60秒", "キノコ: 0", "");
    }

    [Fact]
    public void MissOnStageOneStaysOnStageOne()
    {
        Host.Command("3010");
        Host.Command("151");

        AssertTexts("STAGE1", "残り60秒", "キノコ: 0", "");
    }

    [Theory]
    [InlineData(0, "MISS")]
    [InlineData(3, "SAFE")]
    public void DeadTileIsAMissUnlessThreeMushrooms(int mushrooms, string result)
    {
        CollectMushrooms(mushrooms);

        Host.Command("1 Neko+DeadTile");

        Assert.Equal(result, Host.Text("StageText"));
        Assert.Contains("Miss", Engine.Played);
    }

    static void CollectMushrooms(int count)
    {
        for (int i = 0; i < count; i++)
        {
            // One command per mushroom: the taken clone no longer counts among the active coins,
            // so the next Find reaches another one.
            Host.Command("1 Neko+Coin(Clone)");
        }
    }

    static void ClearStage()
    {
        CollectMushrooms(4);
        Host.Command("151");
    }

    static void AssertTexts(string floar, string timer, string coinNum, string stage)
    {
        // Labels are read in the order floar, timer, coin count, stage.
        Assert.Equal(new[] { floar, timer, coinNum, stage }, new[] { "FloarText", "Timer", "CoinNum_text", "StageText" }.Select(Host.Text));
    }
}
