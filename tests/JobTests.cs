using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Each job runs the example as a user does: its commands on standard input, its log and status lines read back.
public class JobTests
{
    const string ToMuseum = "wait 8.5";
    const string TapScreen = "tap 501 346";

    static string Play(params string[] commands)
    {
        var output = new StringWriter();
        Console.SetIn(new StringReader(string.Join("\n", commands)));
        Console.SetOut(output);
        Program.Main();
        return output.ToString();
    }

    static string[] Statuses(string log) => log.Split('\n').Where(l => l.Contains(" | live ")).ToArray();

    // player x y z, camera x y z, camera angles x y z, video time
    static float[] Numbers(string status) => Regex.Matches(status, @"-?\d+\.\d+").Select(m => float.Parse(m.Value, CultureInfo.InvariantCulture)).ToArray();

    static int Count(string log, string line) => log.Split('\n').Count(l => l == line);

    static Vector3 PositionOf(string name) => UnityEngine.Object.FindObjectsOfType<Transform>().Single(t => t.gameObject.name == name).position;

    [Fact]
    public void IntroTapSkipsToTheSkipTimeThenToTheMuseumAndItsEndOpensTheMuseum()
    {
        var log = Play("tap 640 360", "tap 640 360", "wait 1.2", "tap 640 360");
        var statuses = Statuses(log);
        Assert.Contains("Intro: cinematic playing, input on", log);
        Assert.Equal(4.03f, Numbers(statuses[1]).Last(), 2);
        Assert.Equal(4.07f, Numbers(statuses[2]).Last(), 2);
        Assert.Contains("Intro: signal, a tap now opens the museum", log);
        Assert.StartsWith("Museum |", statuses[4]);
        Assert.DoesNotContain("cinematic over", log);

        log = Play(ToMuseum);
        Assert.Contains("Intro: cinematic over, input off", log);
        Assert.StartsWith("Museum |", Statuses(log)[1]);
    }

