/*
 * Runs the built host as a separate dotnet process and checks its printed output. Run feeds a
 * whole command script, reads all output and cuts it after every show summary line, so part i
 * holds everything printed up to and including the i-th show. Line and Count then pick out one
 * object's line or count a literal text. A wait of s seconds is round(s / 0.02) frames, and every
 * other acting command adds one frame. Anything printed while a command is handled lands in the
 * part of the next show.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Each test starts the host as a user does, types commands and reads what it prints: one part per `show`.
public class JobTests
{
    static string[] Run(params string[] commands)
    {
        // Host.dll is expected next to the test assembly; both streams are redirected so the
        // script can be fed in and the output captured.
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        using (Process host = Process.Start(start))
        {
            // All commands go in at once and stdin is closed, so the host's ReadLine returns null
            // after the last one and it exits even without quit; reading to the end before waiting
            // keeps a full pipe from stalling it.
            host.StandardInput.Write(string.Join("\n", commands) + "\n");
            host.StandardInput.Close();
            string output = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            // The lookbehind splits right after each line starting with level and keeps that line
            // in its part; the part after the last show holds any trailing prints, or is empty.
            return Regex.Split(output, @"(?<=^level .*\n)", RegexOptions.Multiline);
        }
    }

    static string Line(string show, string name)
    {
        // The colon keeps a name from matching a longer name that starts with it; First throws
        // when no line matches, which fails the test.
        return show.Split('\n').First(line => line.StartsWith(name + ":"));
    }

    static int Count(string[] shows, string text)
    {
        // Joins all parts first, so a print is counted once whichever show it came before.
        return Regex.Matches(string.Concat(shows), Regex.Escape(text)).Count;
    }

    [Fact]
    public void MenuOpensWithBannerAndTheLocksTheSavedLevelOpens()
    {
        // Finishing level 1 should store lock=2, so the menu reopens with lock2 off and lock3
        // still on; volume 0.01 carries over because AudioListener.volume is static and a level
        // load clears only objects and invocations.
        string[] show = Run("show", "click menu nextrick", "click menu play", "enter endpoint", "wait 5", "click player mainmenu", "show");
        Assert.Contains("AdsManager.ShowBanner", show[0]);
        Assert.Contains("lock2: on", show[0]);
        Assert.Contains("level 0 timeScale 1 volume 1 prefs rick1=0", show[0]);
        Assert.Contains("lock2: off", show[1]);
        Assert.Contains("lock3: on", show[1]);
        Assert.Contains("level 0 timeScale 1 volume 0.01 prefs lock=2 rick1=0", show[1]);
    }

    [Fact]
    public void SoundButtonsSaveTheChoiceAndItHoldsOnReopening()
    {
        // Relies on show listing objects in creation order, which puts soundOn and soundOff on
        // adjacent lines; after click menu menu the banner call comes again and the saved choice
        // must still hold.
        string[] show = Run("click menu soundOnButtonMethod", "show", "click menu soundOffButtonMethod", "show",
            "click menu soundOnButtonMethod", "click menu menu", "show");
        Assert.Contains("soundOn: off\nsoundOff: on", show[0]);
        Assert.Contains("volume 0 prefs isVolume=off", show[0]);
        Assert.Contains("soundOn: on\nsoundOff: off", show[1]);
        Assert.Contains("volume 1 prefs isVolume=on", show[1]);
        Assert.Contains("AdsManager.ShowBanner", show[2]);
        Assert.Contains("soundOn: off\nsoundOff: on", show[2]);
        Assert.Contains("volume 0 prefs isVolume=off", show[2]);
    }

    [Fact]
    public void EscapeTogglesTheQuitDialogExceptDuringRickshawSelection()
    {
        // Part 2 checks that Escape during rickshaw selection leaves the quit dialog closed; yes
        // is expected to end the process, so the last show never prints and part 6 is the empty
        // remainder.
        string[] show = Run("key Escape", "show", "key Escape", "show", "click menu play1", "key Escape", "show", "click menu back",
            "click menu exit", "show", "click menu no", "show", "click menu showquit", "show", "click menu yes", "show");
        Assert.Contains("quitdialog: on", show[0]);
        Assert.Contains("strtbtn: off", show[0]);
        Assert.Contains("quitdialog: off", show[1]);
        Assert.Contains("strtbtn: on", show[1]);
        Assert.Contains("quitdialog: off", show[2]);
        Assert.Contains("rickshaselection: on", show[2]);
        Assert.Contains("quitdialog: on", show[3]);
        Assert.Contains("strtbtn: off", show[3]);
        Assert.Contains("quitdialog: off", show[4]);
        Assert.Contains("strtbtn: on", show[4]);
        Assert.Contains("quitdialog: on", show[5]);
        Assert.Equal("", show[6]);
    }

    [Fact]
    public void RickshawChoiceShowsTheLockedSecondRickshawAndBack()
    {
        string[] show = Run("click menu play1", "show", "click menu nextrick", "show", "click menu prevrick", "show");
        Assert.Contains("rickshaselection: on", show[0]);
        Assert.Contains("strtbtn: off", show[0]);
        Assert.Contains("mainview: off", show[0]);
        Assert.StartsWith("rickshaw1: off", Line(show[1], "rickshaw1"));
        Assert.Contains("rickshaw2: on\nrickshawlock: on\nplayselec: off\nnext: off\nprev: on", show[1]);
        Assert.Contains("prefs rick1=1", show[1]);
        Assert.StartsWith("rickshaw1: on", Line(show[2], "rickshaw1"));
        Assert.Contains("rickshaw2: off\nrickshawlock: off\nplayselec: on\nnext: on\nprev: off", show[2]);
        Assert.Contains("prefs rick1=0", show[2]);
    }

    [Fact]
    public void PanelsOpenAndClose()
    {
        string[] show = Run("click menu play2", "show", "click menu back", "show", "click menu play1", "click menu lvlselect", "show",
            "click menu start", "show", "click menu settings", "click menu showhelp", "show", "click menu menu", "show");
        Assert.Contains("levelselection: on", show[0]);
        Assert.Contains("mainview: off", show[0]);
        Assert.Contains("levelselection: off", show[1]);
        Assert.Contains("mainview: on", show[1]);
        Assert.Contains("levelselection: on\nrickshaselection: off", show[2]);
        Assert.Contains("levelselection: off\nrickshaselection: off", show[3]);
        Assert.Contains("strtbtn: on", show[3]);
        Assert.Contains("helpdialog: on", show[4]);
        Assert.Contains("settingdiag: on", show[4]);
        Assert.Contains("AdsManager.ShowBanner", show[5]);
        Assert.Contains("helpdialog: off", show[5]);
    }

    [Fact]
    public void LevelButtonsLoadTheirLevelAndOnlyTheFirstAsksForAnAd()
    {
        // The two arrays are parallel: button i must load levels[i], which part i checks; each
        // load is followed by a return to the menu, and part 12 shows rickshaw1's Play starting
        // level 1.
        string[] buttons = { "nextlevel4", "nextlevel", "nextlevel1", "nextlevel2", "nextlevel3", "nextlevel5", "nextlevel6", "nextlevel7", "nextlevel8", "nextlevel9", "playcheck", "play" };
        int[] levels = { 5, 1, 2, 3, 4, 6, 7, 8, 9, 10, 6, 1 };
        List<string> commands = new List<string>();
        foreach (string button in buttons)
        {
            commands.AddRange(new[] { "click menu " + button, "show", "click player mainmenu" });
        }
        commands.AddRange(new[] { "click rickshaw1 Play", "show" });
        string[] show = Run(commands.ToArray());
        for (int i = 0; i < levels.Length; i++)
        {
            Assert.Contains("level " + levels[i] + " timeScale 1 ", show[i]);
        }
        Assert.Contains("level 1 timeScale 1 ", show[12]);
        // Only the nextlevel button, in part 1, may ask for the AdMob ad, and only once in the
        // whole run.
        Assert.DoesNotContain("AdsManager.ShowAdmobInterstitial", show[0]);
        Assert.Contains("AdsManager.ShowAdmobInterstitial", show[1]);
        Assert.Equal(1, Count(show, "AdsManager.ShowAdmobInterstitial"));
    }

    [Fact]
    public void StoreLinksOpenTheirAddresses()
    {
        // No show runs, so all output sits in part 0.
        string[] show = Run("click menu moregames", "click menu rateUs");
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Sample+Studio\n", show[0]);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.app\n", show[0]);
    }

    [Fact]
    public void ShowroomTurnsTheRickshawAndItsWheels()
    {
        // wait 1 is 50 frames; 400 can appear because the stub's Rotate adds angles without
        // wrapping.
        string[] show = Run("wait 1", "show");
        Assert.Contains("rickshaw1: on rotation (0.0, 10.0, 0.0)", show[0]);
        Assert.Contains("wheel1: on rotation (400.0, 0.0, 0.0)\nwheel2: on rotation (400.0, 0.0, 0.0)\nwheel3: on rotation (400.0, 0.0, 0.0)", show[0]);
    }

    [Fact]
    public void LevelStartsWithTheChosenRickshawAndACountdown()
    {
        // The load frame only builds the level and runs Start, so wait 0.02 adds the one frame in
        // which the level's scripts first Update; the second run picks rickshaw 2 and switches the
        // sound setting before playing.
        string[] show = Run("click menu play", "wait 0.02", "show", "wait 1", "show", "click player mainmenu", "click menu nextrick", "click menu soundOnButtonMethod", "click menu play", "show");
        Assert.Contains("AdsManager.HideBanner", show[0]);
        Assert.Contains("selectedRickShaw1: on\nselectedRickShaw2: off\ntimertext: on text 1:20", show[0]);
        Assert.Contains("level 1 timeScale 1 volume 0.5 ", show[0]);
        Assert.Contains("timertext: on text 1:19", show[1]);
        Assert.Contains("selectedRickShaw1: off\nselectedRickShaw2: on", show[2]);
        Assert.Contains("level 1 timeScale 1 volume 0 ", show[2]);
    }

    [Fact]
    public void PauseStopsTimeUntilResumedAndRestartAndMainMenuReload()
    {
        // Pausing sets timeScale 0, which makes Time.deltaTime 0, so the loop clock and Invoke
        // timers stand still and the countdown must read 1:19 through wait 2; after resume, one
        // more second should give 1:18, and restart a fresh 1:20.
        string[] show = Run("click menu play", "wait 1", "key Escape", "show", "wait 2", "show", "click player resume", "wait 1", "show",
            "click player restart", "wait 0.02", "show", "key Escape", "click player mainmenu", "show");
        Assert.Contains("AdsManager.ShowStaticInterstitial", show[0]);
        Assert.Contains("pausepanel: on", show[0]);
        Assert.Contains("buttons: off", show[0]);
        Assert.Contains("text 1:19", show[0]);
        Assert.Contains("level 1 timeScale 0 ", show[0]);
        Assert.Contains("text 1:19", show[1]);
        Assert.Contains("pausepanel: off", show[2]);
        Assert.Contains("buttons: on", show[2]);
        Assert.Contains("text 1:18", show[2]);
        Assert.Contains("level 1 timeScale 1 ", show[2]);
        Assert.Contains("text 1:20", show[3]);
        Assert.Contains("level 0 timeScale 1 ", show[4]);
    }

    [Fact]
    public void EndPointFinishesTheLevelAndFiveSecondsLaterShowsTheCompletePanel()
    {
        // The player carries the vehicle tag, so entering endpoint triggers RPB; 5 s (250 frames)
        // later, the complete panel and the Unity ad are expected, with time stopped and lock=2
        // saved.
        string[] show = Run("click menu play", "enter endpoint", "show", "wait 5", "show");
        Assert.Contains("lvlcom1: off", show[0]);
        Assert.Contains("buttons: off", show[0]);
        Assert.Contains("idleman: on animation maleIdle\nidlefemale: on animation idle", show[0]);
        Assert.Contains("cam2: on\ncam3: off", show[0]);
        Assert.Contains("rccmc: off", show[0]);
        Assert.Contains("level 1 timeScale 1 volume 0.01 ", show[0]);
        Assert.Contains("AdsManager.ShowUnityInterstitial", show[1]);
        Assert.Contains("lvlcom1: on", show[1]);
        Assert.Contains("endpoint: off", show[1]);
        Assert.Contains("level 1 timeScale 0 volume 0.01 prefs lock=2 ", show[1]);
    }

    [Fact]
    public void NextButtonsLoadTheNextLevelAndSaveItsLock()
    {
        // next1 should load level 2 and next9 level 10, with lock staying at 2.
        string[] show = Run("click menu play", "click player next1", "show", "click player next9", "show");
        Assert.Contains("level 2 timeScale 1 volume 0.5 prefs lock=2 ", show[0]);
        Assert.Contains("level 10 timeScale 1 volume 0.5 prefs lock=2 ", show[1]);
    }

    [Fact]
    public void LevelFailsThreeSecondsAfterTheTimeIsOut()
    {
        // The level 1 timer starts at 1:20, so 82.9 s (4145 frames) is just under 80 s plus the
        // three-second delay, and 0.2 s more is just over; the later pause, resume and wait must
        // not bring a second Unity ad.
        string[] show = Run("click menu play", "wait 82.9", "show", "wait 0.2", "show", "wait 5", "key Escape", "click player resume", "wait 3.1");
        Assert.Contains("lvlfail: off", show[0]);
        Assert.Contains("text 0:0", show[0]);
        Assert.Contains("lvlfail: on\nbuttons: off", show[1]);
        Assert.Contains("level 1 timeScale 0 volume 0.1 ", show[1]);
        Assert.Equal(1, Count(show, "AdsManager.ShowUnityInterstitial"));

        // Completing the level at 79 s must keep the fail panel off, while after restart the full
        // timeout fails again.
        show = Run("click menu soundOnButtonMethod", "click menu play", "wait 79", "enter endpoint", "wait 5.1", "show", "click player restart", "wait 83.1", "show");
        Assert.Contains("lvlcom1: on", show[0]);
        Assert.Contains("lvlfail: off", show[0]);
        Assert.Contains("level 1 timeScale 0 volume 0 ", show[0]);
        Assert.Contains("lvlfail: on", show[1]);
        Assert.Contains("level 1 timeScale 0 volume 0 ", show[1]);
    }

    [Fact]
    public void PedestriansReactToTheRickshawAndGoIdleTwoSecondsAfter()
    {
        // After exit, 1.9 s keeps the hit animation and 0.1 s more brings idle, which pins the
        // return delay between those two times.
        string[] show = Run("click menu play", "enter idlefemale", "show", "exit idlefemale", "wait 1.9", "show", "wait 0.1", "show",
            "enter idleman", "show", "exit idleman", "wait 2", "show");
        Assert.Contains("idlefemale: on animation getHit", show[0]);
        Assert.Contains("idlefemale: on animation getHit", show[1]);
        Assert.Contains("idlefemale: on animation idle", show[2]);
        Assert.Contains("idleman: on animation maleGetHit", show[3]);
        Assert.Contains("idleman: on animation maleIdle", show[4]);
    }

    [Fact]
    public void TouchedTargetsLeaveTheScene()
    {
        // The stub's Destroy removes an object from the list show walks, so a destroyed target
        // leaves no line at all.
        List<string> commands = new List<string> { "click menu play", "show" };
        for (int i = 1; i <= 5; i++)
        {
            commands.Add("enter target" + i);
        }
        commands.Add("show");
        string[] show = Run(commands.ToArray());
        for (int i = 1; i <= 5; i++)
        {
            Assert.Contains("target" + i + ": on", show[0]);
            Assert.DoesNotContain("target" + i + ":", show[1]);
        }
    }

    [Fact]
    public void HornPlaysAndIsDisarmedForFiveSeconds()
    {
        // While horn's collider is off, Touch returns early, so the second enter plays nothing;
        // after about 5 s the collider is back and a new enter plays again, for two sounds in all.
        string[] show = Run("click menu play", "enter horn", "exit horn", "enter horn", "show", "wait 4.9", "show", "wait 0.2", "show", "exit horn", "enter horn", "show");
        Assert.Contains("traffic: on audio playing\nhorn: on collider off", show[0]);
        Assert.Equal(1, Count(show.Take(3).ToArray(), "traffic plays its sound"));
        Assert.Contains("horn: on collider off", show[1]);
        Assert.Contains("horn: on\n", show[2]);
        Assert.Equal(2, Count(show, "traffic plays its sound"));
    }

    [Fact]
    public void WalkerStopsWhenTouchedAndWalksOnFromTheWaypointBefore()
    {
        // About 149 walking frames of 0.04 units against legs of about 1.06 units (27 frames each)
        // put the walker past waypoint 5 when touched; it must stay unchanged while touched and
        // for 4.9 s after exit, then walk on counting from waypoint 4.
        string[] show = Run("click menu play", "wait 3", "enter walker", "show", "wait 3", "show", "exit walker", "wait 4.9", "show", "wait 1.1", "show",
            "enter walker", "exit walker", "wait 2", "enter walker", "wait 4", "show");
        Assert.StartsWith("walker: on waypoint 5 ", Line(show[0], "walker"));
        Assert.EndsWith(" animation stopped", Line(show[0], "walker"));
        Assert.Equal(Line(show[0], "walker"), Line(show[1], "walker"));
        Assert.Equal(Line(show[0], "walker"), Line(show[2], "walker"));
        Assert.StartsWith("walker: on waypoint 4 ", Line(show[3], "walker"));
        Assert.DoesNotContain("stopped", Line(show[3], "walker"));
        Assert.EndsWith(" animation stopped", Line(show[4], "walker"));
    }

    [Fact]
    public void TimerLengthDependsOnTheLevel()
    {
        // By the button-to-level mapping in the level button test, levels 2, 5 and 10 are expected
        // to start at 1:10, 1:40 and 2:0.
        string[] show = Run("click menu nextlevel1", "wait 0.02", "show", "click player mainmenu", "click menu nextlevel4", "wait 0.02", "show",
            "click player mainmenu", "click menu nextlevel9", "wait 0.02", "show");
        Assert.Contains("text 1:10", show[0]);
        Assert.Contains("text 1:40", show[1]);
        Assert.Contains("text 2:0", show[2]);
    }

    [Fact]
    public void CompletingLevelsTwoToTenSavesTheNextLockAndLevelFiveFreesRickshawTwo()
    {
        // Picks rickshaw 2 (rick1=1), starts at level 2 and completes levels 2 to 10 in turn, so
        // part level - 2 belongs to that level.
        List<string> commands = new List<string> { "click menu nextrick", "click menu nextlevel1" };
        for (int level = 2; level <= 9; level++)
        {
            commands.AddRange(new[] { "enter endpoint", "wait 5", "show", "click player next" + level });
        }
        commands.AddRange(new[] { "enter endpoint", "wait 5", "show", "click player mainmenu", "click menu nextrick", "show" });
        string[] show = Run(commands.ToArray());
        for (int level = 2; level <= 9; level++)
        {
            string part = show[level - 2];
            Assert.Contains("lvlcom1: on", part);
            Assert.Contains("cam2: off\ncam3: on", part);
            // The trailing newline makes the prefs list exact: lock is level + 1, and unlock=1
            // must appear from level 5 on.
            Assert.Contains("level " + level + " timeScale 0 volume 0.01 prefs lock=" + (level + 1) + " rick1=1" + (level >= 5 ? " unlock=1" : "") + "\n", part);
        }
        Assert.Contains("lvlcom1: on", show[8]);
        Assert.Contains("level 10 timeScale 0 volume 0.01 prefs lock=10 ", show[8]);
        Assert.Contains("lock2: off\nlock3: off\nlock4: off\nlock5: off\nlock6: off\nlock7: off\nlock8: off\nlock9: off\nlock10: off", show[9]);
        Assert.Contains("rickshawlock: off\nplayselec: on", show[9]);
        // No Unity ad may appear anywhere in this run.
        Assert.Equal(0, Count(show, "AdsManager.ShowUnityInterstitial"));
    }

    [Fact]
    public void WalkerTouchedAtTheFirstOrLastWaypointWalksOnFromWaypointOne()
    {
        // 31.5 s is 1575 frames; after the first frame at waypoint 0, the other 1574 frames cover
        // 58 legs of 27 frames, so the walker is at waypoint 58, the last before the loop closes.
        string[] show = Run("click menu play", "wait 31.5", "enter walker", "show", "exit walker", "wait 6.1", "show");
        Assert.StartsWith("walker: on waypoint 58 ", Line(show[0], "walker"));
        Assert.StartsWith("walker: on waypoint 1 ", Line(show[1], "walker"));

        // Touched right after loading, the walker is still at waypoint 0 and must resume from
        // waypoint 1, as it does from the last waypoint.
        show = Run("click menu play", "enter walker", "show", "exit walker", "wait 5.6", "show");
        Assert.StartsWith("walker: on waypoint 0 ", Line(show[0], "walker"));
        Assert.StartsWith("walker: on waypoint 1 ", Line(show[1], "walker"));
    }
}
