/*
 * Plays runs on fixed seeds and checks the path and its turns, obstacles and swipes, speed tiers,
 * gems and the first-run stop, mostly by waiting and sampling positions and the spawner's state.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Playing a run
public class RunTests
{
    static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    [Fact]
    public void ThePathGoesOnTurningWithObstaclesAndEverythingFollows()
    {
        var player = Play.Menu(3, tutorialDone: true);
        // With canDie off a minute's run goes on; each second checks for a path cube under the
        // player, the spawner at least 9 away, and camera and target close by.
        player.canDie = false;
        Game.Do("key Space");
        var spawner = GameObject.Find("Path Spawner").GetComponent<PathCubesSpawner>();
        var theme = spawner.GetComponent<ColorTheme>();
        var seen = new HashSet<string>();
        for (int second = 0; second < 60; second++)
        {
            Game.Do("wait 1");
            var p = player.transform.position;
            seen.UnionWith(new[] { spawner.state, "heading " + player.transform.eulerAngles.y, theme.selectedTheme });
            Assert.Contains(Tagged("ColorCubes"), c => System.Math.Abs(c.transform.position.x - p.x) < 1.1f && System.Math.Abs(c.transform.position.z - p.z) < 1.1f);
            Assert.True(Vector3.Distance(spawner.transform.position, p) >= 9);
            Assert.True(Vector3.Distance(Camera.main.transform.position, p) < 20);
            Assert.True(Vector3.Distance(GameObject.Find("Camera Target").transform.position, p) < 10);
        }
        // The run must have turned both ways and headed to both sides.
        Assert.Superset(new HashSet<string> { "Left", "Right", "heading 90", "heading 270" }, seen);
        Assert.True(seen.Count(s => s.StartsWith("Theme")) > 2);
        Assert.NotNull(Tagged("Obstacle")[0].GetComponent<obstacleScript>().killSwitch);
        Assert.True(player.currency > 0);
        Assert.NotEmpty(Tagged("ColorMounts"));
        Assert.True(GameObject.Find("Fog").transform.position.z > -20);
        // By the end no path cube is left below z 8, the starting stretch.
        Assert.DoesNotContain(Tagged("ColorCubes"), c => c.transform.position.z < 8);
        var before = theme.selectedTheme;
        Game.Do("key Tab");
        Assert.NotEqual(before, theme.selectedTheme);
    }

    [Fact]
    public void ASwipeBringsTheObstacleIntoLineAndScores()
    {
        var player = Play.Menu(3, tutorialDone: true);
        Game.Do("key Space");
        Game.Do("wait 1");
        // One second in, seed 3's first obstacle exists; lining it up removes its kill switch,
        // scores 1 and lifts the speed to 7, the tier for a score of 1.
        var obstacle = Tagged("Obstacle")[0];
        var killSwitch = obstacle.GetComponent<obstacleScript>().killSwitch;
        Game.Do("swipe left");
        Assert.Equal(0, obstacle.transform.position.x, 3);
        Assert.Equal("ColorCubes", obstacle.tag);
        Assert.False(killSwitch);
        Assert.Equal(1, player.score);
        Assert.True(Camera.main.GetComponents<AudioSource>()[0].isPlaying);
        Assert.Equal(7, player.runningSpeed);
    }

    [Fact]
    public void SpeedRisesWithTheScoreInTiers()
    {
        var player = Play.Menu(tutorialDone: true);
        // Pairs of score and expected speed; one 0.03 s wait is one frame for the speed to follow
        // the score.
        foreach (var (score, speed) in new[] { (0, 2f), (1, 7f), (3, 8f), (5, 9f), (9, 10f), (20, 11f) })
        {
            player.score = score;
            Game.Do("wait 0.03");
            Assert.Equal(speed, player.runningSpeed);
        }
    }

    [Fact]
    public void ThePathTurnsBackTowardTheMiddle()
    {
        var player = Play.Menu(5, tutorialDone: true);
        player.canDie = false;
        Game.Do("key Space");
        // At speed 11, 3000 frames of 1/30 s are 100 s of play; each change of the spawner's state
        // is logged with its x from just before the change.
        player.runningSpeed = 11;
        var spawner = GameObject.Find("Path Spawner").GetComponent<PathCubesSpawner>();
        var turns = new List<(string, float)>();
        for (int frame = 0; frame < 3000; frame++)
        {
            var (state, x) = (spawner.state, spawner.transform.position.x);
            Game.Do("wait 0.03");
            if (spawner.state != state)
                turns.Add((spawner.state, x));
        }
        Assert.Contains(turns, t => t.Item1 != "Straight" && System.Math.Abs(t.Item2) > 8);
        // Some turn starts more than 8 from the middle, but none turns further out: no Left beyond
        // x 8 and no Right below x −8.
        Assert.DoesNotContain(turns, t => t.Item1 == "Left" && t.Item2 > 8 || t.Item1 == "Right" && t.Item2 < -8);
    }

    // the obstacle's delta is its offset from the line along x (heading 0) or z (headings 90 and 270)
    [Fact]
    public void AnObstaclesDeltaFollowsTheSwipeForEachHeading()
    {
        var player = Play.Menu(3, tutorialDone: true);
        Game.Do("key Space");
        Game.Do("wait 1");
        // The player is stopped so only the swipes move the obstacle; each swipe must move it one
        // unit and change delta by that move.
        player.canMove = false;
        var obstacle = Tagged("Obstacle")[0].transform;
        var script = obstacle.GetComponent<obstacleScript>();
        script.delta = 5;
        foreach (var heading in new[] { 0f, 90f, 270f })
            foreach (var swipe in new[] { "left", "right" })
            {
                player.transform.eulerAngles = obstacle.eulerAngles = new Vector3(0, heading, 0);
                var (before, delta) = (obstacle.position, script.delta);
                Game.Do("swipe " + swipe);
                var moved = obstacle.position - before;
                Assert.Equal(1, moved.magnitude, 3);
                Assert.Equal(delta + (heading == 0 ? moved.x : moved.z), script.delta, 3);
            }
    }

    [Fact]
    public void RunningIntoAGemCountsItWithItsSound()
    {
        var player = Play.Menu(4);
        Game.Do("tap PLAY");
        Game.Do("wait 4");
        // Seed 4's first gem lies just past the swipe at 4 s; within a second it counts and source
        // 1, the gem sound, plays.
        Game.Do("swipe right");
        Assert.Equal(0, player.currency);
        Assert.False(Camera.main.GetComponents<AudioSource>()[1].isPlaying);
        Game.Do("wait 1");
        Assert.Equal(1, player.currency);
        Assert.True(Camera.main.GetComponents<AudioSource>()[1].isPlaying);
    }

    [Fact]
    public void TheFirstRunStopsAtTheFirstObstacleUntilTheSwipeThatFixesIt()
    {
        var player = Play.Menu(3);
        Game.Do("tap PLAY");
        // A first run halts between z 7 and 8, with the arrow shown, until the right swipe.
        Game.Do("wait 5");
        Assert.False(player.canMove);
        Assert.True(Play.Active("Arrow"));
        Assert.InRange(player.transform.position.z, 7, 8);
        Game.Do("swipe right");
        Assert.True(player.canMove);
        Assert.False(Play.Active("Arrow"));
        Assert.Equal(1, player.score);

        // After the reload the stop is not repeated: Space starts a run that passes z 8.
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
        Game.Do("key Space");
        Game.Do("wait 5");
        Assert.True(Play.Player.canMove);
        Assert.True(Play.Player.transform.position.z > 8);
    }
}
