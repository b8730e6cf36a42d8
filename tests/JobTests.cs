/*
 * Plays each behaviour of the scripts through the example's Menu and Level 1 scenes. It feeds
 * Program.Step the same lines the console takes, then reads positions, clips, texts and buttons
 * back from the scene. Before every test the constructor resets the static state the scripts
 * share, reloads Level 1 and plays one empty frame, so every script has started. Tests place the
 * player with StandOn or by setting its position, then play frames and compare with numbers
 * derived from the 0.02 s frame: at speed 5 walking moves 0.1 per frame, running 0.2, and turning
 * at 90 moves 1.8 degrees.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts share static state, as they do in the game, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job of shared/JOBS.md, played through the example's scenes with keys and clicks.</summary>
public class JobTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every one; setting
    /// Program.Controller also runs Program's static constructor, which registers the scenes that
    /// Host.Load needs.
    /// </summary>
    public JobTests()
    {
        Global.nbdeath = 0;
        Global.textGameOver = false;
        TrapPlate.trap = false;
        Time.timeScale = 1;
        Host.FrameTime = 0.02f;
        Host.Quit = false;
        Program.Controller = "TestDeplacement";
        Host.Load("Level 1");
        Play("");
    }

    static void Play(params string[] lines) => Array.ForEach(lines, Program.Step);
    /// <summary>
    /// GameObject.Find skips inactive objects, so Find throws for a hidden one while Text returns
    /// null, which is how tests check that GameOver is hidden.
    /// </summary>
    static Transform Find(string name) => GameObject.Find(name).transform;
    static Transform Player => Find("Cyborg");
    static string Clip(string name) => Find(name).GetComponent<Animation>().playing;
    static string Text(string name) => GameObject.Find(name)?.GetComponent<Text>().text;

    static void StandOn(string tile)
    {
        var position = Find(tile).position;
        // A y of 29 puts the controller's bottom at 28, the top of every tile and pad.
        Player.position = new Vector3(position.x, 29, position.z);
    }

    static double Heading(Transform transform)
    {
        var forward = transform.TransformDirection(Vector3.forward);
        // Degrees clockwise from +z seen from above, kept between 0 and 360: facing +x gives 90
        // and facing -z gives 180.
        return (Math.Atan2(forward.x, forward.z) * 180 / Math.PI + 360) % 360;
    }

    [Fact]
    public void MenuStartsLevelOneAndQuits()
    {
        Host.Load("Menu");
        Play("click Start the game");
        Assert.Equal("Level 1", Host.Scene);
        Host.Load("Menu");
        Play("click Quit");
        Assert.True(Host.Quit);
    }

    [Fact]
    public void PlayerWalksRunsTurnsAndJumps()
    {
        // Ten frames of 0.02 s at speed 5 walk from 77 to 78; with LeftShift the same ten frames
        // add 2.
        Play("W x10");
        Assert.Equal(78, Player.position.z, 0.01);
        Assert.Equal("metarig|Walk", Clip("Perso"));
        Play("LeftShift W x10");
        Assert.Equal(80, Player.position.z, 0.01);
        Assert.Equal("metarig|Run", Clip("Perso"));
        // Fifty frames make one second at 90 degrees a second, a quarter turn; the empty frame
        // after it is where the idle clip is checked.
        Play("D x50", "");
        Assert.Equal(90, Heading(Player), 0.01);
        Assert.Equal("metarig|Idle", Clip("Perso"));
        Play("Space x10");
        Assert.True(Player.position.y > 29.5f);
        Play("x50");
        // After 50 more frames the jump has landed back on the floor top, 28, plus half the
        // controller's height.
        Assert.Equal(29, Player.position.y, 0.001);
        Play("LeftShift x100");
        // Beside the lane, with only the Void box far below; after one frame it must have dropped
        // less than 0.1.
        Player.position = new Vector3(5, 20, 77);
        Play("LeftShift");
        Assert.True(Player.position.y > 19.9f);
    }

    [Fact]
    public void ControlsAreMirroredFromInversionTUntilInversionF()
    {
        StandOn("InversionT");
        // The empty frame lets the tile act first; from the tile's centre at z 87, five W frames
        // at 0.1 each move back to 86.5, while from InversionF's centre at 91 they move forward to
        // 91.5.
        Play("", "W x5");
        Assert.Equal(86.5, Player.position.z, 0.01);
        StandOn("InversionF");
        Play("", "W x5");
        Assert.Equal(91.5, Player.position.z, 0.01);
    }

    [Theory]
    [InlineData("Trap", "Trap", "Armature|Pique")]
    [InlineData("Door", "Porte", "Fermeture")]
    [InlineData(null, null, null)]
    public void EachDeathCountsOnceFreezesTheControlsAndSpaceRespawns(string tile, string animated, string clip)
    {
        // With no tile given, the player drops onto the Void box; 40 frames, 0.8 s, are given for
        // the fall and the death.
        if (tile == null) Player.position = new Vector3(5, 2, 77);
        else StandOn(tile);
        Play("x40");
        float z = Player.position.z;
        Play("W x10");
        // Walking freely would gain 1 over these ten frames.
        Assert.True(Player.position.z - z < 0.25f);
        Assert.Null(Clip("Perso"));
        Assert.Equal("Morts : 1", Text("Deaths"));
        Assert.Equal("Game Over", Text("GameOver"));
        if (animated != null) Assert.Equal(clip, Clip(animated));
        var dead = Player;
        // Space, then an empty frame: the player found afterwards is a new object at the start
        // point, GameOver is hidden again and the count stays at 1.
        Play("Space", "");
        Assert.NotSame(dead, Player);
        Assert.Equal(new Vector3(18, 29, 77), Player.position);
        Assert.Null(Text("GameOver"));
        Assert.Equal("Morts : 1", Text("Deaths"));
    }

    [Fact]
    public void FallingPlatformSinksThenACopyStandsAtItsStart()
    {
        var plate = GameObject.Find("PlateDown");
        StandOn("PlateDown");
        Play("x50");
        Assert.True(plate.transform.position.y < 27);
        Play("x600");
        // After 650 frames, 13 s, the original is out of the scene and a new PlateDown stands at
        // the tile's centre, z 96 + 2 / 2.
        Assert.DoesNotContain(plate, Host.Objects);
        Assert.Equal(new Vector3(18, 27.5f, 97), Find("PlateDown").position);
    }

    [Fact]
    public void PadsSendThePlayerToTheirPairs()
    {
        // Each pad is paired with the position named for its partner: T1 with T1bispos, T1bis with
        // T1pos.
        var pads = new[]
        {
            ("T1", Teleporter.T1bispos), ("T1bis", Teleporter.T1pos), ("T2", Teleporter.T2bispos), ("T2bis", Teleporter.T2pos),
            ("T3", Teleporter.T3bispos), ("T3bis", Teleporter.T3pos), ("T4", Teleporter.T4bispos), ("T4bis", Teleporter.T4pos),
            ("T5", Teleporter.T5bispos), ("T5bis", Teleporter.T5pos),
        };
        foreach (var (pad, target) in pads)
        {
            StandOn(pad);
            Play("");
            Assert.Equal(target, Player.position);
        }
    }

    [Fact]
    public void EndShowsVictoryFreezesAndItsButtonsQuitOrTryAgain()
    {
        Global.nbdeath = 2;
        StandOn("End");
        Play("x10");
        // Eleven frames, 0.22 s since load, show as 0s; the deaths come from Global.nbdeath set
        // above.
        Assert.Equal("Victory!\nTime elapsed : 0s\nNumber of death : 2", Text("Victory"));
        Assert.Equal(new[] { "Try Again", "Quit" }, Host.Buttons);
        var position = Player.position;
        Play("W x10");
        Assert.Equal(position, Player.position);
        Play("click Quit");
        Assert.True(Host.Quit);
        // Cleared because the key branch of Step plays no frames while Host.Quit is set; click
        // lines play theirs regardless.
        Host.Quit = false;
        Play("click Try Again", "", "W x10");
        Assert.Equal(0, Global.nbdeath);
        // 77.9 is nine frames of walking at 0.1 from the start point 77, one short of the ten W
        // frames.
        Assert.Equal(77.9, Player.position.z, 0.01);
    }

    [Fact]
    public void CameraStandsAtCibleLooksAtCible2AndHudShowsTimeAndDeaths()
    {
        // Thirty-two frames in all, 0.64 s since load, which the timer shows as 1s; D x10 first
        // turns the player 18 degrees.
        Play("D x10", "W x20", "");
        var camera = Find("Main Camera");
        Assert.Equal(0, (Find("Cible").position - camera.position).Magnitude(), 0.001);
        var to = Find("Cible2").position - camera.position;
        // The camera's forward must match the unit vector from the camera to Cible2.
        Assert.Equal(0, (camera.TransformDirection(Vector3.forward) - to * (float)(1 / to.Magnitude())).Magnitude(), 0.001);
        Assert.Equal("Temps écoulé : 1s", Text("Timer"));
        Assert.Equal("Morts : 0", Text("Deaths"));
        Assert.Null(Text("GameOver"));
    }

    [Fact]
    public void PauseStopsTimeAndEachButtonDoesWhatItSays()
    {
        Play("Escape");
        Assert.Equal(new[] { "Return in game", "Return to the menu", "Quit" }, Host.Buttons);
        var position = Player.position;
        Play("W x10");
        Assert.Equal(position, Player.position);
        Play("click Return in game", "W x10");
        Assert.Equal(position.z + 0.9, Player.position.z, 0.01);
        Play("Escape", "click Quit");
        Assert.True(Host.Quit);
        // Quit is still set from the line above, but click lines run their frame anyway, so this
        // button still loads Menu.
        Play("click Return to the menu");
        Assert.Equal("Menu", Host.Scene);
    }

    [Fact]
    public void LiftSliderAndStepperMove()
    {
        float lift = Find("Lift").position.y, slider = Find("Slider").position.x, stepper = Find("Stepper").position.z;
        // Fifty frames, one second: the lift has risen 1 and the slider has moved 1 along x.
        Play("x50");
        Assert.Equal(lift + 1, Find("Lift").position.y, 0.05);
        Assert.Equal(slider + 1, Find("Slider").position.x, 0.05);
        // At 110 frames, 2.2 s, the stepper sits 1 back along z, the lift at 22.8 and the slider
        // 0.2 short of its start; 50 frames later the stepper is back.
        Play("x60");
        Assert.Equal(stepper - 1, Find("Stepper").position.z, 0.001);
        Assert.Equal(24 - 1.2, Find("Lift").position.y, 0.05);
        Assert.Equal(slider - 0.2, Find("Slider").position.x, 0.05);
        Play("x50");
        Assert.Equal(stepper, Find("Stepper").position.z, 0.001);
    }

    [Fact]
    public void SphereRollsForwardAndReboundsOffTaggedWalls()
    {
        var sphere = Find("Sphere");
        float z = sphere.position.z;
        Play("x10");
        Assert.Equal(z + 1, sphere.position.z, 0.01);
        // At x 80 it overlaps the Rebound2 wall at 80.5 and must then face -x; at x 60, against
        // the Rebound wall at 59.5, it must face +x.
        sphere.position = new Vector3(80, 29, 80);
        Play("x2");
        Assert.InRange(Heading(sphere), 180, 359.01);
        sphere.position = new Vector3(60, 29, 80);
        Play("x2");
        Assert.InRange(Heading(sphere), 0, 179.01);
    }

    [Theory]
    [InlineData("Movetest", false)]
    [InlineData("DeplacementCharacter", true)]
    public void OtherControllersWalkRunTurnAndMaybeJump(string controller, bool jumps)
    {
        // Level1 reads Controller while building, so the scene is loaded again after it changes.
        Program.Controller = controller;
        Host.Load("Level 1");
        Play("D x50");
        Assert.Equal(90, Heading(Player), 0.01);
        // Turning back for 50 frames faces +z again before walking.
        Play("A x50", "W x10");
        Assert.Equal(78, Player.position.z, 0.01);
        Assert.Equal("metarig|Walk", Clip("Perso"));
        Play("LeftShift W x10");
        Assert.True(Player.position.z > 79.9f);
        Assert.Equal("metarig|Run", Clip("Perso"));
        float y = Player.position.y;
        // One frame of Space rises only with DeplacementCharacter; held for ten more frames, it
        // must not climb half a unit.
        Play("W Space");
        Assert.Equal(jumps, Player.position.y > y);
        Play("W Space x10");
        Assert.True(Player.position.y < y + 0.5f);
        // With 0.01 s frames, 20 frames still walk 1 unit, so the motion follows Time.deltaTime.
        Host.FrameTime = 0.01f;
        float z = Player.position.z;
        Play("W x20");
        Assert.Equal(z + 1, Player.position.z, 0.01);
    }

    [Fact]
    public void MovetestSinksAFallingPlatformAndSpringsATrap()
    {
        Program.Controller = "Movetest";
        Host.Load("Level 1");
        StandOn("PlateDown");
        // Five frames are enough for the plate to start sinking; a single frame on Trap then sets
        // the static flag and the trap's clip.
        Play("x5");
        Assert.True(Find("PlateDown").position.y < 27.5f);
        StandOn("Trap");
        Play("");
        Assert.True(TrapPlate.trap);
        Assert.Equal("Armature|Pique", Clip("Trap"));
    }
}

/// <summary>
/// Length of a Vector3, which the stub vector does not offer.
/// </summary>
static class VectorLength
{
    public static double Magnitude(this Vector3 v) => Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
}
