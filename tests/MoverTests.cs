/*
 * Checks that the Lift and the Elevator each move along one axis only: over 700 frames their
 * offset on the other axis stays exactly 0, and their travel reaches 3 to 3.05 each way from the
 * start.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MoverTests
{
    public MoverTests()
    {
        Host.Start();
        Host.Command("click Start");
    }

    [Theory]
    [InlineData("Lift", 1, 0)]
    [InlineData("Elevator", 0, 1)]
    public void GoesBackAndForthWithinThreeOfItsStart(string name, float alongX, float alongY)
    {
        var platform = GameObject.Find(name).transform;
        var start = platform.position;
        var along = new List<float>();
        for (int frame = 0; frame < 700; frame++)
        {
            Host.Command("1");
            float x = platform.position.x - start.x, y = platform.position.y - start.y;
            along.Add(x * alongX + y * alongY);
            // The two weights are swapped here to read the other axis.
            Assert.Equal(0, x * alongY + y * alongX);
        }

        Assert.InRange(along.Max(), 3f, 3.05f);
        Assert.InRange(along.Min(), -3.05f, -3f);
    }
}
