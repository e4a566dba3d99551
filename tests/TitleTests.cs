/*
 * Checks the title scene from a fresh Host.Start: the Start button leads to STAGE1 in main, and
 * the Setu button shows the instructions until a Mouse0 press hides them.
 */
using UnityEngine;
using Xunit;

public class TitleTests
{
    public TitleTests()
    {
        Host.Start();
    }

    [Fact]
    public void StartButtonLoadsMain()
    {
        Host.Command("click Start");
        Host.Command("1");

        Assert.Equal("STAGE1", Host.Text("FloarText"));
    }

    [Fact]
    public void InstructionsShowUntilAClick()
    {
        var image = GameObject.Find("TilteGM").GetComponent<TilteGM>().Image;

        Host.Command("click Setu");
        Host.Command("5");
        Assert.True(image.activeSelf);

        Host.Command("1 Mouse0");
        Assert.False(image.activeSelf);
    }
}
