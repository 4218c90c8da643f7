// J23 ending, J24 ura mode, J25 the bear on its own, J28 the EZ GUI collection screen and the 3D prize detail.
// The start rolls its dice from a fixed seed, so a run of the same commands plays the same game.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

public class ExtraTests {
	// the saved game of a long play: every dance, costume, stage and sweet collected, the player at that LV
	static Game Complete(int lv) {
		Game game = new Game();
		List<string> keys = new List<string> { "install", "GAME_INIT" };
		for (int a = 1; a <= 24; a++) keys.Add("UNLOCK_SDANCE" + a);
		for (int a = 49; a <= 64; a++) keys.Add("UNLOCK_SDANCE" + a);
		for (int i = 0; i < 20; i++) keys.Add("UNLOCK_CLOTHE" + i);
		for (int i = 0; i < 5; i++) keys.Add("UNLOCK_STAGE" + i);
		for (int i = 0; i < 60; i++) keys.Add("sweets" + i);
		List<string> lines = keys.ConvertAll(k => "i\t9999_" + k + "\t1");
		lines.Add("i\t9999_lv\t" + lv);
		File.WriteAllLines(game.Prefs, lines);
		return game;
	}

	static void Before(string text, string first, string then) {
		int i = text.IndexOf(first);
		Assert.True(i >= 0, "missing: " + first);
		// The search starts at first's position, so "then" must begin strictly after it.
		Assert.True(text.IndexOf(then, i) > i, "missing after " + first + ": " + then);
	}

	// in a costume worn from the menu (its dance previewed, the old model destroyed), the bear's own dance ends and it throws coins
	[Fact]
	public void TheBearWalksJumpsDancesThrowsTripsIsAngeredAndFloatsBack() {
		Game game = new Game();
		File.WriteAllText(game.Prefs, "i\t9999_UNLOCK_CLOTHE1\t1\n");
		string hits = "";
		for (int i = 0; i < 8; i++) hits += "move Coin(Clone) 0 5.5 6; wait 1.2; move Coin(Clone) 0 5.5 8; ";
		string run = game.Run("wait 8; tap Costume; wait 1; tap obj01; wait 1; tap CostumeDialogButton; wait 3; tap Close; wait 1; "
			+ hits + "move Kuma 9 2 0; wait 8; wait 130");
		Before(run, "Kuma: 18_pain at CheckPoint0", "Kuma feels: anger");
		Before(run, "Kuma: 27_grab x0.10 at CheckPoint6", "Kuma: 01_rest at CheckPoint0");
		Assert.Contains("Kuma: 02_walk at CheckPoint4", run);
		Before(run, "Kuma: 07_float at CheckPoint0", "Kuma: 01_rest at CheckPoint4");
		// (\n.*)* lets any number of lines come between the dance and the rest.
		Assert.Matches(@"Kuma: P\d\d at DancePoint(\n.*)*\nKuma: 01_rest at CheckPoint", run);
		Assert.Contains("Kuma: 26_tripGetup", run);
		Assert.Matches(@"Kuma: 14_pickupCoin at CheckPoint[23]\nKuma: 15_walkWithCoin.*\nKuma: 16_throwCoin", run);
		Assert.DoesNotContain("Exception", game.Errors);
	}

	// Easing's quadratic curves (beside the cubic and exponential ones of the bear's jumps): b at t 0, b + c/2 at half of d, b + c at d
	[Fact]
	public void EasingCurvesRunFromTheStartToTheEnd() {
		// Arguments are t, b, c, d. With b 1, c 2, d 4: t 0 gives 1, t 4 gives 3, and EaseInOut at
		// t 2 gives 2.
		Assert.Equal(new[] { 1f, 3f }, new[] { Easing.Quadratic.EaseOut(0, 1, 2, 4), Easing.Quadratic.EaseOut(4, 1, 2, 4) });
		Assert.Equal(new[] { 1f, 2f, 3f }, new[] { Easing.Quadratic.EaseInOut(0, 1, 2, 4), Easing.Quadratic.EaseInOut(2, 1, 2, 4), Easing.Quadratic.EaseInOut(4, 1, 2, 4) });
	}

	[Fact]
	public void TheEndingPlaysFromTheMenuAndPlayGoesOn() {
		Game game = Complete(60);
		string run = game.Run("wait 8; tap MenuButton; wait 0.5; tap EndingButton; wait 16; show; "
			+ "move Food06(Clone) 0 2 -7; tap GUIThankYouEx; wait 3; show");
		// Exactly two parts means the thank-you label was printed once. The ending is before it,
		// and play after it.
		string[] parts = run.Split("Overlay/EndingMessage/GUIThankYouEx/Label: THANK YOU FOR PLAYING");
		Assert.Equal(2, parts.Length);
		Assert.Contains("Main Camera: (2.0, 8.0, 6.0)", parts[0]);
		Assert.Contains("Gravity: -5.27", parts[0]);
		Assert.Contains("BGM: BGMFeverPrefab(Clone)", parts[0]);
		Assert.Contains("Stage: 2", parts[0]);
		Assert.DoesNotContain("FacePanel", parts[0]);
		Assert.Contains("Main Camera: (0.0, 9.0, -7.0)", parts[1]);
		Assert.Contains("Gravity: -15.81", parts[1]);
		Assert.Contains("BGM: BGMStage2(Clone)", parts[1]);
		Assert.Contains("FacePanel/CoinBg/TextCoinNum: 50", parts[1]);
		Assert.Contains("PrizeMessageText: Strawberry Cookie", parts[1]);
		Assert.Equal("2", game.Saved("9999_ENDING_CHECK"));
		Assert.Equal("2", game.Saved("9999_sweets6"));
		Assert.Equal("2", game.Saved("9999_CURRENT_STAGE"));
		Assert.DoesNotContain("Exception", game.Errors);
	}

