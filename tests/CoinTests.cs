// J2–J5: dropping coins, the refill, the payout in the tray, the level up; and CoinState's saving.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

public class CoinTests {
	/// <summary>
	/// Each copy ends with "; " so more commands can follow directly: Repeat(2, "tap A") gives "tap
	/// A; tap A; ", and an n of 0 gives an empty string.
	/// </summary>
	static string Repeat(int n, string commands) { return new StringBuilder().Insert(0, commands + "; ", n).ToString(); }
	/// <summary>
	/// Overwrites the game's prefs file with one tab-separated line per entry (type letter, key,
	/// value), so the next run starts from exactly these keys.
	/// </summary>
	static void Prefs(Game game, params string[] lines) { File.WriteAllText(game.Prefs, string.Join("\n", lines) + "\n"); }
	/// <summary>
	/// The invariant culture keeps the saved time readable whatever the machine's culture;
	/// TimeSpan.Zero stamps the refill as just now.
	/// </summary>
	static string Date(TimeSpan ago) { return (DateTime.Now - ago).ToString(CultureInfo.InvariantCulture); }

	[Fact]
	public void TappingTheFieldDropsACoinUntilNoneAreLeft() {
		Game game = new Game();
		string screen = game.Run("wait 6; tap SpawnerPointBase; move CoinSound(Clone) 0 5 0; show");
		Assert.Contains("TextCoinNum: 49", screen);
		Assert.DoesNotContain("no active object", screen);	// the coin is in the field

		Prefs(game, "i\t9999_coinNum\t2", "s\t9999_coinUpDate\t" + Date(TimeSpan.Zero));
		// Starting with 2 coins, the third tap finds none left.
		screen = game.Run("wait 6; " + Repeat(3, "tap SpawnerPointBase") + "show");
		Assert.Contains("FacePanel/NoCoin: NO COIN", screen);	// run out during play
		// This run starts from what the previous run saved, which is 0 coins.
		screen = game.Run("wait 6; tap SpawnerPointBase; show");
		Assert.Contains("FacePanel/CoinBg/TextCoinNum: 0", screen);	// started with none
		Assert.Contains("FacePanel/NoCoin: NO COIN", screen);
		Assert.DoesNotContain("TextCoinNum: -", screen);
	}

	[Fact]
	public void CoinsComeBackOverTime() {
		Game game = new Game();
		Prefs(game, "i\t9999_coinNum\t40", "s\t9999_coinUpDate\t" + Date(TimeSpan.FromSeconds(31)));
		Assert.Contains("TextCoinNum: 41", game.Run("wait 6; show"));	// 30 s of play
		Prefs(game, "i\t9999_coinNum\t40", "s\t9999_coinUpDate\t" + Date(TimeSpan.FromMinutes(16)));
		string screen = game.Run("wait 6; show");
		// 16 minutes away at one coin every 5 minutes gives 3 whole coins, so 40 becomes 43.
		Assert.Contains("TextCoinNum: 43", screen);	// one a 5 minutes away
		Assert.Contains("TextCoinUpCounter: 30", screen);
	}

	[Fact]
	public void TheTrayPaysAndTheRemoverTakesWhatFell() {
		Game game = new Game();
		// Three coins are dropped and moved onto the tray, then four moves each try to send a paid
		// coin down to the remover.
		string screen = game.Run("wait 6; " + Repeat(3, "tap SpawnerPointBase") + Repeat(3, "move CoinSound(Clone) 0 2 -7") + "wait 0.6; show; "
			+ Repeat(4, "move fc_CoinSound(Clone) 0 -4 -7; wait 1"));
		// 50 - 3 dropped + 3 paid back = 50, and each payout gives 1 exp.
		Assert.Contains("TextCoinNum: 50", screen);
		Assert.Contains("TextPlayerExp: 3/10", screen);
		Assert.Contains("MessageCOIN3/Label: COIN3", screen);
		// Exactly one miss means only the fourth move found nothing to move.
		Assert.Single(screen.Split('\n'), l => l == "no active object fc_CoinSound(Clone)");	// the three were removed
	}

	[Fact]
	public void TenPayoutsRaiseTheLevelAndUnlockADance() {
		Game game = new Game();
		// Ten payouts bring the exp to 10/10, which raises the level to 2.
		string screen = game.Run("wait 6; " + Repeat(10, "tap SpawnerPointBase; move CoinSound(Clone) 0 2 -7; wait 1") + "show; wait 3; show; wait 3");
		Assert.Contains("TextPlayerLevel: LV 2", screen);
		Assert.Contains("MessageNEWDANCE/Label: NEWDANCE", screen);
		Assert.Contains("Kuma: P02 at DancePoint", screen);	// the dance just unlocked
		Assert.Equal("1", game.Saved("9999_UNLOCK_SDANCE2"));
	}

	[Fact]
	public void ThrownAndBoughtCoinsAreSavedAndReadBack() {
		string prefs = Path.Combine(Path.GetTempPath(), "endance-" + Guid.NewGuid().ToString("N") + ".txt");
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs);
		Host.ResetPlayerPrefs();
		CoinState.init();
		CoinState.buy(5);
		CoinState.sub();
		PlayerPrefs.Save();
		// This change is never saved, so the reload below must read the saved value.
		CoinState.setCoinNum(0);
		Host.ResetPlayerPrefs();
		CoinState.init();
		// From 50, buying 5 and throwing 1 gives 54.
		Assert.Equal(54, CoinState.get());
	}
}
