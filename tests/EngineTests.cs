/*
 * Each test registers a scene builder with Engine, starts that scene, advances frames with
 * Engine.Step or StepUntil and then checks what the game's scripts did to the objects the builder
 * made. The builders come from Scenes or are put together with Make. The cases cover a controller
 * kept across a reload of the home screen, ButtonDelay's timing under Time.timeScale, a pickup's
 * trigger, a music setting written to disk and read back after Engine.Reset, and a monster turning
 * at a waypoint. Most of them end by asserting that Engine.Errors is empty.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The engine behaviour that the scripts rest on, seen through the scripts.</summary>
public class EngineTests : SceneTest
{
    [Fact]
    public void KeptControllersOutliveAHomeReloadWhileItsCopiesAndSceneObjectsGo()
    {
        HomeScene h = null;
        Engine.RegisterScene("Home Screen", () => h = Scenes.Home());
        Engine.Start("Home Screen");
        Engine.Step(20);                                    // past the fade-in
        var first = h;
        first.points.UpdateTotalPoints(30);                 // as a completed level does
        first.menu.GoToScene("Home Screen");
        // h is reassigned only when the builder runs again, so this waits for the reload; the
        // extra Step gives the new scene one frame before the checks.
        StepUntil(() => h != first, 60);
        Engine.Step();

        Assert.True(first.menu == null);                    // a scene object goes with its scene
        Assert.True(h.points == null);                      // the reloaded scene's copy destroyed itself
        Assert.True(first.points != null);
        // The surviving controller is the one the static field points to, so the 30 points added
        // before the reload reach the new menu's text.
        Assert.Same(first.points, PointsDataController.pointsDataController);
        Assert.Equal("30", h.menu.totalPointsText.text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ButtonsAppearInTurnInScaledTimeAndWaitWhileTimeStands()
    {
        GameObject[] buttons = null;
        Engine.RegisterScene("Home Screen", () =>
        {
            var delay = Make("Buttons").AddComponent<ButtonDelay>();
            delay.delayTime = 0.5f;
            delay.elements = buttons = new[] { Make("Play"), Make("Challenge") };
            foreach (var b in buttons) b.SetActive(false);
        });
        Engine.Start("Home Screen");
        // At 1/60 s a step, the first button must appear somewhere between 0.9 s and about 1.07 s,
        // and the second one only after that.
        Engine.Step(54);                                    // 0.9 s
        Assert.False(buttons[0].activeSelf);
        StepUntil(() => buttons[0].activeSelf, 10);
        Assert.False(buttons[1].activeSelf);

        // With timeScale at 0, 120 steps (2 s of frames) must not advance the delay; once it is
        // back to 1, the second button must appear within 32 steps.
        Time.timeScale = 0;
        Engine.Step(120);
        Assert.False(buttons[1].activeSelf);
        Time.timeScale = 1;
        StepUntil(() => buttons[1].activeSelf, 32);
    }

    [Fact]
    public void PickupVanishesWhenAHeroOverlapsItAndOnlyThen()
    {
        GameObject pickup = null, hero = null;
        Engine.RegisterScene("Level 1", () =>
        {
            pickup = Scenes.Pickup<PowerUp_Time_Controller>(2);
            Scenes.Pickup<BoxCollider>(2).name = "Rock";    // untagged, overlapping from the start
            hero = Make("Hero", null, typeof(Rigidbody), typeof(Animator), typeof(BoxCollider));
            hero.tag = "Hero";
            hero.AddComponent<Hero_MoveController_Rotate>().moveSpeed = 5;
        });
        Engine.Start("Level 1");
        Engine.Step(10);
        Assert.True(pickup != null);
        Engine.SetKey(KeyCode.RightArrow, true);
        StepUntil(() => pickup == null, 60);
        Assert.InRange(hero.transform.position.x, 1.25f, 1.45f);   // at the first overlap
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void MusicSwitchedOffIsReadFromTheFileInTheNextRun()
    {
        HomeScene h = null;
        Engine.RegisterScene("Home Screen", () => h = Scenes.Home());
        Engine.Start("Home Screen");
        Engine.Step();
        h.menu.musicToggle.OnPointerClick(null);
        Assert.False(h.sound.audioSource.isPlaying);

        Engine.Reset();
        // Copying the saved files into a new folder and pointing persistentDataPath at it means
        // the asserted value can only come from what the first run wrote to disk.
        string next = Path.Combine(dataPath, "next run");   // the saved files, read afresh
        Directory.CreateDirectory(next);
        foreach (var f in Directory.GetFiles(dataPath)) File.Copy(f, Path.Combine(next, Path.GetFileName(f)));
        Application.persistentDataPath = next;
        Assert.Equal("false", PlayerPrefs.GetString("MusicOn"));
    }

    [Fact]
    public void MonsterReachesAWaypointAndHeadsForTheNext()
    {
        MonsterPathFollower m = null;
        Engine.RegisterScene("Level 1", () => m = Scenes.Monster(Vector3.zero, 3,
            new Vector3(3, 0, 0), new Vector3(3, 3, 0)).GetComponent<MonsterPathFollower>());
        Engine.Start("Level 1");
        Engine.Step();
        var second = m.waypoints[2];
        StepUntil(() => m.nextWaypoint == second, 90);
        float y = m.transform.position.y;
        Engine.Step(20);
        // Once nextWaypoint becomes waypoints[2], y can only rise by more than half a unit in 20
        // steps if the monster left the x-axis leg and turned up toward (3, 3, 0).
        Assert.True(m.transform.position.y > y + 0.5f);
        Assert.Empty(Engine.Errors);
    }
}
