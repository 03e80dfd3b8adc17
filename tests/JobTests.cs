// One test a job of the game, typed into the example's scene as a player would; the engine's state
// is static, so the tests run one at a time.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds a fresh scene with f_play and checks two things: the text that Engine.Show
/// wrote into a StringWriter, and the live objects reached through mc_main or Engine.objects. The
/// lines on the screen carry game time, not wall time, so a test measures delays by subtracting two
/// line times.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Replaced on every f_play, so in a test that plays twice it refers to the second scene only.
    /// </summary>
    c_main mc_main;

    // starts the example and types the commands; what the screen showed
    string f_play(params string[] commands)
    {
        // Engine.Show writes nothing until Engine.frame is above zero, so only lines from frames
        // already run appear here.
        var screen = new StringWriter();
        Engine.screen = screen;
        // Seeding the game's random source with 1 makes every run draw the same values, so a test
        // that depends on a random pick (such as the pilot's passengers) repeats exactly.
        UnityEngine.Random.p_random = new System.Random(1);
        mc_main = c_player.f_start();
        // The left operand is evaluated first, so the start's text is read before f_type swaps
        // Engine.screen for its own writer.
        return screen.ToString() + f_type(commands);
    }

    // types more commands into the running example; what the screen showed meanwhile
    static string f_type(params string[] commands)
    {
        // Engine.screen stays on this writer after return, so later bare c_player.f_command calls
        // in a test write here, unread.
        var screen = new StringWriter();
        Engine.screen = screen;
        foreach (var command in commands)
            c_player.f_command(command);
        return screen.ToString();
    }

    // from the first page into a profession's room, with that student as the player
    static string[] f_into(string profession, string student = "dog", params string[] commands) =>
        new[] { "tap buttonPlay", "wait 1.5", "tap " + profession, "wait 2", "tap " + student, "wait 2.5" }.Concat(commands).ToArray();

    /// <summary>
    /// For example, f_taps("wc_window", 3) gives three copies of "tap wc_window".
    /// </summary>
    static string[] f_taps(string name, int times) => Enumerable.Repeat("tap " + name, times).ToArray();

    // the active object of that name, else the first
    static GameObject f_obj(string name) => Engine.objects.OrderBy(o => !o.activeInHierarchy).First(o => o.name == name);

    // the time of the first line that holds the text
    static double f_time(string screen, string text)
    {
        // First throws if no line holds the text, which fails the test rather than returning a
        // time.
        var line = screen.Split('\n').First(l => l.Contains(text));
        // Engine.Show pads the time to seven characters with two decimals in invariant culture. A
        // line like "   1.34  audio_start: plays" therefore trims to a first token of 1.34, which
        // is parsed with the same culture.
        return double.Parse(line.Trim().Split(' ')[0], CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// IndexOf gives -1 when the text is missing, and Substring(-1) then throws, so a missing
    /// marker fails the test.
    /// </summary>
    static string f_after(string screen, string text) => screen.Substring(screen.IndexOf(text));

    [Fact]
    public void Job01_StartFillsTheTablesTakesTheSystemLanguageAndShowsTheFirstPage()
    {
        var culture = CultureInfo.CurrentUICulture;
        // The game's language comes from the UI culture, so French is set before the scene starts.
        // The finally block restores the culture even when an assertion throws.
        CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
        try
        {
            var screen = f_play();
            Assert.Contains("analytics: screen \"Professions Start\"", screen);
            Assert.Contains("push service: set up (icon_app, \"New Message!\")", screen);
            Assert.Contains("firstPage: plays music", screen);
            Assert.Equal(C_Enums.me_Local.FRA, mc_main.p_sound.me_local);
            // These counts are tied to the scene's content: adding a room or a student face
            // changes them.
            Assert.Equal(11, mc_main.md_roomObj.Count);
            Assert.Equal(6, mc_main.md_playerSpriteFace.Count);
            Assert.True(mc_main.ob_firstPage.activeInHierarchy);
            Assert.False(mc_main.ob_scoolRoom.activeInHierarchy);
        }
        finally
        {
            CultureInfo.CurrentUICulture = culture;
        }
    }

    [Theory]
    [InlineData("ru-RU", C_Enums.me_Local.RUS)]
    [InlineData("es-ES", C_Enums.me_Local.ISP)]
    [InlineData("pt-BR", C_Enums.me_Local.PORT)]
    [InlineData("de-DE", C_Enums.me_Local.ENG)]
    public void SystemLanguageMapsToTheGameLanguageAndElseToEnglish(string name, C_Enums.me_Local local)
    {
        var culture = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentUICulture = new CultureInfo(name);
        try
        {
            Assert.Equal(local, C_Sound.f_GetLang());
        }
        finally
        {
            CultureInfo.CurrentUICulture = culture;
        }
    }

    [Fact]
    public void Job02_PlayOpensTheSchoolRoom115SecondsAfterTheStartSound()
    {
        // "wait 2" runs past the 1.15 s delay.
        var screen = f_play("tap buttonPlay", "wait 2");
        // Both times are rounded to one decimal place before comparing, since time only advances
        // in 0.02 s frames.
        Assert.Equal(1.15, f_time(screen, "scoolRoom shown") - f_time(screen, "audio_start: plays"), 1);
        Assert.Contains("firstPage: muted", screen);
        Assert.True(mc_main.ob_scoolRoom.activeSelf);
        Assert.False(mc_main.ob_firstPage.activeSelf);
    }

    [Fact]
    public void Job03_AFlagSwitchesTheLanguageAndTheOtherButtonsWaitWhileTheFlagsAreOpen()
    {
        // With the flag panel open, a tap on play must start nothing, not even the start sound.
        var screen = f_play("tap flags", "tap buttonPlay", "wait 2");
        Assert.True(f_obj("ob_flags").activeSelf);
        Assert.DoesNotContain("audio_start", screen);
        Assert.False(mc_main.ob_scoolRoom.activeSelf);

        // A fresh scene: langFr closes the flags and switches the language. The "aud_prof" line
        // then names the language the profession is spoken in.
        screen = f_play("tap flags", "tap langFr", "tap buttonPlay", "wait 1.5", "tap fireman", "wait 0.1");
        Assert.Equal(C_Enums.me_Local.FRA, mc_main.p_sound.me_local);
        Assert.False(f_obj("ob_flags").activeSelf);
        Assert.Contains("aud_prof: plays FRA fireman", screen);
    }

    [Fact]
    public void Job04_TheSoundButtonTurnsTheSoundOffAndOn()
    {
        // One tap mutes the listener. The second scene taps twice to check that the toggle returns
        // to full volume and the "on" sprite.
        f_play("tap buttonAudOff");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("spr_audOff", f_obj("buttonAudOff").GetComponent<SpriteRenderer>().sprite.name);
        f_play("tap buttonAudOff", "tap buttonAudOff");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("spr_audOn", f_obj("buttonAudOff").GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void Job05_TheStoreButtonsOpenTheirAddresses()
    {
        // Each store button writes an "open" line with its address. The last one is matched only
        // by its prefix.
        var screen = f_play("tap new", "tap butonPsv", "tap buttonRate", "tap buttonPro");
        Assert.Contains("open market://details?id=com.RalveLia.KidsLearnProfessios3", screen);
        Assert.Contains("open market://search?q=pub:%22Hippo+Kids+Games%22", screen);
        Assert.Contains("open market://details?id=com.RalveLia.KidsLearnProfessios1", screen);
        Assert.Contains("open market://details?id=com.Company.", screen);
    }

    [Fact]
    public void Job06_BackOnTheFirstPageShowsAnAdAndQuits()
    {
        var screen = f_play("escape");
        // The ad must be shown no later than the quit.
        Assert.True(f_time(screen, "interstitial ad") <= f_time(screen, "quit"));
        Assert.True(Engine.quit);
        // After the quit, f_command returns false, which is what ends the example's input loop.
        Assert.False(c_player.f_command("look"));
    }

    [Theory]
    [InlineData("fireman", "fireMan", "hippo")]
    [InlineData("taxi", "taxi", "dog")]
    [InlineData("pilot", "pilot", "cat")]
    [InlineData("doctor", "doctor", "geraf")]
    [InlineData("windowcleaner", "windowcleaner", "enot")]
    [InlineData("astronavt", "astronavt", "pig")]
    [InlineData("roadRepair", "roadRepair", "hippo")]
    [InlineData("iceCream", "iceCream", "dog")]
    [InlineData("library", "library", "cat")]
    public void Job07_TheGazelNamesTheProfessionAndTheStudentOpensItsRoom(string profession, string room, string student)
    {
        // f_into types play, the profession, then the student, with waits long enough for each
        // step to finish.
        var screen = f_play(f_into(profession, student));
        var speak = f_time(screen, "aud_prof: plays ENG " + profession);
        // The gazel's speaking animation starts in the same frame as the profession's name.
        Assert.Equal(speak, f_time(screen, "ob_gazel: plays \"speak\""));
        // The student may only raise a hand 1.5 s or more after the name is spoken.
        Assert.True(f_time(screen, student + ": plays \"raise a hand\"") >= speak + 1.5);
        Assert.Contains("interstitial ad", f_after(screen, "raise a hand"));
        // Enum.Parse maps the room name to c_main's enum. The room's spelling can differ from the
        // tapped name, for example "fireman" is tapped but "fireMan" is parsed.
        Assert.True(mc_main.md_roomObj[Enum.Parse<c_main.me_professionTagName>(room)].activeSelf);
        Assert.False(mc_main.ob_scoolRoom.activeSelf);
        var head = mc_main.ob_PlayerHead;
        // The player head must be the very face object of the chosen student, placed on the
        // "ob_palyerHead" point.
        Assert.Same(mc_main.md_playerSpriteFace[Enum.Parse<c_main.me_playerTagName>(student)], head);
        Assert.True(head.activeInHierarchy);
        Assert.Equal(f_obj("ob_palyerHead").transform.position, head.transform.position);
    }

    [Fact]
    public void Job07_AStudentTappedBeforeTheGazelHasFinishedDoesNothing()
    {
        // hippo is tapped in the same stretch as taxi, before the gazel has finished. Even after 4
        // s more, no hand is raised and the school room stays.
        var screen = f_play("tap buttonPlay", "wait 1.5", "tap taxi", "tap hippo", "wait 4");
        Assert.DoesNotContain("raise a hand", screen);
        Assert.True(mc_main.ob_scoolRoom.activeSelf);
    }

    [Theory]
    [InlineData("escape")]
    [InlineData("tap menu")]
    public void Job08_LeavingTheSchoolRoomShowsTheFirstPageWithItsMusic(string command)
    {
        // Cutting the text at "scoolRoom hidden" keeps the start's own music line out of the
        // checks.
        var screen = f_after(f_play("tap buttonPlay", "wait 1.5", command, "wait 0.1"), "scoolRoom hidden");
        Assert.Contains("firstPage shown", screen);
        Assert.Contains("firstPage: unmuted", screen);
        Assert.Contains("firstPage: plays music", screen);
        Assert.False(mc_main.b_menu);
    }

    [Theory]
    [InlineData("fireman", "escape")]
    [InlineData("fireman", "tap menu")]
    [InlineData("pilot", "escape")]
    [InlineData("pilot", "tap menu")]
    [InlineData("doctor", "escape")]
    [InlineData("doctor", "tap menu")]
    [InlineData("windowcleaner", "escape")]
    [InlineData("windowcleaner", "tap menu")]
    [InlineData("astronavt", "escape")]
    [InlineData("astronavt", "tap menu")]
    [InlineData("taxi", "escape")]
    [InlineData("taxi", "tap menu")]
    [InlineData("roadRepair", "escape")]
    [InlineData("roadRepair", "tap menu")]
    [InlineData("iceCream", "escape")]
    [InlineData("iceCream", "tap menu")]
    [InlineData("library", "escape")]
    [InlineData("library", "tap menu")]
    public void Job09_LeavingARoomShowsTheSchoolRoom(string profession, string command)
    {
        // The trailing "wait 1" gives the leaving step time to finish before the checks.
        f_play(f_into(profession, "pig", command, "wait 1"));
        // ob_profChoose holds the room that was entered.
        var room = mc_main.ob_profChoose;
        Assert.False(room.activeSelf);
        Assert.True(mc_main.ob_scoolRoom.activeSelf);
        // The head goes back to its start point in the school room.
        Assert.Equal(mc_main.ob_pointStartPosHead.transform.position, mc_main.ob_PlayerHead.transform.position);
        Assert.False(mc_main.b_menu);
    }

    [Theory]
    [InlineData("astronavt", "1", "tap Lava")]
    [InlineData("roadRepair", "2", "tap col")]
    [InlineData("iceCream", "0.3", "tap iceCream", "wait 2.5")]
    [InlineData("library", "2.6", "tap coliderBook")]
    public void Job09_LeavingWaitsForTheRunningAnimationToSetEndGame(string profession, string seconds, params string[] commands)
    {
        // The extra InlineData values fill the commands array. Those commands start a room
        // animation, and then escape is typed while it still runs.
        f_play(f_into(profession, "dog", commands.Append("escape").ToArray()));
        var room = mc_main.ob_profChoose;
        Assert.True(room.activeSelf);
        // For example, "wait 1" for the astronaut: the room must close only once that wait has
        // passed.
        c_player.f_command("wait " + seconds);
        Assert.False(room.activeSelf);
        Assert.True(mc_main.ob_scoolRoom.activeSelf);
    }

    [Fact]
    public void Job10_FullWaterPutsOutAFireEvery2SecondsAndTheFiresBurnAgain()
    {
        // Eight taps fill the water, then 10 s pass. The checks cover the three water stages, each
        // with its sound unmuted.
        var screen = f_play(f_into("fireman", "dog", f_taps("col for FireMan", 8).Append("wait 10").ToArray()));
        Assert.Contains("anim_fireMan: plays \"water 1\"", screen);
        Assert.Contains("aud_water2: unmuted", f_after(screen, "anim_fireMan: plays \"water 2\""));
        Assert.Contains("aud_water3: unmuted", f_after(screen, "anim_fireMan: plays \"water 3\""));
        // Everything after the fifth fire goes out: the fourth stays lit, the fifth burns again,
        // and the click count is back at 0.
        var burn = f_after(screen, "ob_fire5: sprite hidden");
        Assert.DoesNotContain("ob_fire4: sprite hidden", burn);
        Assert.Contains("ob_fire5: sprite shown", burn);
        Assert.Equal(0, f_obj("anim_fireMan").GetComponent<c_firemanForWater>().mc_fireman.sumClick);

        // One hundred tap-then-wait pairs keep the water full for about 10 s, long enough for all
        // five fires to go out.
        screen = f_play(f_into("fireman", "dog", Enumerable.Repeat(new[] { "tap col for FireMan", "wait 0.1" }, 100).SelectMany(c => c).ToArray()));
        // fires[0] is the time fire 1 went out, fires[4] the time of fire 5.
        var fires = Enumerable.Range(1, 5).Select(i => f_time(screen, "ob_fire" + i + ": sprite hidden")).ToArray();
        // The fires go out from 5 down to 1, each 2 s after the previous one. If fire 5 goes at t,
        // fire 4 goes at t+2 and fire 1 at t+8.
        for (int i = 4; i > 0; i--)
            Assert.Equal(2, fires[i - 1] - fires[i], 1);
        // The fire sound mutes at the same moment the last fire goes out.
        Assert.Equal(fires[0], f_time(screen, "aud_fire: muted"));
    }

    [Fact]
    public void Job11_ThePlaneClimbsAndDescendsWithinItsPointsAndPassengersSitInTheWindows()
    {
        // Climbing moves the start point to about y = -1. The range allows 0.01 s to 0.03 of slack
        // around that bound.
        var screen = f_play(f_into("pilot", "dog", "hold up 2"));
        Assert.Contains("aud_up: unmuted", screen);
        var start = f_obj("ob_startPos").transform.position;
        Assert.InRange(start.y, -1.03f, -0.99f);
        Assert.Equal(start.y, f_obj("ob_bg2").transform.position.y, 3);
        Assert.True(f_obj("ob_bg1").transform.position.x < 4);

        // A fresh scene: descending moves it to about +1, and the flying sound stays on
        // afterwards.
        screen = f_play(f_into("pilot", "dog", "hold down 2", "wait 2"));
        Assert.Contains("aud_down: unmuted", screen);
        Assert.InRange(f_obj("ob_startPos").transform.position.y, 0.99f, 1.03f);
        Assert.False(f_obj("aud_fly").GetComponent<AudioSource>().mute);
        // on every visit three different passengers sit in the three windows
        var pilot = f_obj("pilot").GetComponent<c_pilot>();
        // The three window points, read once, are where the passengers must stand on every visit.
        var windows = Enumerable.Range(1, 3).Select(i => f_obj("ob_poinPlain" + i).transform.position).ToArray();
        for (int visit = 0; visit < 10; visit++)
        {
            Assert.Equal(windows, new[] { pilot.player1, pilot.player2, pilot.player3 }.Select(p => p.transform.position));
            // Leaves and re-enters the pilot room with the same student. The random source is not
            // reseeded, so each visit draws new passengers.
            f_type("escape", "wait 1", "tap pilot", "wait 2", "tap dog", "wait 2.5");
        }
    }

    [Fact]
    public void Job12_TheXRayNeedsTheCurtainFirst()
    {
        // The button alone only beeps and shows the helper door. No X-ray runs.
        var screen = f_play(f_into("doctor", "dog", "tap knopka"));
        Assert.Contains("aud_Beep: plays", screen);
        Assert.True(f_obj("anim_helpDoor").activeSelf);
        Assert.DoesNotContain("aud_xrayOn", screen);
        Assert.Equal(f_obj("ob_palyerHead2").transform.position, mc_main.ob_PlayerHeadForDoctorRoom.transform.position);

        // With the curtain drawn first, the same button starts the door, the screen sound and the
        // X-ray.
        screen = f_type("tap shtora", "tap knopka", "wait 6");
        Assert.Contains("anim_door: plays \"anim\"", screen);
        Assert.Contains("aud_shirma: plays", screen);
        var xray = f_time(screen, "aud_xrayOn: plays");
        // The X-ray picture shows 1 s after the X-ray sound.
        Assert.Equal(xray + 1, f_time(screen, "rengeSPRD: sprite reng"), 1);
        // The door's "stop" is searched only after the picture returns to its default. It must
        // come 5.55 s after the X-ray sound.
        Assert.Equal(xray + 5.55, f_time(f_after(screen, "rengeSPRD: sprite rengDefault"), "anim_door: plays \"stop\""), 1);
        Assert.Equal("rengDefault", f_obj("rengeSPRD").GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(mc_main.p_door);

        // the screen animates again on the next X-ray
        Assert.Contains("anim_screen: plays \"anim\"", f_type("tap shtora", "tap knopka", "wait 1"));
    }

    [Fact]
    public void Job13_CleanTheWindowThenTheCloudRainsTheDirtBack()
    {
        f_play(f_into("windowcleaner"));
        var wc = f_obj("windowcleaner").GetComponent<c_windowcleaner>();
        var cleaner = wc.ob_palyer.GetComponent<Animator>();
        var dirt = new[] { wc.ob_dirt1, wc.ob_dirt2, wc.ob_dirt3, wc.ob_dirt4 };
        // Seventeen taps, each followed by checks of the animation state and the dirt. For
        // example, after tap 10 the state is "clean3" and the first three dirt spots are gone.
        for (int tap = 1; tap <= 17; tap++)
        {
            c_player.f_command("tap wc_window");
            // Taps 1–5 play "clean", 6–9 "clean2", 10–15 "clean3", and 16–17 "idle".
            Assert.Equal(tap <= 5 ? "clean" : tap < 10 ? "clean2" : tap <= 15 ? "clean3" : "idle", cleaner.state);
            // Dirt 1 goes at tap 5, dirt 2 at tap 6, dirt 3 at tap 10, and dirt 4 after tap 15.
            Assert.Equal(new[] { tap >= 5, tap >= 6, tap >= 10, tap > 15 }, dirt.Select(d => !d.activeSelf));
        }
        Assert.Equal("raise a hand", wc.p_inBldng.GetComponent<Animator>().state);
        // Six seconds are enough for the rain to return all dirt and reset the person and the
        // cloud.
        var screen = f_type("wait 6");
        Assert.Contains("ob_cloud: plays \"rain\"", screen);
        Assert.Contains("aud_rain: plays", screen);
        Assert.All(dirt, d => Assert.True(d.activeSelf));
        Assert.Equal(wc.ob_poinInBldng.transform.position, wc.p_inBldng.transform.position);
        Assert.Equal(wc.ob_cloudStart.transform.position, wc.ob_cloud.transform.position);
        // Once the rain is over, escape closes the room at once.
        c_player.f_command("escape");
        Assert.False(mc_main.ob_windowcleaner.activeSelf);
    }

    [Fact]
    public void Job09_LeavingTheWindowCleanerWaitsForTheRain()
    {
        // Sixteen taps clean the window fully, so the rain is under way when escape is typed. The
        // room stays until it ends.
        f_play(f_into("windowcleaner", "dog", f_taps("wc_window", 16).Concat(new[] { "wait 1.5", "escape" }).ToArray()));
        Assert.True(mc_main.ob_windowcleaner.activeSelf);
        c_player.f_command("wait 3");
        Assert.False(mc_main.ob_windowcleaner.activeSelf);
    }

    [Fact]
    public void Job13_TapsThatStopEarlyFallBackToIdle()
    {
        // Only three taps, then a pause: the cleaner falls back to idle, the count resets, and no
        // rain comes.
        var screen = f_play(f_into("windowcleaner", "dog", f_taps("wc_window", 3).Append("wait 6").ToArray()));
        Assert.Contains("ob_palyer: plays \"idle\"", f_after(screen, "clean"));
        Assert.Equal(0, f_obj("windowcleaner").GetComponent<c_windowcleaner>().p_clikSum);
        Assert.DoesNotContain("ob_cloud: plays \"rain\"", screen);
    }

    [Fact]
    public void Job14_LavaRocketUfoPlanetAndComet()
    {
        var lavas = new[] { "Lava", "lava2", "lava3", "lava4", "lava5", "lava6", "lava7" };
        // Each of the seven lava spots is tapped once, then the rocket and the UFO, then 4.5 s
        // pass.
        var screen = f_play(f_into("astronavt", "dog", lavas.Select(l => "tap " + l).Concat(new[] { "tap roket", "tap ufo", "wait 4.5" }).ToArray()));
        foreach (var lava in lavas)
            Assert.Contains(lava + ": plays \"lava\"", screen);
        Assert.Equal(7, screen.Split('\n').Count(l => l.Contains("aud_vulkan: plays")));
        Assert.Contains("aud_fly1: plays", screen);
        Assert.Contains("aud_fly2: plays", screen);
        var astr = f_obj("astronavt").GetComponent<c_astronavt>();
        // After 4.5 s the rocket sits at y = -2 and the UFO at y = -3, checked to two decimals.
        Assert.Equal(-2, astr.ob_roket.transform.position.y, 2);
        Assert.Equal(-3, astr.ob_ufo.transform.position.y, 2);
        var turn = astr.ob_planet.transform.localRotation;
        // Cut at the room's opening, so the first comet line counted belongs to this visit.
        screen = f_after(screen, "astronavt shown");
        var next = f_type("wait 16");
        Assert.Equal(astr.ob_pointRoketStart.transform.position, astr.ob_roket.transform.position);
        Assert.Equal(astr.ob_pointUfoStart.transform.position, astr.ob_ufo.transform.position);
        Assert.NotEqual(turn, astr.ob_planet.transform.localRotation);
        // Times are game time, so lines from two separate writers still subtract. The comet
        // repeats 15 s later.
        Assert.Equal(15, f_time(next, "ob_kometa: plays \"komMain\"") - f_time(screen, "ob_kometa: plays \"komMain\""), 1);
    }

    [Fact]
    public void Job15_TheWheelPlaysTheRadioAndTheLightSwitches()
    {
        // Each wheel tap plays the radio once, so two taps give two lines.
        var screen = f_play(f_into("taxi", "dog", "tap rul", "tap rul", "tap light"));
        Assert.Equal(2, screen.Split('\n').Count(l => l.Contains(": plays radio")));
        Assert.True(f_obj("ob_lightOn").activeSelf);
        Assert.False(f_obj("ob_lightOff").activeSelf);
        Assert.Contains("aud_click: plays", screen);
        c_player.f_command("tap light");
        Assert.False(f_obj("ob_lightOn").activeSelf);
        Assert.True(f_obj("ob_lightOff").activeSelf);
    }

    [Fact]
    public void Job16_OnlyTheTappedLampIsLitAndTheValveTurnsTheWaterOffAndOn()
    {
        var lamps = new[] { "lightRed", "lightYelow", "lightGreen" };
        // Each lamp gets its own fresh scene. Tapping lightYelow must give lightRedDark,
        // lightYelowLight and lightGreenDark.
        foreach (var lamp in lamps)
        {
            f_play(f_into("roadRepair", "dog", "tap " + lamp));
            foreach (var other in lamps)
                Assert.Equal(other + (other == lamp ? "Light" : "Dark"), f_obj(other).GetComponent<SpriteRenderer>().sprite.name);
        }
        var screen = f_play(f_into("roadRepair", "dog", "tap col", "wait 3"));
        // The hand's valve animation, its sound and the water's change to "w2" 1.4 s later all
        // start from this tap.
        var valve = f_time(screen, "anim_hand: plays \"valve\"");
        Assert.Equal(valve, f_time(screen, "aud_off: plays"));
        Assert.Equal(valve + 1.4, f_time(screen, "ob_water: plays \"w2\""), 1);
        Assert.True(f_obj("aud_water").GetComponent<AudioSource>().mute);
        Assert.True(mc_main.waterIsOff);
        // The second valve turns the water back on: state "w3", sound unmuted, and the flag
        // cleared.
        c_player.f_command("tap col2");
        Assert.Equal("w3", f_obj("ob_water").GetComponent<Animator>().state);
        Assert.False(f_obj("aud_water").GetComponent<AudioSource>().mute);
        Assert.False(mc_main.waterIsOff);
    }

    [Fact]
    public void Job17_TheFatherPigBuysIceCreamWalksOutAndBack()
    {
        // The second iceCream tap comes while the first is still running, so the seller plays only
        // once.
        var screen = f_play(f_into("iceCream", "dog", "tap iceCream", "tap iceCream", "wait 8", "tap GameObject"));
        Assert.Single(screen.Split('\n'), l => l.Contains("ob_sellerIceCream: plays \"ice cream\""));
        // The father pig's animation follows the seller's by 1 s.
        Assert.Equal(f_time(screen, "ob_sellerIceCream: plays \"ice cream\"") + 1, f_time(screen, "ob_dadayPig: plays \"p-ice cream\""), 1);
        Assert.True(f_time(screen, "dadyBack on") < f_time(screen, "dadyBack off"));
        var dady = f_obj("ob_dadayPig").GetComponent<c_iceDady>();
        Assert.Equal(dady.ob_dadyStart.transform.position.x, dady.ob_dady.transform.position.x, 1);
        Assert.False(dady.mainIcCr_scr.key1);
        Assert.True(dady.endGame);
        Assert.Contains("ob_umbrella: plays \"zont\"", screen);
        // When the walk is over, a new tap starts the player's ice cream again.
        c_player.f_command("tap iceCream");
        Assert.Equal("ice cream", dady.ob_palyer.GetComponent<Animator>().state);
    }

    [Fact]
    public void Job18_TheLibrarianTakesTheBookAndPutsTheStampWhileHerHandsAreBusyTapsWait()
    {
        // The second book tap and the book tap during the stamp come while her hands are busy, so
        // they add nothing.
        var screen = f_play(f_into("library", "dog", "tap coliderBook", "tap coliderBook", "wait 3", "tap coliderShtamp", "tap coliderBook", "wait 10"));
        Assert.Single(screen.Split('\n'), l => l.Contains("ob_player: plays \"takes the book\""));
        Assert.Contains("msr_book: sprite shown", screen);
        var stamp = f_time(screen, "ob_player: plays \"puts a stamp\"");
        // The stamp's second and third stages follow at 3 s and 7.59 s.
        Assert.Equal(stamp + 3, f_time(screen, "ob_player: plays \"puts a stamp 1\""), 1);
        Assert.Equal(stamp + 7.59, f_time(screen, "ob_player: plays \"puts a stamp 2\""), 1);
        Assert.Contains("msr_bookStamp: sprite shown", screen);
        Assert.False(mc_main.handBuzy);
        Assert.True(f_obj("msr_stamp").GetComponent<SpriteRenderer>().enabled);
        c_player.f_command("escape");
        Assert.False(mc_main.ob_library.activeSelf);
    }

    [Fact]
    public void Job19_TheFingerShowsAfterTenQuietSecondsAndATouchHidesIt()
    {
        // With no touch, the hint starts at about 10 s.
        var screen = f_play("wait 10.5");
        Assert.Equal(10, f_time(screen, "finger1: plays \"fingerNew\""), 1);
        Assert.True(f_obj("ob_finger1").GetComponent<SpriteRenderer>().enabled);
        Assert.True(f_obj("ob_circle1").GetComponent<SpriteRenderer>().enabled);
        c_player.f_command("tap flags");
        Assert.False(f_obj("ob_finger1").GetComponent<SpriteRenderer>().enabled);
        // After the tap, 9.5 s is still short of ten quiet seconds, so the hint must stay hidden.
        c_player.f_command("wait 9.5");
        Assert.False(f_obj("ob_finger1").GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void Job20_ThePlayButtonPulses()
    {
        f_play();
        // The button's scale swings between 0.95 and 1 every 0.2 s.
        Assert.Equal(0.95f, f_obj("buttonPlay").transform.localScale.x, 3);
        c_player.f_command("wait 0.2");
        Assert.Equal(1, f_obj("buttonPlay").transform.localScale.x, 3);
        c_player.f_command("wait 0.2");
        Assert.Equal(0.95f, f_obj("buttonPlay").transform.localScale.x, 3);
    }

    [Theory]
    [InlineData("jump")]
    [InlineData("tap hippo")]
    [InlineData("wait soon")]
    [InlineData("hold left 2")]
    public void AWrongCommandSaysSoAndChangesNothing(string command)
    {
        // The writer is set only after f_play, so it holds nothing but the wrong command's reply.
        var screen = new StringWriter();
        f_play();
        Engine.screen = screen;
        // A wrong command keeps the example running.
        Assert.True(c_player.f_command(command));
        Assert.Single(screen.ToString().Trim().Split('\n'));
        // The frame count does not move, so the command ran no frame.
        Assert.Equal(1, Engine.frame);
    }
}
