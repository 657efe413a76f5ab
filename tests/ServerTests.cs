/*
 * Runs play against a local HTTP server started for each test on a port found free at
 * construction, and checks what reaches the scene. The constructor starts the server and builds
 * the action prefix from its port. Each test registers scene builders with the engine, starts a
 * scene and steps frames until a condition holds. It then asserts the results and that
 * Engine.Errors stayed empty. Disposal closes the server before the base cleanup resets the engine
 * and removes the data folder.
 */
using System;
using System.Net;
using System.Threading;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Play that talks to the game's server stand-in, started on a free loopback port.</summary>
public class ServerTests : SceneTest, IDisposable
{
    const string FirstChallenge = "The loser must sing a song chosen by the winner.";
    /// <summary>
    /// Field initializers run before the constructor body, so the port is chosen before the server
    /// is started on it.
    /// </summary>
    readonly int port = Scenes.FreePort();
    readonly HttpListener server;
    readonly string url;

    public ServerTests()
    {
        server = GameServer.Start(port);
        url = "http://127.0.0.1:" + port + "/get.php?action=";
    }

    /// <summary>
    /// Re-implements IDisposable explicitly, so disposal through the interface closes the listener
    /// first and then calls the public base Dispose.
    /// </summary>
    void IDisposable.Dispose()
    {
        server.Close();
        Dispose();
    }

    /// <summary>
    /// The play button starts non-interactive so tests can wait for the controller to enable it.
    /// live is assigned inside the builder, so the returned value is set only if Engine.Start runs
    /// that builder before returning.
    /// </summary>
    LiveChallengeController StartLive()
    {
        LiveChallengeController live = null;
        Engine.RegisterScene("Home Screen", () =>
        {
            Scenes.Home(url);
            live = Make("Live Challenge").AddComponent<LiveChallengeController>();
            live.challengesUrl = url + "getChallenges";
            live.challengeText = Make("Challenge Text", null, typeof(Text)).GetComponent<Text>();
            live.challengeImage = Make("Challenge Image", null, typeof(Image)).GetComponent<Image>();
            live.playButton = Make("Play", null, typeof(Button)).GetComponent<Button>();
            live.playButton.interactable = false;
        });
        Engine.Start("Home Screen");
        return live;
    }

    [Fact]
    public void LiveChallengeShowsTextAndImageAndUnlocksPlay()
    {
        var live = StartLive();
        StepUntil(() => live.playButton.interactable);
        Assert.Equal(FirstChallenge, live.challengeText.text);
        // A texture width of 64 shows that an image from the server became the sprite.
        Assert.Equal(64, live.challengeImage.overrideSprite.texture.width);
        // The first challenge's image ends up stored on the kept challenge data as a full URL on
        // this test's port.
        Assert.Equal("http://127.0.0.1:" + port + "/images/1.png", ChallengeDataController.challengeDataController.challengeImageUrl);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PlayUnlocksWhenTheImageFails()
    {
        var live = StartLive();
        Thread.Sleep(1000);                                 // the list arrives between frames,
        server.Stop();                                      // then the server goes away
        // Play must still unlock after the server has stopped, with the text shown and the sprite
        // left null.
        StepUntil(() => live.playButton.interactable);
        Assert.Equal(FirstChallenge, live.challengeText.text);
        Assert.Null(live.challengeImage.overrideSprite);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ChallengeLevelShowsTheChallengesTextAndImage()
    {
        LevelScene l = null;
        Engine.RegisterScene("Challenge Level 1", () =>
        {
            l = Scenes.Level(1, challenge: true, server: url);
            l.challenge.SetChallengeText(FirstChallenge);   // as the home screen's live challenge left them
            l.challenge.SetChallengeImage("http://127.0.0.1:" + port + "/images/2.png");
        });
        Engine.Start("Challenge Level 1");
        // Waits for the image from the given URL instead of for a fixed number of frames.
        StepUntil(() => l.challengeImage.overrideSprite != null);
        Assert.Equal(64, l.challengeImage.overrideSprite.texture.width);
        Assert.Equal(FirstChallenge, l.challengeText.text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LoginHandsTheTokenOverAndShowsTheIconWhileACancelDoesNeither()
    {
        HomeScene h = null;
        Engine.RegisterScene("Home Screen", () => h = Scenes.Home(url));
        Engine.Start("Home Screen");
        Engine.Step();
        // With CancelLogin set, the login is cancelled; ten frames later there is still no token
        // and the icon is still hidden.
        FB.CancelLogin = true;
        h.facebook.LoginToFacebook();
        Engine.Step(10);
        Assert.Null(h.facebook.UserToken);
        Assert.False(h.facebook.loggedInImage.activeSelf);

        // The second attempt must hand over the current access token's string and show the icon.
        h.facebook.LoginToFacebook();
        StepUntil(() => h.facebook.UserToken != null);
        Assert.Equal(AccessToken.CurrentAccessToken.TokenString, h.facebook.UserToken);
        Assert.True(h.facebook.loggedInImage.activeInHierarchy);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LoginOnAHomeScreenShownAgainSignsInAndShowsItsIcon()
    {
        HomeScene h = null;
        Engine.RegisterScene("Home Screen", () => h = Scenes.Home(url));
        Engine.Start("Home Screen");
        Engine.Step(20);                                    // past the fade-in
        var first = h;
        // Reloading the home scene runs the builder again, which replaces h, so the wait ends once
        // the new scene is built.
        first.menu.GoToScene("Home Screen");                // as Play, then Back, do
        StepUntil(() => h != first, 60);
        Engine.Step();

        // Login goes through the static facebookController. The token is checked on the first
        // scene's controller, while the icon checked is the new scene's.
        FacebookController.facebookController.LoginToFacebook();
        StepUntil(() => first.facebook.UserToken != null);
        Assert.True(h.facebook.loggedInImage.activeInHierarchy);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LevelsNewHighScoreIsSentAndReadBack()
    {
        LevelScene l = null;
        Engine.RegisterScene("Level 3", () =>
        {
            l = Scenes.Level(3, server: url);
            // A point at x = 2 and a Portal-tagged trigger at x = 4 lie ahead of the hero, which
            // holds the right arrow until the level completes.
            Scenes.Pickup<PointController>(2);
            Scenes.Pickup<BoxCollider>(4, "Portal");
        });
        Engine.Start("Level 3");
        Scenes.Resume(l);
        l.facebook.SetUserToken("PLAYER");                  // as the login left it
        Engine.SetKey(KeyCode.RightArrow, true);
        StepUntil(() => l.game.LevelIsComplete, 120);
        // Thirty more frames pass after completion before the scores are requested.
        Engine.Step(30);
        l.scores.GetScores();
        StepUntil(() => l.scores.scores.Count > 0);
        // Exactly one score, 15, must come back from the server.
        Assert.Equal(new[] { 15 }, l.scores.scores);
        Assert.Empty(Engine.Errors);
    }
}
