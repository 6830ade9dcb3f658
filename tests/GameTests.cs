/*
 * Drives the game through scripted frames and touches, then checks what it draws, prints and
 * stores. The constructor sends scene loads to Scenes.Build, clears PlayerPrefs and input, loads
 * Level 1 and runs 105 frames. Each test then acts through Input, trigger messages and Wait. It
 * reads results from GUI.drawn, the captured console output, PlayerPrefs and the car's fields. The
 * console writer, PlayerPrefs, Time.timeScale and the scene are shared by the whole process, so
 * the assembly turns off parallel runs and xUnit builds a fresh instance for every test.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using MadLevelManager;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a freshly loaded "Level 1" (the example's scene), empty PlayerPrefs, past the 1 s intro.
public class GameTests
{
    /// <summary>
    /// Collects what the stubs print during this test; Printed counts matches in it.
    /// </summary>
    readonly StringWriter printed = new StringWriter();
    /// <summary>
    /// Read through Scenes on each use, so after a reload it gives the new car, which the NotSame
    /// checks rely on.
    /// </summary>
    static CarMovement car { get { return Scenes.car; } }
    /// <summary>
    /// Built anew on each use in FL, FR, RL, RR order, so Assert.All covers all four colliders.
    /// </summary>
    static WheelCollider[] wheels { get { return new[] { car.wheelFL, car.wheelFR, car.wheelRL, car.wheelRR }; } }

    public GameTests()
    {
        // The console writer is process-wide, so swapping it for each test starts every count at
        // zero.
        Console.SetOut(printed);
        Screen.width = 800;
        Screen.height = 480;
        // Set before the first load, so loading a level builds its scene through Scenes.Build.
        Application.sceneLoader = Scenes.Build;
        PlayerPrefs.DeleteAll();
        Input.ResetInputAxes();
        Time.timeScale = 1;
        MadLevel.LoadLevelByName("Level 1");
        // 105 frames, enough to clear the intro.
        Wait(2.1f);
    }

    static void Wait(float seconds)
    {
        // Runs Math.Round(seconds / 0.02) frames: 0.04f gives 2, 0.1f gives 5 and 2.1f gives 105.
        // Without rounding, 0.1f / 0.02 comes out just above 5 and the loop would run 6 frames.
        for (int i = 0; i < Math.Round(seconds / 0.02); i++) Engine.Frame();
    }

    static void Tap(float x, float y)
    {
        // Touch 9 goes down and up before any frame runs; two frames follow.
        Input.Press(9, x, y);
        Input.Lift(9);
        Wait(0.04f);
    }

    static void Trigger(string message, string tag)
    {
        // A new GameObject, named and tagged with the tag, supplies the Collider that the car's
        // trigger handler receives, as a physics contact would.
        car.gameObject.SendMessage(message, new GameObject(tag) { tag = tag }.AddComponent<Collider>());
    }

    static void Park()
    {
        // Entering the four checkpoints c1 to c4 parks the car; five frames follow.
        foreach (var tag in new[] { "c1", "c2", "c3", "c4" }) Trigger("OnTriggerEnter", tag);
        Wait(0.1f);
    }

    /// <summary>
    /// Exact match against one GUI log entry, such as "Button vitesD".
    /// </summary>
    static bool Drawn(string entry) { return GUI.drawn.Contains(entry); }
    /// <summary>
    /// Regex.Escape keeps quotes, colons and slashes literal; matches are counted over all output
    /// of this test.
    /// </summary>
    int Printed(string text) { return Regex.Matches(printed.ToString(), Regex.Escape(text)).Count; }

    [Fact]
    public void LevelStartShowsTheTutorialOnlyOnTheFirstStart()
    {
        // Lights start at intensity 0.
        Assert.Equal(new float[] { 0, 0, 0 }, new[] { car.light1.intensity, car.light2.intensity, car.camlight.intensity });
        Assert.Equal(1, Printed("ad: banner hidden"));
        Assert.True(CarMovement.interstitial.IsLoaded());
        Assert.True(Drawn("Button vitesD"));
        Assert.Equal(1, Time.timeScale);
        // The box with an empty-looking label plus the gesture button make up the tutorial; a tap
        // near the centre dismisses it.
        Assert.True(Drawn("Box \" \"") && Drawn("Button cam_Gesture"));
        Tap(400, 260);
        Wait(0.02f);
        Assert.False(Drawn("Button cam_Gesture"));
        // After a reload neither appears, so the first start is remembered across scene loads.
        MadLevel.ReloadCurrent();
        Wait(0.04f);
        Assert.False(Drawn("Box \" \"") || Drawn("Button cam_Gesture"));
    }

    [Fact]
    public void SteeringWheelTurnsTheFrontWheelsAndReturnsWhenLifted()
    {
        // Touch 1 grabs the wheel at (60, 180); the two moves turn it to 15, and the front wheels
        // steer a tenth of that, 1.5.
        Input.Press(1, 60, 180);
        Wait(0.04f);
        Input.Move(1, 100, 220);
        Wait(0.04f);
        Input.Move(1, 110, 230);
        Wait(0.04f);
        Assert.Equal(1.5f, car.wheelFR.steerAngle, 3);
        Assert.Equal(1.5f, car.wheelFLtrans.localEulerAngles.y, 3);
        Assert.True(Drawn("DrawTexture direksiyon 15"));
        // Once lifted, the wheel eases back: 11 after two frames, then 3 after ten more.
        Input.Lift(1);
        Wait(0.04f);
        Assert.True(Drawn("DrawTexture direksiyon 11"));
        Wait(0.2f);
        Assert.True(Drawn("DrawTexture direksiyon 3"));
        // A second touch away from the wheel, at (400, 300), leaves it at 3.
        Input.Press(2, 400, 300);
        Wait(0.04f);
        Input.Move(2, 420, 330);
        Wait(0.04f);
        Assert.True(Drawn("DrawTexture direksiyon 3"));
    }

    [Theory]
    [InlineData(60, 180, 27)]
    [InlineData(180, 180, -9)]
    [InlineData(60, 60, 9)]
    [InlineData(180, 60, -27)]
    public void SteeringQuadrantsTurnEachWayOfTheirOwn(float x, float y, float angle)
    {
        // The same drag, first 1 right and then 12 right and 24 down, gives a different amount and
        // sign depending on the start point: 27, -9, 9 or -27.
        Input.Press(1, x, y);
        Wait(0.04f);
        Input.Move(1, x + 1, y);
        Wait(0.04f);
        Input.Move(1, x + 13, y + 24);
        Wait(0.04f);
        Assert.True(Drawn("DrawTexture direksiyon " + angle));
    }

    [Theory]
    [InlineData(5, 125, 360)]
    [InlineData(125, 5, -360)]
    public void SteeringClampsAt360(float x, float y, float limit)
    {
        // Each pass sweeps out to (300, 300), back to the start, then 110 down-right; after three
        // passes the drawn angle holds at 360 one way and -360 the other.
        Input.Press(1, x, y);
        Wait(0.04f);
        for (int pass = 0; pass < 3; pass++)
        {
            Input.Move(1, 300, 300);
            Wait(0.04f);
            Input.Move(1, x, y);
            Wait(0.04f);
            Input.Move(1, x + 110, y + 110);
            Wait(0.04f);
        }
        Assert.True(Drawn("DrawTexture direksiyon " + limit));
    }

    [Fact]
    public void GearTapSwitchesBetweenDriveAndReverse()
    {
        // The button at (750, 300) toggles gear; its drawn name switches between vitesD and
        // vitesR.
        Tap(750, 300);
        Assert.True(Drawn("Button vitesR"));
        Tap(750, 300);
        Assert.True(Drawn("Button vitesD"));
    }

    [Fact]
    public void GasDrivesAllWheelsAndStartsTheCountdown()
    {
        // Gas at (750, 60) gives 20 motor torque per wheel while held and 0 once lifted; the first
        // press starts the countdown at 0:11.
        Input.Press(1, 750, 60);
        Wait(0.1f);
        Assert.All(wheels, w => Assert.Equal(20, w.motorTorque));
        Assert.Equal("0:11", car.timerText.text);
        Input.Lift(1);
        Wait(0.04f);
        Assert.All(wheels, w => Assert.Equal(0, w.motorTorque));
    }

    [Fact]
    public void BrakeLightsAndBrakesUntilLifted()
    {
        // Brake at (570, 60) sets all three lights to 4 and gives 10 brake torque; lifting it
        // returns both to 0.
        Input.Press(1, 570, 60);
        Wait(0.1f);
        Assert.Equal(new float[] { 4, 4, 4 }, new[] { car.light1.intensity, car.light2.intensity, car.camlight.intensity });
        Assert.All(wheels, w => Assert.Equal(10, w.brakeTorque));
        Input.Lift(1);
        Wait(0.04f);
        Assert.Equal(new float[] { 0, 0, 0 }, new[] { car.light1.intensity, car.light2.intensity, car.camlight.intensity });
        Assert.All(wheels, w => Assert.Equal(0, w.brakeTorque));
    }

    [Theory]
    [InlineData(false, 750, 680, 20, 0)]
    [InlineData(false, 750, 690, 0, 0)]
    [InlineData(true, 750, 690, -15, 0)]
    [InlineData(true, 750, 710, 0, 0)]
    [InlineData(false, 570, 300, 0, 40)]
    [InlineData(false, 570, -100, 0, 10)]
    [InlineData(false, 570, 800, 0, 10)]
    [InlineData(true, 570, 300, 0, 25)]
    [InlineData(true, 570, -100, 0, 25)]
    [InlineData(true, 570, 0, 0, 10)]
    public void PedalTorqueByGearAndSpeed(bool reverse, float pedalX, float rpm, float motor, float brake)
    {
        // By wheel rpm: in drive, gas gives 20 at 680 rpm and 0 at 690; in reverse, it gives -15
        // at 690 and 0 at 710. The brake gives 40 in drive at 300 rpm, 25 in reverse at 300 or
        // -100, and 10 in drive at -100 or 800 and in reverse at 0.
        if (reverse) Tap(750, 300);
        foreach (var w in wheels) w.rpm = rpm;
        Input.Press(1, pedalX, 60);
        Wait(0.1f);
        Assert.All(wheels, w => Assert.Equal(motor, w.motorTorque));
        Assert.All(wheels, w => Assert.Equal(brake, w.brakeTorque));
    }

    [Fact]
    public void WheelMeshesSpinAndSitOnTheGroundOrHang()
    {
        // At 250 rpm the mesh turns 250 / 60 * 360 * 0.02 = 30 degrees in one frame.
        foreach (var w in wheels) w.rpm = 250;
        var spin = car.wheelRRtrans.localEulerAngles.x;
        Wait(0.02f);
        Assert.Equal((spin + 30) % 360, car.wheelRRtrans.localEulerAngles.x, 3);
        // A grounded wheel's mesh sits at y 0.3; moving the rear-left collider to y 1 leaves its
        // mesh at 0.8.
        Assert.Equal(0.3f, car.wheelFLtrans.position.y, 3);
        car.wheelRL.transform.position = new Vector3(0, 1, 0);
        Wait(0.02f);
        Assert.Equal(0.8f, car.wheelRLtrans.position.y, 3);
    }

    [Fact]
    public void EnginePitchFollowsTheRearLeftWheel()
    {
        // Only the rear-left wheel is set; 300 rpm gives a pitch of 1.425.
        car.wheelRL.rpm = 300;
        Wait(0.02f);
        Assert.Equal(34f / 80 + 1, car.audio.pitch, 4);
    }

    [Fact]
    public void CountdownEndsInTimeUpAndRestartReloads()
    {
        // After the first gas press, 0:11 becomes 0:10 a second later; 11 more seconds run the
        // countdown out, freezing time, and the time-up sound plays once.
        Input.Press(1, 750, 60);
        Wait(1.1f);
        Assert.Equal("0:10", car.timerText.text);
        Wait(11);
        Assert.True(Drawn("Box timeIsUp"));
        Assert.Equal(0, Time.timeScale);
        Wait(0.1f);
        Assert.Equal(1, Printed("sound: timeClip"));
        Input.Lift(1);
        var old = car;
        // Restart at (330, 270) reloads Level 1 with a new car.
        Tap(330, 270);
        Wait(0.02f);
        Assert.NotSame(old, car);
        Assert.Equal("Level 1", Application.loadedLevelName);
    }

    [Fact]
    public void ParkingCompletesTheLevelWithStarsAndRestartReloads()
    {
        // Parking after one second of gas earns three stars, stored in PlayerPrefs as Level
        // 1:completed and Level 1:star_3.
        Input.Press(1, 750, 60);
        Wait(1);
        Input.Lift(1);
        Park();
        Assert.Equal(1, Printed("sound: completeClip"));
        Assert.True(Drawn("Box tick"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("Level 1:completed"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level 1:star_3"));
        Assert.Equal(3, GUI.drawn.Count(e => e == "Button myStar"));
        // The button at (330, 70) restarts into play, and the gas button is drawn again.
        Tap(330, 70);
        Wait(0.04f);
        Assert.True(Drawn("Button gaz"));
    }

    [Theory]
    [InlineData(8, 3)]
    [InlineData(6, 2)]
    [InlineData(4, 1)]
    [InlineData(12, 1)]
    public void StarsByTimeLeft(float timeLeft, int stars)
    {
        // Setting the timer picks the case: 8 s left gives three stars, 6 gives two, 4 gives one
        // and 12 also gives one; each earned star i is saved as star_i = 1, and the rest read 0.
        car.timer = timeLeft;
        Park();
        Assert.Equal(stars, GUI.drawn.Count(e => e == "Button myStar"));
        Assert.Equal(3 - stars, GUI.drawn.Count(e => e == "Button blankStar"));
        for (int star = 1; star <= 3; star++)
            Assert.Equal(star <= stars ? 1 : 0, PlayerPrefs.GetInt("Level 1:star_" + star));
    }

    [Fact]
    public void LeavingACheckpointUndoesParking()
    {
        // Leaving c2 after all four were entered shows no tick; entering c2 again completes
        // parking.
        foreach (var tag in new[] { "c1", "c2", "c3", "c4" }) Trigger("OnTriggerEnter", tag);
        Trigger("OnTriggerExit", "c2");
        Wait(0.1f);
        Assert.False(Drawn("Box tick"));
        Trigger("OnTriggerEnter", "c2");
        Wait(0.04f);
        Assert.True(Drawn("Box tick"));
    }

    [Theory]
    [InlineData("Level 1", "Level 2")]
    [InlineData("Level 3", "Game Finished")]
    public void NextAfterParkingLoadsTheNextLevel(string level, string next)
    {
        // Next at (480, 70) after parking loads the following level in play order; after Level 3
        // that is Game Finished.
        MadLevel.LoadLevelByName(level);
        Wait(0.04f);
        Park();
        Tap(480, 70);
        Assert.Equal(next, Application.loadedLevelName);
    }

    [Fact]
    public void CrashOnTheGateAndLevelsLeaves()
    {
        // Touching the gate shows the crash box, plays its sound once and freezes time; the button
        // at (480, 270) goes to level select and shows the interstitial.
        Trigger("OnTriggerEnter", "gate");
        Wait(0.1f);
        Assert.True(Drawn("Box crash"));
        Assert.Equal(1, Printed("sound: crashClip"));
        Assert.Equal(0, Time.timeScale);
        Tap(480, 270);
        Assert.Equal("Level Select Scene", Application.loadedLevelName);
        Assert.Equal(1, Printed("ad: interstitial shown"));
    }

    [Fact]
    public void PauseAndResume()
    {
        // The button at (760, 430) pauses: the menu with restart and levels appears, audio stops
        // and time freezes; a second tap undoes all three.
        Tap(760, 430);
        Wait(0.02f);
        Assert.True(Drawn("Box \"\"") && Drawn("Button restart") && Drawn("Button levels"));
        Assert.False(car.audio.isPlaying);
        Assert.Equal(0, Time.timeScale);
        Tap(760, 430);
        Wait(0.02f);
        Assert.False(Drawn("Box \"\""));
        Assert.True(car.audio.isPlaying);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void WhiteBoxIsRemovedAndHoldReloads()
    {
        // A whitebox contact brings car.whitebox to 2 and removes the box from the scene; a Hold
        // contact then reloads the level.
        var box = new GameObject("whitebox") { tag = "whitebox" };
        car.gameObject.SendMessage("OnTriggerEnter", box.AddComponent<Collider>());
        Assert.Equal(2, car.whitebox);
        Assert.DoesNotContain(box, Engine.scene);
        var old = car;
        Trigger("OnTriggerEnter", "Hold");
        Wait(0.02f);
        Assert.NotSame(old, car);
        Assert.Equal("Level 1", Application.loadedLevelName);
    }

    [Fact]
    public void InterstitialOnceAfterParkingAndOnLevels()
    {
        // The interstitial shows once within half a second of parking, and again on leaving
        // through pause and levels, two in all.
        Park();
        Wait(0.5f);
        Assert.Equal(1, Printed("ad: interstitial shown"));
        MadLevel.ReloadCurrent();
        Wait(0.04f);
        Tap(760, 430);
        Tap(480, 270);
        Assert.Equal(2, Printed("ad: interstitial shown"));
        Assert.Equal("Level Select Scene", Application.loadedLevelName);
    }

    [Fact]
    public void RatingPromptOnceAfterParking()
    {
        // Answers reach analytics as event hits, printed as category/action.
        Park();
        Wait(0.5f);
        Assert.Equal(1, Printed("prompt: rate"));
        UniRate.Instance.Answer("rate");
        Assert.Equal(1, Printed("analytics: Button/UserAttemptToRate"));
    }

    [Theory]
    [InlineData("rate", "UserAttemptToRate")]
    [InlineData("decline", "UserDeclinedToRate")]
    [InlineData("remind", "UserWantReminderToRate")]
    public void RatingAnswerAfterAReloadSendsOneHit(string answer, string hit)
    {
        // Even after a reload, each answer yields exactly one hit.
        Trigger("OnTriggerEnter", "Hold");
        Wait(0.04f);
        Park();
        UniRate.Instance.Answer(answer);
        Assert.Equal(1, Printed("analytics: Button/" + hit));
    }

    [Fact]
    public void LevelClockTimesUpRestartsAndStopsOnFinish()
    {
        // Scenes.clock runs apart from the car's countdown; after 60 s it shows its own time-up
        // box and freezes time.
        Assert.Equal("0:59", Scenes.clock.gText.text);
        Wait(60);
        Assert.True(Drawn("Box \"Sorry Time is Up\""));
        Assert.Equal(0, Time.timeScale);
        // The button at (400, 360) prints a Java call and restarts; soon after, the clock reads
        // 1:01, and the finish message holds it there for the next 2 s.
        Tap(400, 360);
        Assert.Equal(1, Printed("java: com.landalor.cargame.AdMob.AdMobPatlat"));
        Wait(0.1f);
        Assert.Equal("1:01", Scenes.clock.gText.text);
        Scenes.clock.gameObject.SendMessage("finish");
        Wait(2);
        Assert.Equal("1:01", Scenes.clock.gText.text);
    }
}
