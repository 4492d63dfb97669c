/*
 * Plays single missions, picked by number through Begin, by driving the car to named objects,
 * moving other actors, waiting and tapping. It then checks the star result, failure, instructions,
 * the arrow target, the countdown, bars and components. The private helpers wrap the scene lookups
 * that these checks share. Begin can be called again within one test to play a fresh run of a
 * mission.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Xunit;

public class MissionTests : Game {
    /// <summary>
    /// InvariantCulture keeps the decimal point a dot whatever the machine's locale is. The object
    /// name goes last, after the three coordinates.
    /// </summary>
    static void Move(string name, Vector3 to) {
        Run(string.Format(CultureInfo.InvariantCulture, "move {0} {1} {2} {3}", to.x, to.y, to.z, name));
    }

    static Vector3 Position(string name) {
        return Find(name).transform.position;
    }

    /// <summary>
    /// Reads the bar image's fill amount, which Unity keeps between 0 and 1.
    /// </summary>
    static float Fill() {
        return Find("Bar/Fill").GetComponent<Image>().fillAmount;
    }

    static string Instruction() {
        return Text("Instruction/Text");
    }

    /// <summary>
    /// Returns the transform the guide arrow is currently pointed at.
    /// </summary>
    static Transform ArrowTarget() {
        return Find("Arrow").GetComponent<LookatTarget>().target;
    }

    /// <summary>
    /// Reports whether the named object's component of type T is enabled, not whether the object is
    /// active.
    /// </summary>
    static bool Enabled<T>(string name) where T : Behaviour {
        return Find(name).GetComponent<T>().enabled;
    }

    [Fact]
    public void TimedFinishStarsFollowTheTimeLeft() {
        // Finishing mission 19 at once earns 3 stars. Finishing mission 12 after 17 seconds earns
        // only 2.
        Begin(19);
        Run("drive finish", "wait 1");
        Assert.True(Shown("Mission complete/3 stars"));
        Begin(12);
        Run("wait 17", "drive finish", "wait 1");
        Assert.True(Shown("Mission complete/2 stars"));
    }

    [Fact]
    public void TimerCountsOnlyWhileTheMissionRuns() {
        Begin(1);
        var timer = Find("mission 1 environment").GetComponent<Timer>();
        Run("wait 10");
        // Ten seconds in, the countdown reads about 50.
        Assert.InRange(timer.CountDown, 49.9f, 50.1f);
        // A five-second pause leaves the countdown unchanged.
        Run("tap Pause_Resume", "wait 5", "tap Pause_Resume");
        Assert.InRange(timer.CountDown, 49.9f, 50.1f);
        Run("drive finish", "wait 5");
        // The countdown is read after the finish and a further five-second wait.
        Assert.InRange(timer.CountDown, 43.9f, 45.1f);
        Assert.True(Shown("Mission complete"));
    }

    [Fact]
    public void CheckpointsOneAtATimeCountAndRetargetTheArrow() {
        Begin(2);
        Assert.True(Shown("checkpoint 1"));
        Assert.False(Shown("checkpoint 2"));
        // Mission 2 shows one checkpoint at a time. Reaching it hides it, moves the arrow to the
        // next one and raises the counter.
        Run("drive checkpoint 1");
        Assert.False(Shown("checkpoint 1"));
        Assert.Equal("checkpoint 2", ArrowTarget().name);
        Assert.Equal("1", Text("Checkpoints/Value"));
        for (var k = 2; k <= 10; k++) {
            Run("drive checkpoint " + k);
        }
        Assert.Equal("10", Text("Checkpoints/Value"));
        Run("drive finish", "wait 1");
        Assert.True(Shown("Mission complete/3 stars"));
        // In mission 15 the second checkpoint stays hidden, and going straight to the finish earns
        // just 1 star.
        Begin(15);
        Assert.False(Shown("checkpoint 2"));
        Run("drive finish", "wait 1");
        Assert.True(Shown("Mission complete/1 star"));
    }

    [Fact]
    public void AllTenCheckpointsThenTheDestination() {
        Begin(9);
        // Mission 9 shows all ten checkpoints at once, and the arrow stays hidden until every one
        // has been reached.
        Assert.True(Enumerable.Range(1, 10).All(k => Shown("checkpoint " + k)));
        Assert.False(Shown("Arrow"));
        for (var k = 1; k <= 10; k++) {
            Run("drive checkpoint " + k);
        }
        Assert.Equal("Now reach the destination. ", Instruction());
        Assert.True(Shown("Arrow"));
        Run("drive finish", "wait 1");
        Assert.True(Shown("Mission complete/3 stars"));
    }

    [Fact]
    public void BallsOneAtATimeUntilTheLast() {
        Begin(16);
        var env = Find("mission 16 environment").transform;
        // The ball starts at point 1. Each pickup plays a sound and moves it on to the next point.
        Assert.Equal(Position("point 1"), Position("ball"));
        Run("drive ball", "wait 0.1");
        Assert.Contains("sound: pickup", output.ToString());
        Assert.Equal(Position("point 2"), Position("ball"));
        // The ball stays a child of the mission environment and remains the arrow's target as it
        // moves.
        Assert.Equal(env, Find("ball").transform.parent);
        Assert.Equal(Find("ball").transform, ArrowTarget());
        // Four more pickups, five in all, complete the mission.
        for (var k = 2; k <= 5; k++) {
            Run("drive ball");
        }
        Assert.True(Shown("Mission complete/3 stars"));
    }

    [Fact]
    public void FollowingFailsPastFiftyAndScoresTheMaxDistance() {
        Begin(3);
        // In mission 3 the opponent follows a spline once the start is reached, and the distance
        // display appears.
        Run("drive start");
        Assert.True(Enabled<SWS.splineMove>("opponent"));
        Assert.True(Shown("Distance"));
        var ahead = (Position("finish") - Position("start")).normalized;
        // The loop keeps placing the opponent 35 units ahead along the start-to-finish direction
        // until the car is within 40 of the finish. The recorded maximum distance is 34, and that
        // earns 2 stars.
        while (Vector3.Distance(Car().position, Position("finish")) > 40) {
            Move("opponent", Car().position + ahead * 35);
            Run("drive opponent");
        }
        Run("drive finish", "wait 1");
        Assert.Equal("34", Text("Max distance/Value"));
        Assert.True(Shown("Mission complete/2 stars"));
        // In mission 4 the opponent is AI-driven. Putting it 60 units away fails the mission and
        // stops the car's engine.
        Begin(4);
        Run("drive start");
        Assert.True(Enabled<RCC_CarControllerV3>("opponent") && Enabled<RCC_AICarController>("opponent"));
        Move("opponent", Car().position + new Vector3(60, 0, 0));
        Run("wait 0.1");
        Assert.True(Shown("Mission failed"));
        Assert.False(Car().GetComponent<RCC_CarControllerV3>().engineRunning);
    }

    [Fact]
    public void RaceRivalsAheadCostStarsAndThreeFail() {
        Begin(5);
        Run("drive start");
        Assert.True(Enabled<RCC_AICarController>("rival 3"));
        // One rival at the finish ahead of the player costs a star. All three there fail the race.
        Move("rival 1", Position("finish"));
        Run("drive finish", "wait 1");
        Assert.True(Shown("Mission complete/2 stars"));
        Begin(5);
        Run("drive start");
        foreach (var rival in new[] { "rival 1", "rival 2", "rival 3" }) {
            Move(rival, Position("finish"));
        }
        Run("wait 0.1");
        Assert.True(Shown("Mission failed"));
    }

    [Fact]
    public void EscapeFromTheChaser() {
        Begin(6);
        Assert.False(Shown("Arrow"));
        Run("drive start", "wait 3");
        // After three seconds of the chase, the bar is between 10% and 20% full.
        Assert.InRange(Fill(), 0.1f, 0.2f);
        // Moving the chaser 150 units away counts as an escape, which switches the instruction and
        // points the arrow at EndPoint.
        Move("opponent", Car().position + new Vector3(150, 0, 0));
        Run("wait 0.1");
        Assert.Equal("Now go to safe place ", Instruction());
        Assert.Equal("EndPoint", ArrowTarget().name);
        Run("drive EndPoint", "wait 1");
        Assert.True(Shown("Mission complete/3 stars"));
        Begin(6);
        // Not escaping within eleven seconds fails the mission.
        Run("drive start", "wait 11");
        Assert.True(Shown("Mission failed"));
    }

    [Fact]
    public void StopForThePoliceThenRun() {
        Begin(20);
        Assert.False(Shown("police/lights"));
        // Stopping at the police stops the engine, switches on the lights and changes the
        // instruction.
        Run("drive police stop");
        Assert.False(Car().GetComponent<RCC_CarControllerV3>().engineRunning);
        Assert.Equal("Run from Police ", Instruction());
        Assert.True(Shown("police/lights"));
        var timer = Find("mission 20 environment").GetComponent<Timer>();
        var left = timer.CountDown;
        // For about two seconds the countdown is frozen. After that the engine is running again
        // and the bar is shown.
        Run("wait 2.1");
        Assert.Equal(left, timer.CountDown);
        Assert.True(Car().GetComponent<RCC_CarControllerV3>().engineRunning);
        Assert.True(Shown("Bar"));
        Move("police", Car().position + new Vector3(250, 0, 0));
        Run("wait 0.1");
        Assert.Equal("Now go to safe place ", Instruction());
        Assert.Equal("EndPoint", ArrowTarget().name);
        Run("drive EndPoint", "wait 1");
        Assert.True(Shown("Mission complete/3 stars"));
        // After completion, LastMissionplayed is saved as 0.
        Assert.Equal("0", Saved("LastMissionplayed"));
    }

    [Fact]
    public void StayingCloseFillsTheBarAndFarFails() {
        Begin(10);
        Run("drive start", "wait 2");
        // In mission 10 the opponent is AI-driven two seconds after the start. Staying with it for
        // 17 more seconds earns 3 stars.
        Assert.True(Enabled<RCC_AICarController>("opponent"));
        Run("wait 17");
        Assert.True(Shown("Mission complete/3 stars"));
        Begin(13);
        Run("drive start");
        // In mission 13, an opponent 200 units away fails the mission.
        Move("opponent", Car().position + new Vector3(200, 0, 0));
        Run("wait 0.1");
        Assert.True(Shown("Mission failed"));
    }

    [Fact]
    public void TargetThenBackToThePlace() {
        Begin(17);
        Assert.False(Shown("opponent"));
        // Reaching the target reveals the opponent and changes the instruction. Two seconds later
        // the engine runs, the arrow points at place and the opponent's AI is on.
        Run("drive target");
        Assert.Equal("Now go back to place ", Instruction());
        Assert.True(Shown("opponent"));
        Run("wait 2");
        Assert.True(Car().GetComponent<RCC_CarControllerV3>().engineRunning);
        Assert.Equal("place", ArrowTarget().name);
        Assert.True(Enabled<RCC_AICarController>("opponent"));
        Run("drive place", "wait 1");
        Assert.True(Shown("Mission complete/3 stars"));
    }

    [Fact]
    public void HelicopterRotorsWreckAndCleanUp() {
        Begin(18);
        var rotor = Find("main rotor").transform.eulerAngles.y;
        Run("wait 0.1");
        // The main rotor's angle changes within 0.1 seconds, so it spins before the mission
        // starts.
        Assert.NotEqual(rotor, Find("main rotor").transform.eulerAngles.y);
        Run("drive start");
        Assert.True(Enabled<SWS.splineMove>("helicopter"));
        // Hitting the helicopter body shows the wreck and stops the helicopter's spline movement.
        Run("drive heli body");
        var wreck = Find("wreck");
        Assert.True(wreck.activeInHierarchy);
        Assert.False(Enabled<SWS.splineMove>("helicopter"));
        Run("wait 1");
        // A second later the wreck sits higher than the helicopter body.
        Assert.True(wreck.transform.position.y > Position("heli body").y);
        Assert.True(Shown("Mission complete/3 stars"));
        Run("tap Continue");
        // Unity's overloaded equality makes a destroyed object equal null, so this checks that
        // Continue destroyed the wreck.
        Assert.True(wreck == null);
    }
}
