/*
 * Checks that the splash scene waits and fades through its FadingController, then loads the home
 * scene. The first test checks that after 50 frames the splash is still active with the fade
 * object hidden, then waits for the switch. The second test shortens the wait so the scene change
 * is asked for during the opening fade.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

public class SplashTests : SceneTest
{
    [Fact]
    public void SplashWaitsFadesAndLoadsTheHomeScreen()
    {
        FadingController fade = null;
        Engine.RegisterScene("Splash Screen", () =>
        {
            fade = Make("Fade", null, typeof(Image)).AddComponent<FadingController>();
            var splash = Make("Splash").AddComponent<SplashScreenController>();
            splash.fadingController = fade;
        });
        Engine.RegisterScene("Home Screen", () => Make("Home"));
        Engine.Start("Splash Screen");

        Engine.Step(50);
        Assert.Equal("Splash Screen", SceneManager.GetActiveScene().name);
        Assert.False(fade.gameObject.activeSelf);       // faded in, then hidden

        StepUntil(() => SceneManager.GetActiveScene().name == "Home Screen", 120);
        Assert.NotNull(GameObject.Find("Home"));
        Assert.Null(GameObject.Find("Splash"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SceneChangeAskedDuringTheOpeningFadeStillLoads()
    {
        Engine.RegisterScene("Splash Screen", () =>
        {
            var splash = Make("Splash").AddComponent<SplashScreenController>();
            splash.fadingController = Make("Fade", null, typeof(Image)).AddComponent<FadingController>();
            splash.waitTime = 0.05f;                                // fades out while still fading in
        });
        Engine.RegisterScene("Home Screen", () => Make("Home"));
        Engine.Start("Splash Screen");

        // The test passes as long as the home scene becomes active within 120 frames.
        StepUntil(() => SceneManager.GetActiveScene().name == "Home Screen", 120);
    }
}
