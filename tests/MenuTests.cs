using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    [Fact]
    public void SplashBreaksTheTitleAndLoadsTheGame()
    {
        PlayerPrefs.DeleteAll();
        Game.Start();
        Game.Do("wait 2.5");
        Assert.False(GameObject.Find("Title").GetComponent<Rigidbody>().isKinematic);
        Game.Do("wait 3");
        Assert.Equal(1, Engine.scene);
    }
}
