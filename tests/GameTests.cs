/*
 * Drives the example end to end: each test restarts the host through Example, which clears the
 * prefs, sets timeScale back to 1 and rebuilds the Menu. It then sends commands and keeps what
 * each one printed. The tests look for pieces of the lines Show prints, or for the exact output of
 * clicks and hits. The host, the scene and the statics of GameManager and Controller are shared,
 * so the tests run one at a time.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

//Starts the example afresh, feeds it commands as typed on its standard input and returns what each printed
static class Example
{
	public static string[] Run(params string[] commands)
	{
		return RunOn(new string[0], commands);
	}

	public static string[] RunOn(string[] screen, params string[] commands)
	{
		// Start prints to whatever writer was set before, so only the commands' own output is
		// captured.
		Host.Start(screen);
		return Array.ConvertAll(commands, command =>
		{
			// A new writer for each command keeps each entry to that command's printing alone.
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			Host.Command(command);
			return output.ToString();
		});
	}

	/// <summary>
	/// Each line must appear as a substring, in any order, so "Resume inactive" matches the start
	/// of a full Show line.
	/// </summary>
	public static void Shows(string output, params string[] lines)
	{
		foreach(string line in lines)
			Assert.Contains(line, output);
	}
}

public class MenuTests
{
	static readonly string[] MainMenuIn = { "Play active (0.400, 0.210)", "Share active (0.278, 0.100)", "MGamesMenu active (0.650, 0.100)", "Title active (0.300, 0.420)" };
	static readonly string[] MainMenuOut = { "Play active (-1.000, -1.000)", "Share active (-1.000, -1.000)", "MGamesMenu active (-1.000, -1.000)", "Title active (-1.000, -1.000)" };
	static readonly string[] StoreIn = { "HomeStore active (0.050, 0.800)", "NoAdds active (0.182, 0.260)", "UnlockCrocs active (0.410, 0.260)",
		"UnlockCnL active (0.640, 0.260)", "TitleStore active (0.170, 0.220)", "Buy1 active (0.222, 0.190)", "Buy2 active (0.440, 0.190)", "Buy3 active (0.680, 0.190)" };

	[Fact]
	public void OpeningSizesTheTexturesToTheScreenAndSlidesTheMainMenuIn()
	{
		// At 1920 by 1080, Play's rect starts at 0.4 × 1920 = 768 and 0.21 × 1080 = 226.8;
		// Settings starts at 0.88 × 1920 = 1689.6 and 0.85 × 1080 = 918.
		string[] output = Example.RunOn(new[] { "1920", "1080" }, "wait 3", "show");
		Assert.Contains("gameConfigs actions for page Menu", output[0]);
		Example.Shows(output[1], MainMenuIn);
		Example.Shows(output[1], "Play active (0.400, 0.210) rect (768, 226.8, 375, 135)", "Settings active (0.880, 0.850) rect (1689.6, 918, 126, 113.4)", "ComeFrom Menu");
	}

	[Fact]
	public void ArrivingFromCrocSelectionOpensTheStoreWhoseHomeGoesBackThere()
	{
		// Run already built the Menu with no prefs, so ComeFrom is set first and the Menu is
		// loaded again to read it.
		string[] output = Example.Run("pref ComeFrom DinoSel", "load Menu", "wait 3", "show", "click HomeStore");
		Example.Shows(output[3], StoreIn);
		Example.Shows(output[3], MainMenuOut);
		// HomeStore asks for CrocSelection, which Build does not make, so its message is printed.
		Assert.Contains("CrocSelection is not part of this project", output[4]);
	}

	[Fact]
	public void PlayLoadsCrocSelection()
	{
		// A click aims at the button's current rect, so the wait lets the menu finish sliding in
		// first.
		string[] output = Example.Run("wait 3", "click Play");
		Assert.Contains("CrocSelection is not part of this project", output[1]);
	}

	[Fact]
	public void SettingsSlidesInAndItsHomeSlidesTheMainMenuBack()
	{
		string[] output = Example.Run("wait 3", "click Settings", "wait 4", "show", "click HomeSet", "wait 4", "show");
		Assert.Contains("sound Button", output[1]);
		Example.Shows(output[3], MainMenuOut);
		Example.Shows(output[3], "HomeSet active (0.050, 0.800)", "MGamesSet active (0.700, 0.060)", "SoundSet active (0.220, 0.060)", "LogoSet active (0.160, 0.210)");
		Example.Shows(output[6], MainMenuIn);
		Example.Shows(output[6], "HomeSet active (-1.000, -1.000)", "MGamesSet active (-1.000, -1.000)", "SoundSet active (-1.000, -1.000)", "LogoSet active (-1.000, -1.000)");
	}

	[Fact]
	public void StoreSlidesInAndItsHomeSlidesTheMainMenuBack()
	{
		string[] output = Example.Run("wait 3", "click Store", "wait 3", "show", "click HomeStore", "wait 4", "show");
		Example.Shows(output[3], StoreIn);
		Example.Shows(output[3], MainMenuOut);
		Example.Shows(output[6], MainMenuIn);
		Example.Shows(output[6], "HomeStore active (-1.000, -1.000)", "Buy3 active (-1.000, -1.000)", "ComeFrom Menu");
	}

	[Fact]
	public void BuyButtonsAskForTheirProductsAndAreAnsweredUnpaid()
	{
		// output[3..] holds the three clicks; each one asks for its product and then plays the
		// button sound.
		string[] output = Example.Run("pref ComeFrom DinoSel", "load Menu", "wait 3", "click Buy1", "click Buy2", "click Buy3");
		Assert.Equal(new[] { "purchase noads: unpaid\nsound Button\n", "purchase unlockcrocs: unpaid\nsound Button\n",
			"purchase unlockcavesandlevels: unpaid\nsound Button\n" }, output[3..]);
	}

	[Fact]
	public void MoreGamesAndShareReachTheirServices()
	{
		string[] output = Example.Run("wait 3", "click MGamesMenu", "click Share");
		Assert.Equal(new[] { "more games\n", "share\n" }, output[1..]);
	}

	[Fact]
	public void AClickWhereNoButtonIsChangesNothing()
	{
		string[] output = Example.Run("wait 3", "show", "click 1200 400", "show");
		// The point 1200, 400 lies inside the 1280 by 800 screen, so the click is delivered, yet
		// it prints nothing and the next show matches the one before.
		Assert.Equal("", output[2]);
		Assert.Equal(output[1], output[3]);
	}
}

public class PauseTests
{
	static readonly string[] OverlayHidden = { "Resume inactive", "Restart inactive", "HomePause inactive", "PauseBoard inactive", "PauseTitle inactive" };

	[Fact]
	public void TheLevelOpensWithTheOverlaySizedAndHidden()
	{
		// At 1280 by 800, Resume at (0.3, 0.4) starts at (384, 320); rects are computed for the
		// hidden overlay too.
		string[] output = Example.Run("load Level", "wait 0.1", "show");
		Example.Shows(output[2], "PauseHUD active (0.900, 0.850) rect (1152, 680, 66.4, 67.2)", "Resume inactive (0.300, 0.400) rect (384, 320, 83, 84)",
			"Restart inactive (0.450, 0.400) rect (576, 320, 83, 84)", "HomePause inactive (0.600, 0.400) rect (768, 320, 83, 84)",
			"PauseBoard inactive (0.170, 0.200) rect (217.6, 160, 854, 446)", "PauseTitle inactive (0.300, 0.750) rect (384, 600, 500, 75)");
	}

	[Fact]
	public void PauseStopsTheScaledClockAndShowsTheOverlay()
	{
		// With timeScale 0, Engine.clock stands still, so nothing scheduled by Invoke comes due
		// during wait 1, and Pole1, hit while paused, stays in the scene.
		string[] output = Example.Run("load Level", "click PauseHUD", "hit Pole1 Player", "wait 1", "show");
		Assert.Contains("pause clicked", output[1]);
		Example.Shows(output[4], "Resume active", "Restart active", "HomePause active", "PauseBoard active", "PauseTitle active", "Hiding inactive", "Pole1 active", "timeScale 0");
	}

	[Fact]
	public void ResumeHidesTheOverlayAndRestartsTime()
	{
		string[] output = Example.Run("load Level", "click PauseHUD", "click Resume", "show");
		Example.Shows(output[3], OverlayHidden);
		Example.Shows(output[3], "Hiding active", "timeScale 1");
	}

	[Fact]
	public void HomeRestartsTimeAndOpensTheMenu()
	{
		// Time must run again for Play to reach (0.400, 0.210), because the menu's tweens move on
		// scaled time.
		string[] output = Example.Run("load Level", "click PauseHUD", "click HomePause", "wait 3", "show");
		Example.Shows(output[4], "Play active (0.400, 0.210)", "timeScale 1");
	}

	[Fact]
	public void RestartLoadsTheLevelAfresh()
	{
		// The reload brings Pole1 back, and GameManager's Awake sets TargetsFinished to zero.
		// LevelScore lives in PlayerPrefs, which last for the whole run, so the first hit's 100
		// remains.
		string[] output = Example.Run("load Level", "hit Pole1 Player", "wait 0.1", "click PauseHUD", "click Restart", "wait 0.1", "show");
		Example.Shows(output[6], OverlayHidden);
		Example.Shows(output[6], "Pole1 active", "timeScale 1 ComeFrom  LevelScore 100 TargetsFinished 0");
	}

	[Fact]
	public void PausingIsRefusedOnceTheLevelIsCompleteOrWhilePauseboolIsSet()
	{
		string[] completed = Example.Run("load Level", "hit Pole1 Player", "hit Pole2 Player", "wait 0.1", "click PauseHUD", "show");
		// pausebool is static and Run leaves it alone, so it is set only around this run and
		// cleared before any assert can fail.
		Controller.pausebool = true;
		string[] forbidden = Example.Run("load Level", "click PauseHUD", "show");
		Controller.pausebool = false;
		// completed[4] and forbidden[1] are the refused PauseHUD clicks: nothing is printed and
		// the overlay stays hidden.
		Assert.Equal("", completed[4]);
		Example.Shows(completed[5], "Resume inactive", "timeScale 1");
		Assert.Equal("", forbidden[1]);
		Example.Shows(forbidden[2], "Resume inactive", "timeScale 1");
	}
}

public class PowerPoleTests
{
	[Fact]
	public void HitPolesBurnScoreAndCompleteTheLevel()
	{
		// Each pole hit adds 100 to the score; the second hit reaches the scene's 2 targets, so
		// GameManager's Update sets LevelCompleted.
		string[] output = Example.Run("load Level", "hit Pole1 Player", "wait 0.1", "show", "hit Pole2 Player", "wait 0.1", "show");
		Assert.Equal("Magma Burst plays\ndinohitpowerpole\n", output[1]);
		Assert.DoesNotContain("Pole1", output[3]);
		Example.Shows(output[3], "Magma Burst active", "LevelScore 100 TargetsFinished 1 LevelCompleted False");
		Example.Shows(output[6], "LevelScore 200 TargetsFinished 2 LevelCompleted True");
	}

	[Fact]
	public void AHitByAnythingButThePlayerChangesNothing()
	{
		// Rock is untagged, so the hit prints nothing and leaves the score and the pole as they
		// were.
		string[] output = Example.Run("load Level", "hit Pole1 Rock", "wait 0.1", "show");
		Assert.Equal("", output[1]);
		Example.Shows(output[3], "Pole1 active", "LevelScore 0 TargetsFinished 0");
	}

	[Fact]
	public void APoleLeaningTwentyDegreesOrMoreIsSetUpright()
	{
		string[] output = Example.Run("load Level", "turn Pole1 25", "turn Pole2 10", "wait 0.1", "show", "turn Pole2 -25", "wait 0.1", "show");
		// The trailing newline makes each line end there, so Pole1, once set upright, must show no
		// leans part.
		Example.Shows(output[4], "Pole1 active (0.000, 0.000)\n", "Pole2 active (0.000, 0.000) leans 10\n");
		// A lean of -25 reads back as 335, and the test expects that lean to be kept.
		Example.Shows(output[7], "Pole2 active (0.000, 0.000) leans 335\n");
	}
}
