/*
 * Drives Neko from MainScene's first frame with held keys and with contacts named after its
 * sensors, checking velocity, facing, animator flags and sounds; each command carries on from the
 * state the last one left.
 */
using UnityEngine;
using Xunit;

public class NekoTests : MainScene
{
    [Fact]
    public void RunsAlongTheDashCurveFacingItsWay()
    {
        Host.Command("1 Right");
        Assert.Equal(5 * 0.52f, Velocity.x, 3);

        // Ten frames are 0.2 s, where the dash curve gives 0.7; the single Left frame after them
        // flips the facing.
        Host.Command("9 Right");
        Assert.Equal(5 * 0.7f, Velocity.x, 3);
        Assert.Equal(1, GameObject.Find("Neko").transform.localScale.x);
        Assert.True(Anim("Run"));

        Host.Command("1 Left");
        Assert.True(Velocity.x < 0);
        Assert.Equal(-1, GameObject.Find("Neko").transform.localScale.x);

        Host.Command("1");
        Assert.Equal(0, Velocity.x);
        Assert.False(Anim("Run"));
    }

    [Fact]
    public void JumpsFromTheFloorWithSpaceAndUpUntilItsTimeEnds()
    {
        Host.Command("1 ground+Floor Space");
        Assert.Equal(-5, Velocity.y);

        Host.Command("1 ground+Floor Space Up");
        Assert.Equal(10, Velocity.y);
        Assert.False(Anim("Ground"));

        Host.Command("10 Space Up");
        Assert.Contains("Jump", Engine.Played);
        Assert.True(Velocity.y > 0);

        // The jump has now run 31 frames, 0.62 s, past the jumpLimitTime of 0.5 s set in Host.
        Host.Command("20 Space Up");
        Assert.Equal(-5, Velocity.y);
        Assert.True(Anim("Ground"));
    }

    [Fact]
    public void HeadTouchingEndsTheJumpAtOnce()
    {
        Host.Command("1 ground+Floor Space Up");
        Host.Command("1 head+Floor Space Up");

        Assert.Equal(-5, Velocity.y);
    }

    [Fact]
    public void SlidesDownTheWallAndKicksOffIt()
    {
        Host.Command("5 side+Wall Right");
        // -1 is Host's kabeSpeed of 1.
        Assert.Equal(-1, Velocity.y);
        Assert.True(Anim("Kabe"));

        Host.Command("1 side+Wall Right Space");
        Assert.Contains("Jump", Engine.Played);
        Assert.True(Velocity.x < 0);
        Assert.True(Velocity.y > 0);
    }

    [Fact]
    public void SpringAddsUpwardSpeedForHalfASecond()
    {
        Host.Command("1 ground+Spring");
        Assert.Contains("Bane", Engine.Played);
        Assert.True(Velocity.y > 0);

        // Half a second is 25 frames: at 24 the fall is still slower than -5, at 27 it is back to
        // -5.
        Host.Command("23");
        Assert.True(Velocity.y > -5);

        Host.Command("3");
        Assert.Equal(-5, Velocity.y);
    }

    [Fact]
    public void SpeedUpAreaAddsSpeedWhileInside()
    {
        Host.Command("10 Right Neko+SpeedUpArea");
        Assert.Equal(5 * 0.7f + 3, Velocity.x, 3);

        // Without the area contact only the dash curve remains, at eleven frames (0.22 s) giving
        // 0.72.
        Host.Command("1 Right");
        Assert.Equal(5 * 0.72f, Velocity.x, 3);
    }
}
