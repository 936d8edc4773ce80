/*
 * Each test gets a fresh instance, so the constructor redirects console output to a StringWriter
 * and loads GameScene anew. Sounds and scene loads can then be checked as printed lines. Engine,
 * Input and Console are static, so the assembly attribute turns off parallel runs, keeping two
 * tests from driving one shared scene. Play sends host commands through Program.Command. Until
 * steps 0.02-second frames until a condition holds or a time budget runs out. The remaining
 * helpers look objects up by name in Engine.objects.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds GameScene through the example's builder and drives it with the host's commands.
/// </summary>
public class GameTests
{
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Output is captured before the load, so the "scene GameScene" line is recorded too.
        Console.SetOut(output);
        Scenes.Register();
        // A test that pressed Escape leaves the static quit flag set, which would stop the next
        // one.
        Engine.quit = false;
        Engine.Load("GameScene");
    }

    static void Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Command(command);
        }
    }

    static void Until(Func<bool> done, float seconds)
    {
        // The condition is checked before each frame, and a budget of 10 seconds allows about 500
        // frames.
        for (float time = 0f; time < seconds && !done(); time += 0.02f)
        {
            Play("wait 0.02");
        }
    }

    static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);

    static T Get<T>(string name) => Find(name).GetComponent<T>();

    static Vector3 Position(string name) => Find(name).transform.position;

    /// <summary>
    /// Positions are compared within 0.01 rather than exactly.
    /// </summary>
    static bool Near(Vector3 position, string name) => Vector3.Distance(position, Position(name)) < 0.01f;

    static float Meter => Get<GameManager>("GameManager").fillAmount;

    /// <summary>
    /// MoveTo("Kid9", 1.5f) places the ghost 1.5 to the right of the kid: that is beyond the 0.9 of
    /// touching radii but within the 2.4 scream reach.
    /// </summary>
    static string MoveTo(string name, float offset = 0f) => FormattableString.Invariant($"move {Position(name).x + offset} {Position(name).y}");

    [Fact]
    public void SpaceOpensControlThenTheGame()
    {
        // Run re-registers and loads Title; the single "key Space" step moves it to Control at the
        // end of the frame, and then input runs out.
        Program.Run(new StringReader("key Space"));
        Assert.Equal("Control", Engine.scene);
        Play("key Space");
        Assert.Equal("GameScene", Engine.scene);
    }

    [Fact]
    public void MeterShowsTheFillAndQuitKeyQuits()
    {
        Get<GameManager>("GameManager").fillAmount = 0.7f;
        // One frame lets the manager copy its fill into the meter image.
        Play("wait 0.02");
        Assert.Equal(0.7f, Get<Image>("Meter").fillAmount);
        Play("key Escape");
        Assert.True(Engine.quit);
    }

    [Theory]
    [InlineData(1f, "WinScreen", false)]
    [InlineData(0f, "LoseScreen", true)]
    public void MeterAtEitherEndShowsItsScreenAndReloadsTheScene(float fill, string screen, bool loseSound)
    {
        GameObject manager = Find("GameManager");
        manager.GetComponent<GameManager>().fillAmount = fill;
        // This is 5 frames.
        Play("wait 0.1");
        Assert.True(Find(screen).activeSelf);
        // The count is of exact "sound Lose" lines: one when losing, none when winning.
        Assert.Equal(loseSound ? 1 : 0, output.ToString().Split('\n').Count(line => line.Trim() == "sound Lose"));
        // After 2.1 more seconds the scene has reloaded, so the manager is a new object, the
        // screen is hidden again and the meter is back at the builder's 0.5.
        Play("wait 2.1");
        Assert.NotSame(manager, Find("GameManager"));
        Assert.False(Find(screen).activeSelf);
        Assert.Equal(0.5f, Meter);
    }

    [Fact]
    public void KidWalksToASpotOfItsRoomAndWaitsThere()
    {
        Patrol patrol = Get<Patrol>("Kid9");
        Until(() => patrol.spotsChecked == 1, 10f);
        Vector3 spot = Position("Kid9");
        Assert.Contains(Enumerable.Range(0, 5), i => Near(spot, "Spot" + i));
        // 0.9 seconds is just under the kid's waitTime of 1.
        Play("wait 0.9");
        Assert.Equal(spot, Position("Kid9"));
        Assert.Equal(1, patrol.spotsChecked);
    }

    [Fact]
    public void KidLeavesItsRoomAfterDestinationMaxArrivals()
    {
        Patrol patrol = Get<Patrol>("Kid9");
        Until(() => patrol.room[1], 60f);
        Assert.Equal(new[] { false, true, false }, patrol.room);
        Assert.True(Near(Position("Kid9"), "Area1"));
        Assert.Equal(0, patrol.spotsChecked);
        Assert.True(patrol.patrolling);
    }

    [Fact]
    public void KidLeavesRoom2BackIntoArea1()
    {
        Patrol patrol = Get<Patrol>("Kid10");
        // One frame first lets the kid's Start run, so it can't overwrite the count set next.
        Play("wait 0.02");
        // Setting the count to destinationMax skips the patrol arrivals before the kid leaves.
        patrol.spotsChecked = patrol.destinationMax;
        Until(() => patrol.room[2], 20f);
        Assert.True(Near(Position("Kid10"), "Area2"));
        patrol.spotsChecked = patrol.destinationMax;
        Until(() => patrol.room[1], 20f);
        Assert.Equal(new[] { false, true, false }, patrol.room);
        Assert.True(Near(Position("Kid10"), "Area1"));
    }

    [Fact]
    public void RoomHandsTheEnteringKidItsDestinations()
    {
        // One frame lets the room triggers fire on the kids standing at their centres.
        Play("wait 0.02");
        Assert.Same(Get<Rooms>("Room0").destinations, Get<Patrol>("Kid9").destinations);
        Assert.Same(Get<Rooms>("Room1").destinations, Get<Patrol>("Kid10").destinations);
    }

    [Theory]
    [InlineData("Doll")]
    [InlineData("Bear")]
    public void TouchingAToyPossessesItUntilDollTimeIsOver(string toy)
    {
        // The move alone does nothing until the next step's physics pass sees the overlap.
        Play(MoveTo(toy), "wait 0.02");
        Assert.Equal(toy, Get<SpriteRenderer>("Ghost").sprite.name);
        Assert.True(Find("DollRadius").activeSelf);
        Assert.False(Find("Outline").activeSelf);
        Assert.Contains("sound Poof", output.ToString());
        // 5.1 seconds passes DollTime 5.
        Play("wait 5.1");
        Assert.Equal("Ghost", Get<SpriteRenderer>("Ghost").sprite.name);
        Assert.False(Find("DollRadius").activeSelf);
        Assert.True(Find("Outline").activeSelf);
    }

    [Fact]
    public void DollRadiusMakesLayer9SuspiciousAndScaresLayer10()
    {
        // Two frames are needed because pairs are tested in build order. The kid–DollRadius pairs
        // come before the ghost–Doll pair, so a radius switched on in the first frame is only seen
        // in the second.
        Play(MoveTo("Doll"), "wait 0.04");
        Assert.True(Get<Suspicious>("Kid9").isSuspicious);
        Assert.False(Get<Scared>("Kid9").isScared);
        Assert.True(Get<Scared>("Kid10").isScared);
        // The meter falls 0.1 from its starting 0.5.
        Assert.Equal(0.4f, Meter, 0.001f);
    }

    [Fact]
    public void KnockInTheKnockSpotScaresLayer9AndMakesLayer10Suspicious()
    {
        // One button step is enough, because physics runs before Update. The KnockSpot entry
        // switches Knocking on, and its Update then sees Fire1 in that same frame; the next frame
        // the radius meets the kids.
        Play(MoveTo("KnockSpot"), "button Fire1", "wait 0.02");
        Assert.True(Get<Scared>("Kid9").isScared);
        Assert.True(Get<Suspicious>("Kid10").isSuspicious);
        Assert.False(Get<Scared>("Kid10").isScared);
        Assert.Equal(0.4f, Meter, 0.001f);
    }

    [Fact]
    public void Fire1OutsideEveryKnockSpotDoesNotKnock()
    {
        // After the ghost leaves the spot, Fire1 finds Knocking switched off again.
        Play(MoveTo("KnockSpot"), "wait 0.02", "move 5 14", "button Fire1", "wait 0.02");
        Assert.DoesNotContain("sound Knock", output.ToString());
        Assert.False(Get<Scared>("Kid9").isScared);
        Assert.Equal(0.5f, Meter);
    }

    [Fact]
    public void Fire1BesideTheFurnitureKnocksAndFlipsItOpenThenClosed()
    {
        // No wait is needed: the spot's trigger and Fire1 land in the same frame.
        Play(MoveTo("PushoverSpot"), "button Fire1");
        Assert.Equal("Open", Get<SpriteRenderer>("Wardrobe").sprite.name);
        Assert.Contains("sound Knock", output.ToString());
        Assert.Contains("sound Break", output.ToString());
        Play("button Fire1");
        Assert.Equal("Closed", Get<SpriteRenderer>("Wardrobe").sprite.name);
    }

    [Fact]
    public void ScaredKidStopsUntilVulnerableTimeIsOver()
    {
        // 4.9 seconds stays under vulnerableTime 5, and the 0.2 that follows passes it.
        Play(MoveTo("KnockSpot"), "button Fire1", "wait 0.02");
        Vector3 stopped = Position("Kid9");
        Play("wait 4.9");
        Assert.Equal(stopped, Position("Kid9"));
        Assert.True(Find("Kid9ScaredIcon").activeSelf);
        Play("wait 0.2");
        Assert.False(Get<Scared>("Kid9").isScared);
        Assert.False(Find("Kid9ScaredIcon").activeSelf);
        Assert.True(Get<Patrol>("Kid9").enabled);
    }

    [Fact]
    public void KidThatBumpsIntoTheGhostGrowsSuspiciousForSusTime()
    {
        // Ghost and kid are both solid, so this is a collision rather than a trigger.
        Play(MoveTo("Kid10"), "wait 0.02");
        Assert.True(Get<Suspicious>("Kid10").isSuspicious);
        Assert.True(Find("Kid10SuspiciousIcon").activeSelf);
        Assert.Equal(0.4f, Meter, 0.001f);
        Vector3 stopped = Position("Kid10");
        // The ghost moves away so no new bump restarts the timer; 2.9 seconds stays under susTime
        // 3.
        Play("move 5 14", "wait 2.9");
        Assert.Equal(stopped, Position("Kid10"));
        Play("wait 0.2");
        Assert.False(Get<Suspicious>("Kid10").isSuspicious);
    }

    [Fact]
    public void BumpingAScaredOrAlreadySuspiciousKidCostsNothing()
    {
        // 0.2 seconds outlasts the knock radius's 0.1-second showing.
        Play(MoveTo("KnockSpot"), "button Fire1", "wait 0.2");
        Play(MoveTo("Kid9"), "wait 0.02", MoveTo("Kid10"), "wait 0.02");
        Assert.False(Get<Suspicious>("Kid9").isSuspicious);
        Assert.Equal(0.4f, Meter, 0.001f);
    }

    [Fact]
    public void ScreamAtAScaredKidFillsTheMeterAtMostOnceIn2Point1Seconds()
    {
        Play(MoveTo("KnockSpot"), "button Fire1", "wait 0.1", MoveTo("Kid9", 1.5f), "wait 0.02", "button Fire2");
        Assert.Equal(0.6f, Meter, 0.001f);
        // The kid's scream is printed a few frames after Fire2.
        Play("wait 0.12");
        Assert.Contains("sound KidScream", output.ToString());
        // A second scream within 2.1 seconds leaves the meter unchanged.
        Play("button Fire2");
        Assert.Equal(0.6f, Meter, 0.001f);
        Play("wait 2.1", "button Fire2");
        Assert.Equal(0.8f, Meter, 0.001f);
        // With the ghost moved out of range, Fire2 no longer reaches the kid.
        Play("wait 2.2", "move 5 14", "wait 0.02", "button Fire2");
        Assert.Equal(0.8f, Meter, 0.001f);
    }

    [Fact]
    public void ObjectThatTheGhostTouchesTurnsOff()
    {
        Play(MoveTo("Lamp"), "wait 0.02");
        Assert.False(Find("Lamp").activeSelf);
    }
}
