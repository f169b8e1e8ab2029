using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in and the scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test drives the scripts as the example host does: its scenes and its typed frames.
public class JobTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts from a fresh menu.
    /// </summary>
    public JobTests()
    {
        Host.Start();
    }

    static List<string> Play(params string[] lines)
    {
        return lines.SelectMany(Host.Step).ToList();
    }

    /// <summary>
    /// Looked up on every use, because a scene load makes a new Player object.
    /// </summary>
    static GameObject Player => GameObject.Find("Player");

    [Fact]
    public void PlayerRunsJumpsOnceAndLandsAgain()
    {
        Play("click LoadLevel Level1", "right", "right", "left");
        Assert.Equal(0.5f, Player.transform.position.x, 3);

        // Before any ground contact, space gives no jump sound.
        Assert.DoesNotContain("play jump at (0, 0, -10)", Play("space", ""));
        Play("touch Ground", "space");
        Assert.Equal(new Vector2(0, 10), Player.GetComponent<Rigidbody2D>().velocity);
        Assert.True(Player.GetComponent<Animator>().GetBool("Jump"));
        // The empty frame releases space, so the next space is a fresh press for GetKeyDown, which
        // compares this frame with the last.
        Assert.DoesNotContain("play jump at (0, 0, -10)", Play("", "space"));

        // Still touching the ground, a jump is allowed again 3 s later.
        Play(Enumerable.Repeat("", 27).ToArray());
        // As above, "space" then "" then "space" makes a fresh press each time.
        Assert.DoesNotContain("play jump at (0, 0, -10)", Play("space", ""));
        Assert.Contains("play jump at (0, 0, -10)", Play("space"));

        // Leaving and touching the ground again clears Jump and allows a jump at once.
        Play("leave Ground", "touch Ground");
        Assert.False(Player.GetComponent<Animator>().GetBool("Jump"));
        Assert.Contains("play jump at (0, 0, -10)", Play("space"));
    }

    [Fact]
    public void PlayerRidesThePlatformUntilLeavingIt()
    {
        // The load happens at the end of the click's frame, so the contact is sent to the new
        // level's objects.
        Assert.Contains("play land at (0, 0, -10)", Play("click LoadLevel Level1", "touch Platform"));
        var platform = GameObject.Find("Platform").transform;
        Assert.Same(platform, Player.transform.parent);
        // Transform keeps the child's offset from its parent, so the Player should follow the
        // platform by that offset.
        var offset = Player.transform.position.x - platform.position.x;
        Play("");
        Assert.Equal(platform.position.x + offset, Player.transform.position.x, 3);
        Play("leave Platform");
        Assert.Null(Player.transform.parent);
    }

    [Fact]
    public void PlatformSweepsFromPos1ToPos2AndBack()
    {
        Play("click LoadLevel Level1", "", "", "", "");
        var platform = GameObject.Find("Platform").transform;
        // After four frames the platform is halfway from pos1 (5) to pos2 (9), after five more it
        // is at pos2, and after ten more it is back at pos1.
        Assert.Equal(7f, platform.position.x, 3);
        Play("", "", "", "", "");
        Assert.Equal(9f, platform.position.x, 3);
        Play("", "", "", "", "", "", "", "", "", "");
        Assert.Equal(5f, platform.position.x, 3);
    }

    [Fact]
    public void HazardRestartsTheLevel()
    {
        Play("click LoadLevel Level1");
        Assert.Contains("load scene Level1 (1)", Play("enter Hazard"));
    }

    [Fact]
    public void PatrolRestartsTheLevelUnlessAnObstacleBlocksItsView()
    {
        Play("click LoadLevel Level1");
        // "enter Patrol Crate" has the Crate enter Patrol's trigger, and while it is there the
        // Player's own entry causes no restart.
        Assert.DoesNotContain("load scene Level1 (1)", Play("enter Patrol Crate", "enter Patrol", ""));
        Assert.False(GameObject.Find("Patrol").GetComponent<Animator>().GetBool("Active"));
        // Once the Crate exits, the Patrol becomes active and the level reloads with the same
        // build index.
        var seen = Play("exit Patrol Crate", "");
        Assert.Contains("Patrol Active = true", seen);
        Assert.Contains("load scene Level1 (1)", seen);
    }

    [Theory]
    [InlineData("Terminal", "spawn Door(Clone) at (22.5, 1, 0) rotation (0, 0, 90)")]
    [InlineData("AdjustedTerminal", "spawn Door(Clone) at (30, 1, 0) rotation (0, 0, 0)")]
    [InlineData("USB", "spawn Door(Clone) at (40, 1, 0) rotation (0, 0, 0)")]
    public void TerminalSpawnsItsDoorThenRemovesIt(string terminal, string spawn)
    {
        Play("click LoadLevel Level1");
        // Pressing e away from any terminal spawns nothing.
        Assert.DoesNotContain(Play("e", ""), l => l.Contains("Door"));
        Assert.Contains(spawn, Play("enter " + terminal, "e", ""));
        Assert.NotNull(GameObject.Find("Door(Clone)"));
        // A second e removes the clone.
        Assert.Contains("destroy Door(Clone)", Play("e", ""));
        Assert.Null(GameObject.Find("Door(Clone)"));
        // After leaving the terminal, e does nothing.
        Assert.DoesNotContain(Play("exit " + terminal, "e", ""), l => l.Contains("Door"));
    }

    [Fact]
    public void ExitsLoadTheNextLevelAndTheFirstScene()
    {
        Play("click LoadLevel Level1");
        Assert.Contains("load scene Level2 (2)", Play("enter Exit", "e", ""));
        Assert.Contains("load scene MainMenu (0)", Play("enter FinalExit", "e", ""));
    }

    [Fact]
    public void GameControllerRestartsOnRAndQuitsOnEscape()
    {
        Play("click LoadLevel Level2");
        Assert.Contains("load scene Level2 (2)", Play("r"));
        // The empty frame releases r, so "r escape" is a fresh press of both keys, and quitting
        // wins over the restart.
        var both = Play("", "r escape");
        Assert.Contains("quit", both);
        Assert.DoesNotContain("load scene Level2 (2)", both);
    }

    [Fact]
    public void MainMenuLoadsALevelAndQuits()
    {
        Assert.Contains("load scene Level2 (2)", Play("click LoadLevel Level2"));
        // Rebuilds the menu, since the level load removed the Menu object.
        Host.Start();
        Assert.Contains("quit", Play("click QuitGame"));
    }

    [Fact]
    public void MusicOfTheFirstSceneLastsAcrossLoads()
    {
        // The Music made by the menu scene before any level is loaded.
        var music = MusicController.Instance;
        Assert.NotNull(music);
        // Each later scene's own Music object is destroyed, while the first one stays the
        // instance.
        Assert.Contains("destroy Music", Play("click LoadLevel Level1"));
        Assert.Contains("destroy Music", Play("enter Exit", "e", ""));
        Assert.Same(music, MusicController.Instance);
        Assert.NotNull(MusicController.Instance);
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
    }
}
