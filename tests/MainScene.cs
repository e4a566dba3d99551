using UnityEngine;
using Xunit;

// The engine is one per process, as in Unity: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as a player does, from the title's Start button to the first frame of "main".
public abstract class MainScene
{
    /// <summary>
    /// xUnit builds one instance per test, so each test loads both scenes afresh; the frame after
    /// the click runs main's Start methods.
    /// </summary>
    protected MainScene()
    {
        Host.Start();
        Host.Command("click Start");
        Host.Command("1");
    }

    protected static Vector2 Velocity => GameObject.Find("Neko").GetComponent<Rigidbody2D>().velocity;

    protected static bool Anim(string name) => GameObject.Find("Neko").GetComponent<Animator>().GetBool(name);
}