	[Fact]
	public void TheEndingButtonWaitsUntilEverythingIsCollected() {
		Game game = new Game();
		string run = game.Run("wait 8; tap MenuButton; wait 0.5; tap EndingButton; wait 1");
		Assert.Contains("no active object EndingButton", run);
		Assert.Null(game.Saved("9999_ENDING_CHECK"));
	}

	[Fact]
	public void TheCollectionListsEndingItemStartsTheEnding() {
		Game game = Complete(60);
		string run = game.Run("wait 8; tap GUICollectionButton; wait 0.5; tap EndingButton; wait 3; show");
		Assert.Contains("Main Camera: (2.0, 8.0, 6.0)", run);
		Assert.Contains("Overlay/EndingMessage/GUIConguratulationEx/Label: CONGRATULATIONS!", run);
		// Does not throw at IndexOf -1: the earlier Contains already found "Main Camera".
		Assert.DoesNotContain("UIPanelManager/GUICollection", run.Substring(run.IndexOf("Main Camera")));
		Assert.DoesNotContain("Exception", game.Errors);
	}

	// The ura mode opens 5 s of the clock after the collection is complete: the start is fed in two parts with a pause.
	[Fact]
	public void TheUraModeOpensItsStarsShowTheLevelAndItsSpeedIsDanced() {
		Game game = Complete(200);
		// 5500 ms of pause is past the 5 s the ura mode waits for.
		string run = RunWithPause(game, "wait 8; show", "TextPlayerLevel", 5500,
			"wait 1; show; tap GUICollectionButton; wait 0.5; tap UraSpeedSlider; wait 0.5; tap DanceItemButton(Clone); wait 4");
		Assert.Contains("Overlay/Messages/MessageURAMODERULE/Label: URAMODERULE", run);
		Before(run, "UraModeStatus: Lv 3 ***------- 1.1", "UraModeStatus: Lv 3 ***------- x1.30");
		Assert.Contains("Kuma: P20 x1.30 at DancePoint", run);
		Assert.Equal("1", game.Saved("URA_MODE"));
		// The saved float can carry more digits, so only "1.3" is compared.
		Assert.Equal("1.3", game.Saved("URA_DANCE_SPEED").Substring(0, 3));
		Assert.DoesNotContain("Exception", game.Errors);
	}

	[Fact]
	public void TheCollectionScreenShowsASweetIn3DAndPreviewsADance() {
		Game game = Complete(60);
		string run = game.Run("wait 8; tap GUICollectionButton; wait 0.5; show; tap Thumb1; wait 1; show; "
			+ "pinch out; wait 1; pinch in; wait 1; swipe left; wait 2; tap GUIDetailBackButton; wait 0.5; show; "
			+ "tap DanceItemButton(Clone); wait 3; show; tap DanceName; wait 2; show");
		Assert.Contains("GUICollection/CollectionList/DanceItemList(Clone)/DanceItemButton(Clone)/Label: Kuma Dance 20", run);
		Assert.Contains("CollectionList/PrizeListItem(Clone)/Label0: Strawberry Cake", run);
		Assert.Contains("PrizeDetailPanel/PrizeDetailName: Chocolate Cake", run);
		Assert.Matches(@"Prize zoom: [3-9]\.\d\n(.*\n)*Prize zoom: 10\.0\nPrize turn: ", run);
		// The Matches above guarantees "Prize turn" is present, so LastIndexOf does not return -1.
		string back = run.Substring(run.LastIndexOf("Prize turn"));
		Assert.DoesNotContain("PrizeDetailPanel", back);
		Before(back, "Overlay/DanceName: Kuma Dance 20", "Main Camera: (0.0, 9.0, -7.0)");
		Assert.Contains("Kuma: P20 at DancePoint", back);
		Assert.Contains("FacePanel/CoinBg/TextCoinNum: 50", back.Substring(back.LastIndexOf("Main Camera")));
		Assert.DoesNotContain("Exception", game.Errors);
	}

	// like Game.Run, with a pause of the clock once the first part has printed what is awaited
	static string RunWithPause(Game game, string first, string awaited, int pause, string then) {
		ProcessStartInfo psi = new ProcessStartInfo("dotnet", "exec \"" + Path.Combine(AppContext.BaseDirectory, "Player.dll") + "\"");
		psi.RedirectStandardInput = psi.RedirectStandardOutput = psi.RedirectStandardError = true;
		psi.WorkingDirectory = Path.GetTempPath();
		psi.Environment["PLAYERPREFS_PATH"] = game.Prefs;
		psi.Environment["LANG"] = game.Lang;
		using (Process p = Process.Start(psi)) {
			// Standard error is read asynchronously from the start, so a full error pipe cannot
			// block the child while stdout is read.
			System.Threading.Tasks.Task<string> err = p.StandardError.ReadToEndAsync();
			p.StandardInput.WriteLine(first.Replace("; ", "\n"));
			p.StandardInput.Flush();
			string output = "", line;
			// Stops at the awaited line. If output ends first, the loop exits and the rest still
			// runs.
			while ((line = p.StandardOutput.ReadLine()) != null) {
				output += line + "\n";
				if (line.Contains(awaited)) break;
			}
			// The pause is real time, and the child keeps running through it, so its clock
			// advances.
			Thread.Sleep(pause);
			p.StandardInput.Write(then.Replace("; ", "\n"));
			// Closing input ends the command stream, so ReadToEnd returns once the child exits.
			p.StandardInput.Close();
			output += p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			game.Errors = err.Result;
			return output;
		}
	}
}