    [Fact]
    public void MuseumStartsWithThePlayerAtTheStartAndThePovCameraLive()
    {
        var log = Play(ToMuseum);
        Assert.Equal("Museum | player (0.00, 1.70, 4.00) | camera (0.00, 1.70, 4.00) angles (0.00, 180.00, 0.00) | live PovCamera(Clone) | video 0.00", Statuses(log)[1]);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Calnoro.VME.Player.ZoomController>());
        Assert.Contains("POV camera enabled\nBrain: PovCamera(Clone) live", log);
        Assert.Equal(1, Count(log, "Museum: loaded"));
    }

    [Fact]
    public void TapOnTheFloorPlacesTheMarkerAndWalksThereBobbingButNotThroughTheUiOrIntoTheSky()
    {
        var statuses = Statuses(Play(ToMuseum, "tap 640 40", "tap 640 700", "tap 640 200", "wait 0.5", "wait 2"));
        Assert.Equal(Numbers(statuses[1]), Numbers(statuses[3]));
        var walking = Numbers(statuses[5]);
        Assert.NotEqual(walking[1], walking[4], 2);
        var there = Numbers(statuses[6]);
        Assert.Equal(-2.63f, there[2], 2);
        Assert.Equal(there[1], there[4]);
        Assert.Equal(-2.63f, PositionOf("Marker(Clone)").z, 2);
    }

    [Fact]
    public void DragTurnsTheViewWithThePitchWithin90Degrees()
    {
        var statuses = Statuses(Play(ToMuseum, "drag 320 0", "drag 0 1000", "drag 0 -3000"));
        Assert.Equal(new[] { 0f, 135f, 0f }, Numbers(statuses[2])[6..9]);
        Assert.Equal(new[] { 90f, 135f, 0f }, Numbers(statuses[3])[6..9]);
        Assert.Equal(new[] { 270f, 135f, 0f }, Numbers(statuses[4])[6..9]);
    }

    [Fact]
    public void TapOnAnExhibitZoomsInAndPlaysItsVideo()
    {
        var log = Play(ToMuseum, TapScreen, "wait 1", "tap 640 200", "press ZoomPrevious");
        Assert.Contains("Screen: zoom in, video on\nZoomIn listener: answered\nScreen: tapped\nBrain: ZoomCamera(Clone) live\nPOV camera disabled", log);
        var statuses = Statuses(log);
        Assert.Contains("camera (2.00, 1.50, -3.00) angles (0.00, 180.00, 0.00) | live ZoomCamera(Clone)", statuses[2]);
        Assert.True(Numbers(statuses[3]).Last() > 1);
        Assert.Equal(4, Numbers(statuses[4])[2]);
        Assert.Contains("ZoomPrevious: button hidden", log);
    }

    [Fact]
    public void WheelPinchAndDragMoveTheZoomedViewOnlyWhileZoomInputIsOn()
    {
        var statuses = Statuses(Play(ToMuseum, TapScreen, "wheel 1", "pinch 100", "drag 100 0", "press ZoomOut", "wheel 1", "pinch 100", "drag 100 0"));
        Assert.Contains("camera (2.00, 1.50, -3.10)", statuses[3]);
        Assert.Contains("camera (2.00, 1.50, -3.20)", statuses[4]);
        Assert.Contains("camera (2.10, 1.50, -3.20)", statuses[5]);
        Assert.Equal("(2.10, 1.50, -5.20)", PositionOf("FollowTarget(Clone)").ToString());
    }

    [Fact]
    public void PreviousAndNextMoveAlongTheChainAndTheLeftVideoKeepsItsTime()
    {
        var log = Play(ToMuseum, TapScreen, "wait 1", "press ZoomNext", "wait 1", "press ZoomPrevious");
        var statuses = Statuses(log);
        Assert.Contains("Screen: zoom out, video off\nScreen: Task cancelled\nPainting: zoom in", log);
        Assert.Contains("camera (-2.00, 1.50, -3.00)", statuses[4]);
        Assert.Equal(0, Numbers(statuses[4]).Last());
        Assert.Contains("camera (2.00, 1.50, -3.00)", statuses[6]);
        Assert.Equal(Numbers(statuses[3]).Last() + 0.03f, Numbers(statuses[6]).Last(), 2);
    }

    [Fact]
    public void ZoomOutMakesThePovLiveAgainAndTheNextZoomInResumesTheVideo()
    {
        var log = Play(ToMuseum, TapScreen, "wait 1", "press ZoomOut", TapScreen);
        var statuses = Statuses(log);
        Assert.Contains("Screen: Task cancelled\nPOV camera enabled\nBrain: PovCamera(Clone) live", log);
        Assert.Equal("Museum | player (0.00, 1.70, 4.00) | camera (0.00, 1.70, 4.00) angles (0.00, 180.00, 0.00) | live PovCamera(Clone) | video 0.00", statuses[4]);
        Assert.Equal(Numbers(statuses[3]).Last() + 0.03f, Numbers(statuses[5]).Last(), 2);
    }

    [Fact]
    public void WalkingThroughTheTriggerAndTheSensorRangeFiresEachEventOnce()
    {
        var log = Play(ToMuseum, "tap 640 200", "wait 3");
        foreach (var line in new[] { "Trigger: player entered", "Trigger: player left", "Sensor: in range", "Sensor: out of range" })
            Assert.Equal(1, Count(log, line));
        Assert.True(log.IndexOf("Trigger: player entered") < log.IndexOf("Trigger: player left"));
    }

    [Fact]
    public void GizmosDrawTheSensorCircleByRangeAndTheControllersAxes()
    {
        var log = Play(ToMuseum, "gizmos", "tap 640 100", "wait 3", "gizmos");
        var arcs = log.Split('\n').Where(l => l.StartsWith("Shapes: arc")).ToArray();
        Assert.Contains("in " + Color.grey, arcs[0]);
        Assert.Contains("in " + Color.red, arcs[1]);
        Assert.Equal(4, Count(log, "Gizmos: ray from (0.00, 0.00, 0.50) along (0.00, 2.00, 0.00) in " + Color.green) + Count(log, "Gizmos: ray from (0.00, 1.70, 4.00) along (-2.00, 0.00, 0.00) in " + Color.red) * 2);
    }
}
