/*
 * Plays runs to their end and checks what follows: the continue offer and its doubling price, the
 * fall when there is none, the saved score and gems, replay, pause and the menu's rewarded ad.
 * Most tests use seed 3 with the tutorial marked done, so the run stops at the first kill switch.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Continue, death, replay, pause and earned gems
public class EndTests
{
    // seed 3: the first obstacle is one step off, with its kill switch at z 13
    static playerMove RunIntoTheKillSwitch(int gems = 0)
    {
        // With the tutorial done there is no stop at the obstacle, so Space starts the run and
        // seven seconds are enough to reach the kill switch.
        var player = Play.Menu(3, gems, tutorialDone: true);
        Game.Do("key Space");
        Game.Do("wait 7");
        return player;
    }

    /// <summary>
    /// Works only while the continue is offered, since GameObject.Find skips inactive objects.
    /// </summary>
    static TextMesh ContinueCost => GameObject.Find("Continue Cost").GetComponent<TextMesh>();

    [Fact]
    public void AKillSwitchOffersAContinueThatPaysClearsAndDoublesItsCost()
    {
        var player = RunIntoTheKillSwitch(gems: 25);
        Assert.False(player.canMove);
        Assert.False(Play.Active("Pause"));
        Assert.Equal("Menu Button", GameObject.Find("CONTINUE").tag);
        // 25 saved gems cover the cost of 10, so CONTINUE is tappable and paying for it leaves 15.
        Assert.Equal("10", ContinueCost.text);
        Assert.InRange(GameObject.Find("TIMELINE").transform.localScale.x, 0.01f, 0.99f);
        var obstacle = GameObject.FindGameObjectWithTag("Obstacle");
        Game.Do("tap CONTINUE");
        Assert.Equal(15, PlayerPrefs.GetInt("GEMCOUNT"));
        Assert.True(player.canMove);
        Assert.Equal("ColorCubes", obstacle.tag);
        Game.Do("wait 4");
        Assert.True(player.transform.position.y > 0);
        // Waits up to 30 s, in half-second steps, for the next stop, whose continue costs twice as
        // much.
        for (int i = 0; i < 60 && player.canMove; i++)
            Game.Do("wait 0.5");
        Assert.Equal("20", ContinueCost.text);
    }

    [Fact]
    public void AContinueCannotBeTappedWithTooFewGems()
    {
        var player = RunIntoTheKillSwitch(gems: 9);
        // 9 gems are one short of 10, so CONTINUE is left untagged and a tap on it changes
        // nothing.
        Assert.Equal("Untagged", GameObject.Find("CONTINUE").tag);
        Game.Do("tap CONTINUE");
        Assert.Equal(9, PlayerPrefs.GetInt("GEMCOUNT"));
        Assert.False(player.canMove);
    }

    [Fact]
    public void WithoutAContinueThePlayerFallsAndTheRunIsSaved()
    {
        // Seed 4 on a first run: the player falls after the swipe at 4 s, and the one gem picked
        // up makes 5 + 1 = 6 saved.
        var player = Play.Menu(4, gems: 5);
        Game.Do("tap PLAY");
        Game.Do("wait 4");
        Game.Do("swipe right");
        Game.Do("wait 6");
        Assert.True(player.transform.position.y < -3);
        Assert.Equal((1, 6), (PlayerPrefs.GetInt("HIGHSCORE"), PlayerPrefs.GetInt("GEMCOUNT")));
        Assert.Equal(("Score:1", "Highest:1", "x1"), (Play.Text("End Score"), Play.Text("Highest"), Play.Text("Run Gems")));
        Assert.True(Play.Active("Replay"));
    }

    [Fact]
    public void ALowerScoreLeavesTheHighScore()
    {
        var player = RunIntoTheKillSwitch();
        // Set while the continue is still on offer; the run of 0 then ends four seconds later
        // without one.
        PlayerPrefs.SetInt("HIGHSCORE", 5);
        Game.Do("wait 4");
        Assert.Equal(("Score:0", "Highest:5"), (Play.Text("End Score"), Play.Text("Highest")));
        Assert.Equal(5, PlayerPrefs.GetInt("HIGHSCORE"));
    }

    [Fact]
    public void ReplayMayShowAnAdThenReloadsWithTheSavedGems()
    {
        RunIntoTheKillSwitch(gems: 7);
        Game.Do("wait 4");
        Assert.Contains("ad shown", Play.Output("click Replay"));
        Game.Do("wait 0.1");
        Assert.Equal("x7", Play.Text("Total Gems"));
        // Play.Player looks the player up again, since the reload built a new one; one AdManager
        // is left after it.
        Assert.Equal(0, Play.Player.transform.position.z);
        Assert.Single(Object.FindObjectsOfType<AdManager>());
    }

    [Fact]
    public void PauseStopsAndResumesTheGameAndTheMusic()
    {
        var player = Play.Menu(3, tutorialDone: true);
        Game.Do("key Space");
        // Index 2 is the music source.
        var music = Camera.main.GetComponents<AudioSource>()[2];
        var pause = GameObject.Find("Pause").GetComponent<Image>();
        Game.Do("click Pause");
        var z = player.transform.position.z;
        Game.Do("wait 1");
        Assert.Equal((0f, "play", false, z), (Time.timeScale, pause.sprite.name, music.isPlaying, player.transform.position.z));
        // Escape resumes the game just as the button does.
        Game.Do("key Escape");
        Game.Do("wait 1");
        Assert.Equal((1f, "pause", true), (Time.timeScale, pause.sprite.name, music.isPlaying));
        Assert.True(player.transform.position.z > z);
    }

    [Fact]
    public void AfterAMinuteOnTheMenuARewardedAdEarnsTwentyGems()
    {
        Play.Menu(gems: 3);
        // At 59 s the Earn button is still hidden; after 60.1 s the minute has passed, and the
        // stub ad always finishes, paying 20 onto the 3 saved.
        Game.Do("wait 59");
        Assert.False(Play.Active("Earn"));
        Game.Do("wait 1.1");
        Assert.Contains("ad shown: rewardedVideo", Play.Output("click Earn"));
        Assert.Equal(23, PlayerPrefs.GetInt("GEMCOUNT"));
        Assert.Equal("Success!", Play.Text("Message Text"));
        Assert.False(Play.Active("Earn"));
        Assert.True(AdManager.instance.tempTimer > 59);
    }
}
