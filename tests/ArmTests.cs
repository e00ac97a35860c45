/*
 * Plays each arm against a single block or bomb. Start resets the static engine and builds only
 * the GameManager and the player, then a test adds its block and drives the scripts with Step and
 * Run. A pressed key lasts one frame, so each press is followed by Run for the time the arm needs.
 * The checks read the arm's number, the manager's counters, the block's parent and the arm's
 * sound, and all tests share one static scene, so parallel runs are turned off.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The four arms in the scene the example builds, played by pressing their keys.</summary>
public class ArmTests
{
    static GameManager Manager => GameObject.Find("GameManager").GetComponent<GameManager>();

    /// <summary>
    /// Any name other than the first three falls to Arm4.
    /// </summary>
    static int Number(string arm) => arm switch
    {
        "Arm" => GameObject.Find(arm).GetComponent<Arm>().GetNumber(),
        "Arm2" => GameObject.Find(arm).GetComponent<Arm2>().GetNumber2(),
        "Arm3" => GameObject.Find(arm).GetComponent<Arm3>().GetNumber3(),
        _ => GameObject.Find(arm).GetComponent<Arm4>().GetNumber4(),
    };

    static void Start()
    {
        // Without Reset, objects, pending destroys and contacts from the last test would stay in
        // the static scene.
        Engine.Reset();
        Scene.GameManager();
        Scene.Player();
    }

    /// <summary>
    /// Keys l, j, i and k drive the right, left, up and down arms. Arm4 grabs a block tagged "3",
    /// not the scene's Bomb, and each arm's number must equal the tag read as a number.
    /// </summary>
    [Theory]
    [InlineData("Arm", "l", "7", 3f, 0.2f)]
    [InlineData("Arm2", "j", "12", -3f, 0.2f)]
    [InlineData("Arm3", "i", "25", 0.2f, 3f)]
    [InlineData("Arm4", "k", "3", -0.2f, -3f)]
    public void EachArmGrabsTheBlockInItsPathOnItsKey(string name, string key, string tag, float x, float y)
    {
        Start();
        GameObject block = Scene.Block(tag, x, y);
        // Lets Start run, so the rest pose is read after setup and before the press.
        Engine.Step();
        Transform arm = GameObject.Find(name).transform;
        Vector3 restPosition = arm.localPosition, restScale = arm.localScale;

        Input.Press(key);
        // After 18 frames the arm holds the block as its child. Both counters are 1: one from 0
        // for the bomb, one for the grab.
        Engine.Run(0.3f);
        Assert.Equal(int.Parse(tag), Number(name));
        Assert.Equal(1, Manager.bombCount);
        Assert.Equal(1, Manager.score1);
        Assert.Same(arm, block.transform.parent);
        Assert.Equal("get", arm.GetComponent<AudioSource>().clip.name);
        Assert.True(block != null);

        // By 0.8 s the block is destroyed and the arm's Vector3 pose matches its rest pose
        // exactly.
        Engine.Run(0.5f);
        Assert.True(block == null);
        Assert.Equal(restPosition, arm.localPosition);
        Assert.Equal(restScale, arm.localScale);
    }

    [Fact]
    public void HoldingAimKeepsTheArmAtRest()
    {
        Start();
        Scene.Block("7", 3, 0.2f);
        // With Aim held at 1, the arm keeps its rest width of 0.3 and scores nothing.
        Input.SetAxis("Aim", 1);
        Input.Press("l");
        Engine.Run(1);
        Assert.Equal(0.3f, GameObject.Find("Arm").transform.localScale.x);
        Assert.Equal(0, Manager.score1);
    }

    [Fact]
    public void ABlockTouchedWithinTheCooldownIsNotScoredButOneAfterIs()
    {
        Start();
        Scene.Block("7", 3, 0.2f);
        Input.Press("l");
        // Timeline: first grab at 0 s, second block and press at 0.6 s, which scores nothing by
        // 1.2 s. The third press at 2.0 s grabs "9" by 2.3 s.
        Engine.Run(0.6f);
        GameObject second = Scene.Block("9", 3, 0.2f);

        Input.Press("l");
        Engine.Run(0.6f);
        Assert.True(second != null);
        Assert.Equal(7, Number("Arm"));
        Assert.Equal(1, Manager.score1);

        Engine.Run(0.8f);
        Input.Press("l");
        Engine.Run(0.3f);
        Assert.Equal(9, Number("Arm"));
        Assert.Equal(2, Manager.score1);
    }

    [Fact]
    public void AnArmThatReachesABombExplodes()
    {
        Start();
        GameObject bomb = Scene.Block("Bomb", -0.2f, -3);
        Input.Press("k");
        Engine.Run(0.3f);
        // Starts from 0, so touching the bomb leaves -1. The bomb and Arm4 are both destroyed, and
        // the Explosion copy is gone again by 0.7 s.
        Assert.Equal(-1, Manager.bombCount);
        Assert.True(bomb == null);
        Assert.True(GameObject.Find("Arm4") == null);
        Assert.True(GameObject.Find("Explosion(Clone)") != null);

        Engine.Run(0.4f);
        Assert.True(GameObject.Find("Explosion(Clone)") == null);
    }
}
