// J8 sweets and eating, J9 hunger over time away, J10 fever, J11 fever candy. The saved state a run starts from is
// written into the prefs file first (hunger at LV 1 is full at 4 points; candies as a purchase would leave them).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

public class FeverTests {
	/// <summary>
	/// The argument order is (commands, n), unlike CoinTests' Repeat; the commands must end in ";
	/// ".
	/// </summary>
	static string Repeat(string commands, int n) { return string.Concat(Enumerable.Repeat(commands, n)); }
	static string[] Lines(string output, string start) { return output.Split('\n').Where(l => l.StartsWith(start)).ToArray(); }
	/// <summary>
	/// Parses the number after " width " with the invariant culture; a line without it throws.
	/// </summary>
	static float Width(string line) { return float.Parse(line.Split(" width ")[1], CultureInfo.InvariantCulture); }

	[Fact]
	public void SweetIsCollectedAndEaten() {
		// the FOOD panel (seed 1948) drops one of the LV 1 sweets 0..5 at SweetsSpawnPoint; all six names are tried
		Game game = new Game();
		string o = game.Run("seed 753; wait 8; seed 1948; move CoinSlot(Clone) 0 2 -7; wait 10; list Food; "
			+ string.Concat(Enumerable.Range(0, 6).Select(n => "move Food0" + n + " 0 2 -7; ")) + "wait 0.5; show; "
			+ Repeat("wait 0.5; list kuma_00(Clone); list Food; ", 12) + "list HungryMetor; quit");
		// The digit after "Spawner/Food0" in the list output gives the index of the sweet that
		// dropped.
		int n = int.Parse(Lines(o, "Spawner/Food0")[0].Substring("Spawner/Food0".Length, 1));
		string[] names = { "Strawberry Cake", "Chocolate Cake", "Matcha Cake", "Strawberry Donut", "Chocolate Donut", "Matcha Donut" };
		Assert.Contains("Overlay/Messages/PrizeMessage/PrizeMessageText: " + names[n], o);
		Assert.Equal("1", game.Saved("9999_sweets" + n));
		// the bear at EatPoint eats it (held at EatSpawnPoint, then gone); hunger 1 of 4
		Assert.Contains(Lines(o, "Kuma/kuma_00(Clone) (0, 5, 5.2) "), l => l.Contains(" playing 04_eat"));
		string[] eaten = Lines(o, "Food0" + n + "(Clone) (0, 5.7, 4.8)");
		// The sweet is held for at least one poll of the twelve, and gone before the last.
		Assert.InRange(eaten.Length, 1, 11);
		// The meter is 0 full and 1 empty: hunger 1 of 4 leaves 1 - 1/4 = 0.75.
		Assert.Equal(0.75f, Width(Lines(o, "FacePanel/HungryMetor")[0]));
		Assert.Equal("1", game.Saved("9999_hungryPoint"));
		Assert.DoesNotContain("Exception", game.Errors);
	}

	[Fact]
	public void HungerFallsForTimeAway() {
		// 1 point an hour away (ParameterEditor): 3 points 2 hours ago leave 1; 10 hours take all, not below 0
		foreach (int hours in new[] { 2, 10 }) {
			Game game = new Game();
			File.WriteAllText(game.Prefs, "f\t9999_hungryPoint\t3\ns\t9999_hungryUpDate\t" + DateTime.Now.AddHours(-hours).ToString(CultureInfo.InvariantCulture) + "\n");
			string o = game.Run("wait 8; list HungryMetor; quit");
			// After 2 hours, 3 - 2 = 1 point remains, a width of 0.75. After 10 hours it is
			// clamped to 0, a width of 1.
			Assert.Equal(hours == 2 ? 0.75f : 1, Width(Lines(o, "FacePanel/HungryMetor")[0]), 2);
			Assert.Equal(hours == 2 ? 1 : 0, float.Parse(game.Saved("9999_hungryPoint"), CultureInfo.InvariantCulture), 2);
		}
	}

