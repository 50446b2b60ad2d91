/*
 * Checks that the splash bar and percent show about 20 after one second, and that scene 1 loads at
 * three seconds, not 2.95.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SplashTests
{
    [Fact]
    public void BarClimbsAboutTwentyASecondThenTheMenuLoadsAtThreeSeconds()
    {
        Play.Start("0");
        Play.Do("wait 1");
        Assert.InRange(Play.Get<Slider>("LoadingBar").value, 19, 20);
        Assert.Matches("^(19|20)%$", Play.Get<Text>("Percent").text);
        Play.Do("wait 1.95");
        Assert.Equal(0, Engine.scene);
        Assert.Contains("scene 1", Play.Do("wait 0.05"));
    }
}
