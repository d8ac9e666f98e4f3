/*
 * Checks the road scene: the truck's drive along the chosen MapPath into the house, the events
 * along the way, the cockpit controls, the crossing lights, multitouch on the gear stick, the
 * choice of level and the siren's colours. Most tests begin with LoadRoad and then either run
 * TestGame scripts or step EngineHost frame by frame while sampling positions. Event handlers are
 * attached before play and their collected values are asserted afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Utility;
using Xunit;

/// <summary>The road (jobs 10-12): the drive along a path, the road events and the cockpit controls.</summary>
public class RoadTests
{
    /// <summary>Loads the road and runs its first second; gives the path that was chosen.</summary>
    static MapPath LoadRoad()
    {
        TestGame.Load("roadlevel");
        TestGame.Play("wait 1");
        return Object.FindObjectOfType<MapPath>();
    }

    [Fact]
    public void TheTruckDrivesTheChosenPathByItsWaypointsToTheHouseLevelOnce()
    {
        MapPath path = LoadRoad();
        // Path_1 leads to the LivingRoom house; any other path leads to School.
        HouseType destination = path.name == "Path_1" ? HouseType.LivingRoom : HouseType.School;
        Assert.Single(Object.FindObjectsOfType<RoadLevel>());
        Assert.Single(Object.FindObjectsOfType<MapPath>());
        Transform truck = FireTruckDriving2.Instance.transform;
        // Skip(2) drops the circuit's own transform, which GetComponentsInChildren lists first,
        // and the next transform found after it.
        Transform[] waypoints = path.GetWaypointCircuit().GetComponentsInChildren<Transform>().Skip(2).ToArray();
        // Each waypoint starts at float.MaxValue and is lowered to the closest distance seen in
        // any frame.
        var nearest = waypoints.Select(w => float.MaxValue).ToArray();
        // Runs for at most 1500 frames, stopping early once the customloader scene has been
        // loaded.
        for (int frame = 0; frame < 1500 && !TestGame.Loaded.Contains("customloader"); frame++)
        {
            for (int i = 0; i < waypoints.Length; i++)
                nearest[i] = Mathf.Min(nearest[i], Vector3.Distance(truck.position, waypoints[i].position));
            EngineHost.Step(Commands.Frame);
        }
        // The truck must come within 2 units of every waypoint.
        Assert.All(nearest, d => Assert.True(d < 2f));
        TestGame.Play("wait 5");
        // The house level is loaded exactly once, for the house type of the chosen path.
        Assert.Equal(1, TestGame.Loaded.Count(s => s == "houselevel"));
        Assert.Equal(destination, HouseLevel.CurrentHouseType);
    }

    [Fact]
    public void RoadEventsFireAsTheTruckPassesThem()
    {
        MapPath path = LoadRoad();
        GameObject blockTrigger = path.transform.Find("MapTrigger").gameObject;
        Transform body = GameObject.Find("Body").transform;
        var drift = new List<float>();
        FireTruckDriving2.Instance.OnDriftingEvent += drift.Add;
        var speeds = new List<float>();
        FireTruckDriving2.Instance.OnSpeedChangeEvent += speeds.Add;
        float bump = 0f;
        // Steps 13 s of frames, tracking the largest vertical offset of Body as the bump.
        for (float t = 0f; t < 13f; t += Commands.Frame)
        {
            EngineHost.Step(Commands.Frame);
            bump = Mathf.Max(bump, Mathf.Abs(body.localPosition.y));
        }
        Assert.False(blockTrigger.activeSelf);
        Assert.Contains("DPFF_SFX_DrivingRailwayOpenBell", TestGame.Sounds);
        Assert.Contains(TestGame.Sounds, s => s.StartsWith("3D_ani_cat_"));
        Assert.Contains(EngineHost.AnimatorState(GameObject.Find("3D_ani_dog").GetComponent<Animator>()), new[] { "Walking", "Hey" });
        Assert.Contains(TestGame.Log, l => l.EndsWith("slow down event sent!"));
        // Speed dips to 1500 for the slow-down event and ends back at 4500.
        Assert.Equal(1500f, speeds.Min());
        Assert.Equal(4500f, speeds.Last());
        Assert.Contains(TestGame.Log, l => l.EndsWith("go to center event sent!"));
        // The go-to-center event leaves the body's x at exactly 0.
        Assert.Equal(0f, body.localPosition.x);
        Assert.True(bump > 0.05f);
        // The drift values include a reset to 0 and at least one drift above 20 in magnitude.
        Assert.Contains(0f, drift);
        Assert.Contains(drift, d => Mathf.Abs(d) > 20f);
    }

    [Fact]
    public void CockpitControlsAnswerTouches()
    {
        LoadRoad();
        AudioSource siren = GameObject.Find("DPFF_SFX_TruckSiren").GetComponent<AudioSource>();
        var windows = Object.FindObjectOfType<WindowColorController>();
        var gear = new List<float>();
        NewGearShifter.Instance.OnShiftingGearHandler += gear.Add;
        // Each hold sounds the horn a clip (1 s) after another, the second pressed while the first still sounds.
        TestGame.Play("hold Horn 2.5", "hold Horn 2.5", "tap SirenSwitch");
        // Two overlapping 2.5 s holds give at least 5 horn plays.
        Assert.True(TestGame.Sounds.Count(s => s == "DPFF_SFX_TruckHorn") >= 5);
        // After the first tap the siren is off and the window colours are disabled; the second tap
        // turns both on.
        Assert.False(siren.isPlaying);
        Assert.False(windows.enabled);
        TestGame.Play("tap SirenSwitch", "tap Toy", "drag GearShifter Toy");
        Assert.True(siren.isPlaying);
        Assert.True(windows.enabled);
        Assert.Equal("ToySwing", EngineHost.PlayingAnimation(GameObject.Find("Toy").GetComponent<Animation>()));
        // Dragging the gear stick onto the toy leaves it at 40° and makes the shift handler report
        // 1.
        Assert.Equal(40f, GameObject.Find("GearStick").transform.eulerAngles.z, 1);
        Assert.Equal(1f, gear.Last(), 2);
    }

    [Fact]
    public void TheOpenCrossingsLightsCloseAsTheTruckComes()
    {
        var lights = new List<Animation>();
        TrainTrackPiece_OpenToClose crossing = null;
        TestGame.Build(() =>
        {
            lights.Add(Scenes.Obj("light").AddComponent<Animation>());
            lights[0].AddClip(EngineHost.AnimClip("Close", 2f), "Close");
            crossing = Scenes.Add<TrainTrackPiece_OpenToClose>(Scenes.Obj("crossing"), "trafficLights", lights, "soundPosition", lights[0].transform);
        });
        // Held open (the first frame of "Close") until the truck comes, then closing.
        TestGame.Play("wait 1");
        Assert.Equal(0f, lights[0]["Close"].time);
        // TryTriggerEvent stands in for the truck reaching the crossing.
        crossing.TryTriggerEvent();
        TestGame.Play("wait 1");
        // One second after the trigger, "Close" has played about halfway through its 2 s.
        Assert.Equal(1f, lights[0]["Close"].time, 1);
    }

    [Fact]
    public void TheGearStickFollowsItsFingerWhenAnEarlierFingerLifts()
    {
        LoadRoad();
        Vector2 stick = Commands.ScreenPoint("GearShifter").Value, toy = Commands.ScreenPoint("Toy").Value;
        // A second finger takes the stick while the first, elsewhere, lifts; the stick follows the second to the toy.
        Touch first = new Touch { fingerId = 0, position = new Vector2(5f, 5f), phase = TouchPhase.Began };
        // Finger 0 goes down at (5, 5), away from any control.
        EngineHost.SetTouches(first);
        EngineHost.Step(Commands.Frame);
        first.phase = TouchPhase.Stationary;
        // Finger 1 begins on the stick while finger 0 stays down.
        EngineHost.SetTouches(first, new Touch { fingerId = 1, position = stick, phase = TouchPhase.Began });
        EngineHost.Step(Commands.Frame);
        // Finger 0 lifts in the same frame that finger 1 moves to the toy, so finger ids must be
        // tracked rather than touch order.
        first.phase = TouchPhase.Ended;
        EngineHost.SetTouches(first, new Touch { fingerId = 1, position = toy, phase = TouchPhase.Moved });
        TestGame.Play("wait 1");
        Assert.Equal(40f, GameObject.Find("GearStick").transform.eulerAngles.z, 1);
    }

    [Fact]
    public void EachLoadPicksAnotherLevelThanTheLastOne()
    {
        string previous = null;
        // Only consecutive loads are compared, so a level may come back after another one.
        for (int i = 0; i < 4; i++)
        {
            LoadRoad();
            string level = Object.FindObjectOfType<RoadLevel>().name;
            Assert.NotEqual(previous, level);
            previous = level;
        }
    }

    [Fact]
    public void TheSirenFadesBetweenItsOwnColours()
    {
        LoadRoad();
        var colours = new List<Color>();
        // Over 3 s the siren must report both of its own colours and never plain Color.red.
        Siren.Instance.OnSirentEventHandler += colours.Add;
        TestGame.Play("wait 3");
        Assert.Contains(colours, c => c == Siren.Instance.blueColor);
        Assert.Contains(colours, c => c == Siren.Instance.redColor);
        Assert.DoesNotContain(colours, c => c == Color.red);
    }
}