	[Fact]
	public void FullHungerBringsTheFeverSlotThenFever() {
		// the forced FEVER slot drops the fever coin; in the fever a slot coin with seed 1869 draws FEVER again (a combo)
		Game game = new Game();
		// 4 points is full hunger at LV 1.
		File.WriteAllText(game.Prefs, "f\t9999_hungryPoint\t4\n");
		string[] o = game.Run("seed 753; wait 17; list Plane6; list CoinFever; move CoinFever(Clone) 0 2 -7; wait 0.5; show; list WallLeft; "
			+ "wait 3; show; list BGM; wait 2.5; seed 1869; move CoinSlot(Clone) 0 2 -7; wait 11; move CoinFever(Clone) 0 2 -7; wait 1; show; "
			+ Repeat("wait 0.5; show; list HungryMetor; list WallLeft; list BGM; ", 90) + "quit").Split("FacePanel/CoinBg/TextCoinNum");
		// Three reels stopped on Plane6 is the forced FEVER.
		Assert.Equal(3, Lines(o[0], "SlotManager/Reel").Count(l => l.Contains("/Plane6 ") && l.Contains(" rot (270, ")));
		Assert.Matches(@"Spawner/CoinFever\(Clone\) \(\S+, 7, ", o[0]);
		Assert.Contains("Overlay/Messages/FeverMessage/Label: FEVER", o[1]);
		Assert.Contains("Wall/WallLeft (-4.5, 5, 0) rot (0, 0, 0) scale (1, 1, 1) playing WallLeftAppear", o[1]);
		Assert.Contains("BGMFeverPrefab(Clone)", o[2]);
		Assert.Contains("Overlay/Messages/FeverCombo/Label: COMBO", o[3]);
		// the fever time drains the meter (0 full .. 1 empty), is given again for the combo's coin, then the fever ends
		string[] polls = o.Skip(4).ToArray();
		float[] meter = polls.Select(p => Width(Lines(p, "FacePanel/HungryMetor")[0])).ToArray();
		int again = Array.FindIndex(polls, p => p.Contains("Overlay/Messages/FeverMessage/Label: FEVER"));
		// again > 0 keeps again - 1 in range.
		Assert.True(again > 0 && meter[again - 1] > 0.9f && meter[again + 1] < 0.1f);
		int end = Array.FindIndex(polls, p => p.Contains("Overlay/Messages/FeverEnd/FeverEndNum: "));
		// More than 30 polls of 0.5 s is over 15 s after the combo's fever message.
		Assert.True(end > again + 30);				// the second fever time: 20 s
		Assert.Contains("BGMFeverPrefab(Clone)", polls[end - 1]);
		Assert.Contains("playing WallLeftDisappear", polls[end]);
		Assert.Contains("BGMStage0(Clone)", polls[polls.Length - 1]);
		string count = Lines(polls[end], "Overlay/Messages/FeverEnd/FeverEndNum: ")[0].Split(": ")[1];
		Assert.True(int.Parse(count) >= 2);			// the combo's coin and the slot coin paid in the fever
		Assert.Equal(count, game.Saved("9999_MAX_FEVER"));
		Assert.DoesNotContain("Exception", game.Errors);
	}

	[Fact]
	public void FeverCandyDialogNoKeepsYesUses() {
		Game game = new Game();
		File.WriteAllText(game.Prefs, "i\t9999_shopFeverCandy\t2\n");
		string[] o = game.Run("wait 8; show; tap FeverCandy; show; tap No; wait 1; show; tap FeverCandy; wait 0.5; tap Yes; wait 2; show; "
			+ "wait 27; tap FeverCandy; wait 0.5; tap Yes; wait 4; quit").Split("FacePanel/CoinBg/TextCoinNum");
		Assert.Contains("FacePanel/FeverCandy/Num: x2", o[1]);
		Assert.Contains("Overlay/FeverCandyDialog/Label: FEVER CANDY?", o[2]);
		Assert.Contains("FacePanel/FeverCandy/Num: x2", o[3]);
		Assert.DoesNotContain("FeverCandyDialog", o[3]);
		Assert.Contains("FacePanel/FeverCandy/Num: x1", o[4]);
		Assert.Contains("Overlay/Messages/FeverMessage/Label: FEVER", o[4]);
		// Two candies, both used: 0 left.
		Assert.Equal("0", game.Saved("9999_shopFeverCandy"));
		// Counted across all parts, so both fevers' effects are included.
		Assert.Equal(2, o.Sum(p => Lines(p, "Fever effect: on").Length));	// the second fever's particles too
		Assert.DoesNotContain("Exception", game.Errors);
	}
}

// J9's rule in process
[Collection("prefs in process")]
public class HungerRuleTests {
	// the hunger's time is saved on a system in one language and read back after the system's language changed
	[Fact]
	public void HungerTimeSavedInOneLanguageLoadsInAnother() {
		if (ParameterEditor.sInstance == null) new UnityEngine.GameObject("ParameterEditor").AddComponent(typeof(ParameterEditor));
		ParameterEditor.sInstance.hungryReduceInrervalHour = 1;
		// th-TH uses the Thai Buddhist calendar, so a date written with its formatting would read
		// 543 years off in en-US.
		CultureInfo.CurrentCulture = new CultureInfo("th-TH");
		HungryState.save();
		CultureInfo.CurrentCulture = new CultureInfo("en-US");
		HungryState.load();
		// The saved time must read back as now, within a minute.
		Assert.InRange((DateTime.Now - HungryState.getHungryDateTime()).TotalMinutes, 0, 1);
	}
}
