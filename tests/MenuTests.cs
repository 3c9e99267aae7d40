/*
 * Checks the splash and the menu through typed commands: the title breaking, saved gems and music,
 * starting a run, choosing and unlocking characters, credits and exit. The assembly attribute runs
 * the tests one at a time, since all of them drive the one static Game and Engine.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The splash and the menu
public class MenuTests
{
    [Fact]
    public void SplashBreaksTheTitleThenLoadsTheGame()
    {
        Game.Start();
        // At 2.5 s the title has broken but scene 0 is still loaded; 3 s more reaches scene 1.
        Game.Do("wait 2.5");
        var title = GameObject.Find("Title");
        Assert.False(title.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(0, title.transform.childCount);
        Assert.Equal(0, Engine.scene);
        Game.Do("wait 3");
        Assert.Equal(1, Engine.scene);
    }

    [Fact]
    public void MenuShowsSavedGemsPlaysMusicAndThePlayerWaits()
    {
        var player = Play.Menu(gems: 7);
        Game.Do("wait 2");
        Assert.Equal("x7", Play.Text("Total Gems"));
        Assert.True(Camera.main.GetComponents<AudioSource>()[2].isPlaying);
        // The player stays at his start while the menu is up.
        Assert.Equal(new Vector3(0, 0.9f, 0), player.transform.position);
    }

    [Fact]
    public void TappingPlayStartsTheRunAndBreaksPlay()
    {
        var player = Play.Menu();
        var play = GameObject.Find("PLAY");
        Game.Do("tap PLAY");
        Game.Do("wait 1");
        Assert.True(Camera.main.GetComponent<camScript>().enabled);
        Assert.True(Camera.main.GetComponent<touchControls>().enabled);
        Assert.True(Play.Active("Score"));
        Assert.False(play.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(0, play.transform.childCount);
        Assert.Equal("Walking", GameObject.Find("Runner").GetComponent<Animator>().state);
        Assert.True(player.transform.position.z > 1);
    }

    [Fact]
    public void ALockedCharacterCannotPlayAndSpaceStartsWithoutBreakingPlay()
    {
        var player = Play.Menu();
        // P changes character to the Robot, who is locked, so PLAY only shows the message and the
        // player waits.
        Game.Do("key P");
        Game.Do("tap PLAY");
        Assert.Equal("Select unlocked character to play", Play.Text("Message Text"));
        Assert.False(player.canMove);
        Game.Do("click OK");
        Assert.False(Play.Active("Message"));
        // Two more presses wrap from the Ninja back to the Runner, who can start with Space.
        Game.Do("key P");
        Game.Do("key P");
        Game.Do("key Space");
        Assert.True(player.canMove);
        Assert.True(GameObject.Find("PLAY").GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void ChangingCharacterShowsTheLockAndWrapsToTheFirst()
    {
        Play.Menu();
        Game.Do("key P");
        Assert.True(Play.Active("Robot"));
        Assert.False(Play.Active("Runner"));
        Assert.True(Play.Active("Lock") && Play.Active("Unlock"));
        Assert.Equal("30", GameObject.Find("Cost").GetComponent<TextMesh>().text);
        // Tapping the player changes character the same way P does.
        Game.Do("tap Player");
        Assert.True(Play.Active("Ninja"));
        Game.Do("tap Player");
        Assert.True(Play.Active("Runner"));
        Assert.False(Play.Active("Lock") || Play.Active("Unlock"));
    }

    [Fact]
    public void UnlockPaysFromSavedGemsOnlyWhenThereAreEnough()
    {
        Play.Menu(gems: 40);
        Game.Do("key P");
        Game.Do("click Unlock");
        Assert.Equal(10, PlayerPrefs.GetInt("GEMCOUNT"));
        Assert.False(Play.Active("Lock"));
        // The Ninja's 60 is more than the 10 left, so the message shows and nothing is paid.
        Game.Do("key P");
        Game.Do("click Unlock");
        Assert.Equal("Not Enough Gems", Play.Text("Message Text"));
        Assert.Equal(10, PlayerPrefs.GetInt("GEMCOUNT"));
        Assert.True(Play.Active("Lock"));

        // Reloading the level keeps the Robot unlocked, so the unlock was saved.
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
        Game.Do("wait 0.1");
        Game.Do("key P");
        Assert.True(Play.Active("Robot"));
        Assert.False(Play.Active("Lock"));
    }

    [Fact]
    public void CreditsBlockMenuTapsUntilClosedAndOpenTheirLink()
    {
        var player = Play.Menu();
        Game.Do("tap ABOUT");
        Assert.True(Play.Active("Credits"));
        // While the credits are open, tapping PLAY does not start a run.
        Game.Do("tap PLAY");
        Assert.False(player.canMove);
        Assert.Contains("open https://", Play.Output("click Link"));
        Game.Do("click Close");
        Assert.False(Play.Active("Credits"));
        Game.Do("tap PLAY");
        Assert.True(player.canMove);
    }

    [Fact]
    public void ExitQuits()
    {
        Play.Menu();
        // EXIT prints its line within a second and sets Engine.quit, which ends Main's loop.
        Assert.Equal("quitting Game...\n", Play.Output("tap EXIT", "wait 1"));
        Assert.True(Engine.quit);
    }
}
