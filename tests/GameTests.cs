/*
 * Drives the game end to end: each test boots a fresh host, feeds it newline-separated command
 * scripts through Host.Run, and checks three things: the console text, the screen dump from
 * Host.Look, and the live objects and singletons. The scripts are cut out of README.md's text
 * blocks by their heading, so the README's commands are checked against the game's behaviour.
 * Output is captured by swapping Console.Out and the game state is static, which is why the
 * assembly attribute turns off parallel test runs. Many tests call game methods such as NextDay or
 * PickupFood directly to skip ahead instead of playing every step.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game as the example host joins it, on the commands that README.md gives.</summary>
public class GameTests
{
    /// <summary>
    /// Splitting on the opening fence plus "# " leaves, in each piece after the first, a heading
    /// line, the block's commands, the closing fence and any prose that follows.
    /// </summary>
    static readonly string[] Readme = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "README.md")).Split("```text\n# ");
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // xUnit builds a new instance for each test, so every test gets its own writer and a
        // freshly booted game.
        Console.SetOut(output);
        Host.Boot();
    }

    /// <summary>
    /// Picks the first piece whose heading starts with the title, a prefix match, then cuts at the
    /// closing fence and drops the heading line; "a whole day\nc1\nc2\n```" gives ["c1", "c2", ""],
    /// the last entry being the empty text after the final newline.
    /// </summary>
    static string[] Block(string title) => Readme.First(b => b.StartsWith(title)).Split("```")[0].Split('\n').Skip(1).ToArray();
    /// <summary>
    /// The trailing newline lets the result be followed directly by more commands, as in Start +
    /// "hold W 0.2"; Lines("the ending", 2, 3) takes that block's third to fifth commands.
    /// </summary>
    static string Lines(string title, int from, int count) => string.Join("\n", Block(title).Skip(from).Take(count)) + "\n";
    static string Day(int count) => Lines("a whole day", 0, count);
    static readonly string Start = Lines("start", 0, 2);

    string Play(string commands)
    {
        // Clearing first makes the returned text hold only this run's output, so DoesNotContain
        // checks cannot match lines from earlier runs.
        output.GetStringBuilder().Clear();
        Host.Run(commands);
        return output.ToString();
    }

    /// <summary>
    /// Read again on every use, so each assertion sees the screen after the latest Play.
    /// </summary>
    static string Screen => Host.Look();
    static Vector3 Body => PLAYER.instance.playerT.position;
    static T Find<T>() where T : Component => UnityEngine.Object.FindObjectOfType<T>();
    static T[] FindAll<T>() where T : Component => UnityEngine.Object.FindObjectsOfType<T>();
    /// <summary>
    /// Needs an Interactable on the object or on an active child; an inactive object, or one
    /// without it, makes GetComponentInChildren return null and the test throw.
    /// </summary>
    static bool Allowed(Component c) => c.GetComponentInChildren<Interactable>().allowed;

    [Fact]
    public void StartFadesOutThenTheIntroHandsThePlayerOver()
    {
        Assert.Contains("Start\n", Screen);
        Assert.DoesNotContain("crosshair", Screen);
        Play("click Start\nwait 1");
        Assert.Contains("[FADE 1]", Screen);
        // Walking during the intro must leave the body at z 0, so W is ignored until the intro
        // hands over.
        Play("wait 5\nhold W 1");
        Assert.Equal(0f, Body.z, 3);
        Assert.Contains("[WAITER_OVERLAY 0.2]", Screen);
        Play("wait 5");
        Assert.Contains("[overlay_title 1]", Screen);
        Play("wait 5");
        Assert.Contains("Use W,A,S,D to walk.", Screen);
        Assert.Contains("[FADE 0]", Screen);
        Assert.Equal("Resume", GAME.instance.startbuttonText.text);
        Play("hold W 0.2");
        // Starting from z 0, passing z 2 within 0.2 s takes more than 10 units a second, so
        // walking is now live.
        Assert.True(Body.z > 2);
    }

    [Fact]
    public void MouseTurnsKeysWalkAndSpaceJumpsTwice()
    {
        Play(Start + "mouse 90 100");
        Assert.Contains("yaw 90 pitch 80", Screen);
        Assert.DoesNotContain("footstep", Play("mouse 0 -80\nwait 1"));
        Assert.Contains("sound footstep_", Play("hold W 0.5\nwait 0.1"));
        // The 90 of yaw turns W toward +x, which is why x carries the distance: 6 after the walk,
        // 9 after the Shift run.
        Assert.Equal(6f, Body.x, 1);
        Play("hold W+LeftShift 0.5\nwait 0.1");
        Assert.Equal(9f, Body.x, 1);
        Play("key Space\nwait 0.2\nkey Space\nwait 0.2");
        Assert.True(Body.y > 2.6f, "the second jump rises above the first one's top");
        Play("wait 2");
        // The stub controller clamps y to exactly 0 on landing, so the exact comparison holds once
        // both jumps are over.
        Assert.Equal(0f, Body.y);
    }

    [Fact]
    public void InteractNeedsAnAllowedTargetAndEmptyHands()
    {
        Play(Start + "mouse 135 0\nhold W 0.2");
        Assert.Contains("[crosshair_interact 1]\n[crosshair_illegal 1]", Screen);
        Play("interact");
        Assert.Contains("You can't do that now.", Screen);
        Play("wait 2.1");
        Assert.DoesNotContain("You can't", Screen);
        Assert.Contains("[FADE 0]", Screen);
        // Backing out and turning from yaw 135 to 45 brings the player to the computer, which the
        // next interact switches, as "mouse 45 0" does in ComputerSwitchesBetweenTheSiteAndOff.
        Play("hold S 0.2\nmouse -90 0\nhold W 0.2");
        Assert.DoesNotContain("illegal", Screen);
        Assert.Contains("computer_switch", Play("interact"));
        // Picking up food directly fills the hands, so the same target must now show as illegal
        // and the switch sound must not play.
        PLAYER.instance.PickupChoppedFood();
        string carrying = Play("wait 0.02\nlook\ninteract");
        Assert.Contains("[crosshair_illegal 1]", carrying);
        Assert.DoesNotContain("computer_switch", carrying);
    }

    [Fact]
    public void BedRefusesBeforeTheDayIsDone()
    {
        Play(Start);
        // TrySleep is called on day 0 before any meal; 11 s later the player can walk and the day
        // counter is still 0, so the bed refused.
        Find<Bed>().TrySleep();
        Play("wait 11\nhold W 0.2");
        Assert.Contains("[FADE 0]", Screen);
        Assert.True(Body.z > 2);
        Assert.Equal(0, DAY_MANAGER.instance.currentDay);
    }

    [Fact]
    public void FridgeOpensOnInteractAndClosesFarAway()
    {
        Play(Start + "hold W 0.2");
        Assert.Contains("sound fridge_open", Play("interact"));
        Assert.Contains("open", fridge.instance.GetComponent<Animator>().triggers);
        Assert.Contains("looking at food_0", Screen);
        // Backing away for 0.1 s is not yet far enough to close the fridge; another 0.2 s is.
        Assert.DoesNotContain("fridge_close", Play("hold S 0.1"));
        Assert.Contains("sound fridge_close", Play("hold S 0.2"));
    }

    [Fact]
    public void TakenFoodShowsItsIconAndLocksTheFridgeAndTheFood()
    {
        // Day(n) plays the first n commands of the whole-day block; 3 of them end with the raw
        // food in hand.
        Play(Start + Day(3));
        Assert.Contains("[icon_food 1]", Screen);
        Assert.False(Allowed(fridge.instance));
        Assert.All(FindAll<Food>(), f => Assert.False(Allowed(f)));
    }

    [Fact]
    public void CounterTakesTheFoodAndChopsIt()
    {
        Play(Start + Day(6));
        Assert.DoesNotContain("icon_food", Screen);
        Assert.Contains("looking at food_onCounter", Screen);
        Assert.Contains("sound chop", Play("interact"));
        Assert.Equal(10f, Find<Counter>().knifeTransform.eulerAngles.z, 2);
        Play("interact");
        Assert.Contains("[icon_food_chopped 1]", Screen);
    }

    [Fact]
    public void StoveCooksForFifteenSecondsThenRings()
    {
        Play(Start + Day(11));
        Assert.True(Find<Stove>().smokeSystem.isPlaying);
        Material cooking = FindAll<Renderer>().First(r => r.name == "food_onStove_mesh").material;
        Play("wait 7.3");
        // Precision 1 rounds both sides to one decimal, so _cooked must lie between 0.45 and 0.55
        // after 7.3 s.
        Assert.Equal(0.5f, cooking.GetFloat("_cooked"), 1);
        // The waits add up to 14.6 s with no ding and then to 14.9 s with one, so the timer rings
        // within that last 0.3 s, counted from the end of Day(11).
        Assert.DoesNotContain("timer_ding", Play("wait 7.3"));
        Assert.Contains("sound timer_ding", Play("wait 0.3"));
        Assert.Contains("looking at food_cooked", Screen);
        Play("interact");
        Assert.Contains("[icon_food_cooked 1]", Screen);
    }

    [Fact]
    public void CounterAndStoveTakeOneFoodADay()
    {
        Play(Start + Day(13));
        // Retrieving food here must leave hasFood false; the held items are then swapped by direct
        // calls, so the counter and the stove are offered a second food.
        FindAll<Food>()[0].Retrieve();
        Assert.False(PLAYER.instance.hasFood);
        PLAYER.instance.LoseCookedFood();
        PLAYER.instance.PickupChoppedFood();
        Play("wait 0.1");
        Assert.True(PLAYER.instance.hasChoppedFood);
        PLAYER.instance.LoseChoppedFood();
        PLAYER.instance.PickupFood();
        Play("hold S 0.2\nmouse -90 0\nhold W 0.2");
        Assert.True(PLAYER.instance.hasFood);
    }

    [Fact]
    public void TableServesTheFoodWhichIsEatenAndTheBedUnlocks()
    {
        Play(Start + Day(16));
        Assert.DoesNotContain("icon_food_cooked", Screen);
        Assert.Contains("sound eat", Play("wait 3.5"));
        Assert.Contains("Go to bed.", Screen);
        Assert.True(Allowed(Find<Bed>()));
    }

    [Fact]
    public void SleepingFadesOutAndStartsTheNextDay()
    {
        // While the screen is black, holding S must leave the body at x 1.7, and the day only
        // turns over during the next 3.9 s.
        Play(Start + Day(21) + "wait 6\nhold S 0.2");
        Assert.Contains("[FADE 1]", Screen);
        Assert.Equal(1.7f, Body.x, 2);
        Assert.Equal(0, DAY_MANAGER.instance.currentDay);
        Play("wait 3.9");
        Assert.Equal(1, DAY_MANAGER.instance.currentDay);
        Play("wait 2");
        Assert.Contains("Do it again.", Screen);
        Assert.True(Allowed(fridge.instance));
        Assert.All(FindAll<Food>(), f => Assert.True(Allowed(f)));
        Assert.False(Find<Counter>().hasFood || Find<Stove>().hasFood || Allowed(Find<Bed>()));
        Assert.False(PLAYER.instance.hasFood || PLAYER.instance.hasChoppedFood || PLAYER.instance.hasCookedFood);
    }

    [Fact]
    public void EachDayChangesTheHouse()
    {
        Play(Start);
        DAY_MANAGER days = DAY_MANAGER.instance;
        Computer computer = Find<Computer>();
        // NextDay is called straight away, skipping meal and bed; after each call the test checks
        // what that day index switches on.
        days.NextDay();
        Assert.Equal(1, computer.currentSite);
        Assert.True(days.days[1].postitGroup.activeSelf);
        days.NextDay();
        Assert.Equal("noise", days.days[2].turnToStatic[0].material.name);
        days.NextDay();
        Assert.Equal(2, computer.currentSite);
        Assert.True(MUSIC.instance.music_day1.activeSelf && !MUSIC.instance.music_day0.activeSelf);
        // On this day, playing Day(3) and backing away makes no fridge_close sound, and the fridge
        // is not allowed.
        Assert.DoesNotContain("fridge_close", Play(Day(3) + "hold S 0.5"));
        Assert.False(Allowed(fridge.instance));
        days.NextDay();
        Assert.True(Allowed(Find<Door>()) && days.reverbZone_nonEnd.activeSelf && days.days[4].postitGroup.activeSelf);
        days.NextDay();
        Assert.Equal(3, computer.currentSite);
        days.NextDay();
        Assert.True(GAME.instance.triggerEnding_openFoodRetrieval);
        Assert.False(days.reverbZone_nonEnd.activeSelf);
    }

    [Fact]
    public void ComputerSwitchesBetweenTheSiteAndOff()
    {
        Play(Start + "mouse 45 0\nhold W 0.2");
        Assert.Contains("sound computer_switch", Play("interact"));
        Assert.Contains("looking at Computer (website_0)", Screen);
        Play("interact");
        Assert.Contains("(screen_off)", Screen);
        Play("interact");
        DAY_MANAGER.instance.NextDay();
        // A NextDay while the screen is off keeps it off; the next switch-on shows the new day's
        // site.
        Assert.Contains("(screen_off)", Screen);
        Play("interact");
        Assert.Contains("(website_1)", Screen);
    }

    [Fact]
    public void DoorIsLockedUntilDayFour()
    {
        Play(Start + "mouse -135 0\nhold W 0.2\ninteract");
        Assert.Contains("You can't do that now.", Screen);
        for (int i = 0; i < 4; i++) { DAY_MANAGER.instance.NextDay(); }
        Assert.Contains("sound door_open", Play("interact"));
        Assert.DoesNotContain("looking at Door", Screen);
    }

    [Fact]
    public void ChairSeatsItsSitterAndOnlyThenSpaceStandsUp()
    {
        // Space away from a chair only jumps, leaving x at 0.
        Play(Start + "key Space\nwait 1");
        Assert.Equal(0f, Body.x, 2);
        Play("mouse -45 0\nhold W 0.2\nmouse 45 0\ninteract");
        // Sitting moves the body to the seat's exact place, compared through ToString.
        Assert.Equal(new Vector3(-1.7f, 0, 4.1f).ToString(), Body.ToString());
        Assert.Contains("Press Space to stand up.", Screen);
        Assert.All(FindAll<SitArea>(), c => Assert.False(Allowed(c)));
        Play("key Space");
        Assert.Equal(1.7f, Body.z, 2);
        Assert.DoesNotContain("stand up", Screen);
        Assert.All(FindAll<SitArea>(), c => Assert.True(Allowed(c)));
    }

    [Fact]
    public void DaySixEndsInTheShotAndTheGameRestarts()
    {
        Play(Start);
        // Each run of the full day block advances the counter by one, from 0 to 6.
        for (int day = 0; day < 6; day++) { Play(string.Join("\n", Block("a whole day"))); }
        Assert.Equal(6, DAY_MANAGER.instance.currentDay);
        Play(Lines("the ending", 0, 2));
        Assert.True(GAME.instance.waiter_sitting.activeSelf && PLAYER.instance.hasFood);
        Play(Lines("the ending", 2, 3));
        Assert.False(PLAYER.instance.hasFood);
        Play(Lines("the ending", 5, 1));
        Assert.Null(Find<Footsteps>());
        // The trailing space keeps "yaw 1" from matching larger yaws such as 10 or 180.
        Assert.Contains("yaw 1 ", Screen);
        // Escape is pressed during the ending, and GAME must stay unpaused.
        Assert.Contains("sound gun_cock", Play(Lines("the ending", 6, 1) + "key Escape"));
        Assert.Contains("[noise_overlay 1]", Screen);
        Assert.False(GAME.instance.paused);
        Play(Lines("the ending", 7, 1));
        Assert.Contains("Take the shot.", Screen);
        Assert.Contains("sound shot", Play(Lines("the ending", 9, 1)));
        Assert.Contains("[shot_flash 1]", Screen);
        Assert.DoesNotContain("crosshair", Screen);
        Assert.Equal("player_severedHead", Camera.main.transform.parent.name);
        Play(Lines("the ending", 10, 1));
        Assert.Contains("[FADE 1]", Screen);
        Assert.NotNull(FindAll<Camera>().FirstOrDefault(c => c.name == "credits_cam"));
        Assert.Equal("screen_off", Find<Computer>().screenRenderer.material.name);
        Play(Lines("the ending", 11, 1));
        // Compares an exact run of screen lines, so the order in which Host.Look lists these items
        // matters.
        Assert.Contains("[FADE 0]\n[WAITER_OVERLAY 0]\n[shot_flash 1]\nCredits", Screen);
        Play(Lines("the ending", 13, 1));
        Assert.Contains("Start\n", Screen);
        Assert.Equal(0, DAY_MANAGER.instance.currentDay);
    }

    [Fact]
    public void EscapePausesOnlyInPlay()
    {
        // Escape on the menu and 5 s into the intro must not pause; it only pauses after 13 s
        // more, once play has begun.
        Play("key Escape\nclick Start\nwait 5\nkey Escape");
        Assert.False(GAME.instance.paused);
        Play("wait 13\nkey Escape");
        Assert.True(GAME.instance.paused && Cursor.visible);
        Assert.Contains("Resume", Screen);
        Assert.DoesNotContain("crosshair", Screen);
        Play("click Start");
        Assert.Contains("crosshair_normal", Screen);
        Play("key Escape\nkey Escape");
        Assert.False(GAME.instance.paused || Cursor.visible);
        // FoodEaten unlocks the bed directly; using the target at yaw 135, which was refused in
        // InteractNeedsAnAllowedTargetAndEmptyHands, must then leave Escape without effect.
        DAY_MANAGER.instance.FoodEaten();
        Play("mouse 135 0\nhold W 0.2\ninteract\nkey Escape");
        Assert.False(GAME.instance.paused);
    }

    [Fact]
    public void OptionsPanelLocksTheOtherButtons()
    {
        Play("click Options");
        Assert.Contains("[optionsMenu 1]", Screen);
        // With options open, clicks on Start and MeetMe are ignored: no page opens and the screen
        // stays unfaded.
        Assert.DoesNotContain("open URL", Play("click Start\nclick MeetMe\nwait 1.5"));
        Assert.Contains("[FADE 0]", Screen);
        Play("click CloseOptions\nclick Start\nwait 1");
        Assert.DoesNotContain("optionsMenu", Screen);
        Assert.Contains("[FADE 1]", Screen);
    }

    [Fact]
    public void SettingsChangeTheViewTheLookAndTheVolume()
    {
        Play(Start + string.Join("\n", Block("the menu").Take(4)) + "\nmouse 10 10");
        Assert.Equal(90f, PLAYER.instance.playerCam.fieldOfView);
        Assert.Contains("yaw 20 pitch -20", Screen);
        Play("set sensitivity 1\nmouse 0 10");
        Assert.Contains("pitch -30", Screen);
        Assert.Contains("sound interact volume 0.025", Play("set volume 0.5\ninteract"));
    }

    [Fact]
    public void MeetMeOpensThePageAndExitFadesThenQuits()
    {
        Assert.Contains("open URL https://developer.example", Play("click MeetMe"));
        // Quit must come between 0.9 s and 1.1 s after Exit, once the fade has run.
        Play("click Exit\nwait 0.9");
        Assert.False(Engine.quit);
        Play("wait 0.2");
        Assert.True(Engine.quit);
        Assert.Contains("[FADE 1]", Screen);
    }

    [Fact]
    public void LeavingTheStartZoneBriefsOnce()
    {
        // Leaving, re-entering and leaving the start zone again must still give exactly one
        // briefing text.
        Play(Start + "wait 7\nhold W 0.2\nhold S 0.2\nhold W 0.2");
        Assert.Single(FindAll<Text>(), t => t.text == "Make breakfast.");
    }

    [Fact]
    public void PlanesCrossAndTheAmbienceRepeats()
    {
        string sounds = Play("wait 5.1");
        plane first = Find<plane>();
        Assert.InRange(first.transform.position.x, 59f, 60f);
        float x = first.transform.position.x;
        sounds += Play("wait 10");
        // 10 s later the plane is 70 units further toward -x, so it flies 7 units a second.
        Assert.Equal(x - 70, first.transform.position.x, 1);
        sounds += Play("wait 10");
        // The == overload counts a destroyed object as null, so this checks that the plane was
        // destroyed.
        Assert.True(first == null);
        // More than two pieces means at least two ambience sounds in 25.1 s.
        Assert.True(sounds.Split("sound ambience_").Length > 2);
    }

    [Fact]
    public void TLogsTheSecondsAndYTriplesTheSpeed()
    {
        Play("wait 1");
        // After the 1 s wait, key T must print 1.04 to three decimals.
        Assert.Equal(1.04, double.Parse(Play("key T")), 3);
        Play("key Y");
        // Each press of Y toggles timeScale between 1 and 3.
        Assert.Equal(3f, Time.timeScale);
        Play("key Y");
        Assert.Equal(1f, Time.timeScale);
    }
}
