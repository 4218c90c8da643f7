// J6 slot machine, J7 bonus actions. `seed 753` first lays out a field with 13 slot coins, 1 big and 3 silver coins;
// a seed given just before a slot coin enters the tray fixes the draw (SlotParameter.GetNextPanel): its first three
// random values all fall in that panel's band, so a stray draw elsewhere in the same frames does not change it.
// Plane j of every reel is SLOT_KIND.CHERRY + j (Scene.Data): 0 CHERRY, 1 BIG, 2 LONG, 3 WALL, 4 FOOD, 5 PIECE, 7 KUMA777.
using System;
using System.Globalization;
using System.Linq;
using Xunit;

public class SlotTests {
	/// <summary>
	/// Seed 753 must come before the opening, since it lays out the field.
	/// </summary>
	const string Field = "seed 753; wait 8; ";
	const string Cherry = "seed 153; ", Big = "seed 4961; ", Long = "seed 158; ", Wall = "seed 2673; ", Food = "seed 1948; ", Piece = "seed 12035; ", Kuma777 = "seed 783257; ";
	/// <summary>
	/// A coin moved to (0, 2, -7) falls into the tray.
	/// </summary>
	const string SlotCoin = "move CoinSlot(Clone) 0 2 -7; ";

	static string Repeat(string commands, int n) { return string.Concat(Enumerable.Repeat(commands, n)); }
	static string[] Lines(string output, string start) { return output.Split('\n').Where(l => l.StartsWith(start)).ToArray(); }
	// the coins that came down at CoinPoint0..3 (x -2.4, -0.8, 0.8, 2.4; y 7)
	static string Pos(string line) { return line.Substring(line.IndexOf(" (") + 1).Split(" rot ")[0]; }
	/// <summary>
	/// Only coins at y 7 are counted, that is coins that came down at a CoinPoint.
	/// </summary>
	static string[] AtCoinPoints(string output) { return output.Split('\n').Where(l => l.StartsWith("Spawner/Coin") && l.Contains(", 7, ")).ToArray(); }

	[Fact]
	public void SlotCoinStocksSpinsAndStopsOnTheDrawnPanel() {
		Game game = new Game();
		// 45 polls of 0.2 s span 9 s, long enough to catch every sound of the spin.
		string o = game.Run(Field + Cherry + SlotCoin + "list StockOn0; wait 0.1; list StockOn; " + Repeat("wait 0.2; list SlotSe; ", 45) + "list Plane0; list Coin");
		string[] lamp = Lines(o, "SlotManager/StockOn");
		// "list StockOn0" prints first, so lamp[0] is lamp 0 just after the coin went in.
		Assert.DoesNotContain(" off", lamp[0]);				// stocked: lamp 0 lit
		Assert.All(lamp.Skip(1), l => Assert.EndsWith(" off", l));	// the spin took it
		string sounds = string.Join("\n", Lines(o, "SlotSe").Select(l => l.Split(' ')[0]).Distinct());
		Assert.Equal("SlotSeRotate(Clone)\nSlotSeStop(Clone)\nSlotSeReach(Clone)\nSlotSeHit(Clone)", sounds);
		// All three reels stopped with Plane0, the CHERRY plane, turned to 270.
		Assert.Equal(3, Lines(o, "SlotManager/Reel").Count(l => l.Contains("/Plane0 ") && l.Contains(" rot (270, ")));
		// CHERRY: ActionAddCoin drops four coins at CoinPoint0..3
		Assert.Equal(new[] { "(-2.4", "(-0.8", "(0.8", "(2.4" }, AtCoinPoints(o).Select(l => l.Split(' ')[1].TrimEnd(',')).OrderBy(x => float.Parse(x.Trim('('), CultureInfo.InvariantCulture)));
		Assert.DoesNotContain("Exception", game.Errors);
	}

	[Fact]
	public void StockStopsAtStockMax() {
		// 10 slot coins while the first spins: 9 stocks asked, 8 kept; the next spin leaves 7 lamps lit
		Game game = new Game();
		// Two listings of 8 lamps each give 16 lines.
		string o = game.Run(Field + Cherry + Repeat(SlotCoin, 10) + "list StockOn; wait 12; list StockOn");
		string[] lamps = Lines(o, "SlotManager/StockOn");
		Assert.Equal(16, lamps.Length);
		Assert.Equal(0, lamps.Take(8).Count(l => l.EndsWith(" off")));
		Assert.Equal(1, lamps.Skip(8).Count(l => l.EndsWith(" off")));
	}

	[Fact]
	public void BigCoinLandsShakesTheStandAndPaysFive() {
		Game game = new Game();
		string o = game.Run(Field + Big + SlotCoin + "wait 9; list CoinBig; move CoinBig(Clone) 0.1 5 0.7; list ShakeStand; wait 1; show; "
			+ "move CoinBig(Clone) 0 2 -7; wait 1; show; list Coin");
		Assert.Contains("Spawner/CoinBig(Clone) (0, 7.5, 1)", o);	// dropped at CoinPointBig
		Assert.Contains("ShakeStand (0, 4.5, 0) rot (0, 0, 0) scale (1, 1, 1) playing Shake", o);
		string[] coins = Lines(o, "FacePanel/CoinBg/TextCoinNum");
		// The big coin paid exactly 5, for example 50 before and 55 after.
		Assert.Equal(int.Parse(coins[0].Split(": ")[1]) + 5, int.Parse(coins[1].Split(": ")[1]));
		Assert.Equal(4, AtCoinPoints(o).Length);				// ActionCoinCenter4 after the pay-out
		Assert.DoesNotContain("Exception", game.Errors);
	}

	[Fact]
	public void LongCoinStretchesAndPaysItsLength() {
		// every plain coin goes into the tray: each pays 1, the long one its length
		Game game = new Game();
		string o = game.Run(Field + Long + SlotCoin + "wait 11; show; list Coin(Clone); " + Repeat("move Coin(Clone) 0 2 -7; ", 20) + "wait 8; show");
		string[] coins = Lines(o, "Spawner/Coin(Clone)");
		string[] stretched = coins.Where(l => !l.Contains("scale (1, 1, 1)")).ToArray();
		Assert.Single(stretched);
		// The y scale of the stretched coin is its length.
		int length = int.Parse(stretched[0].Split("scale (1, ")[1].Split(',')[0]);
		Assert.InRange(length, 3, 14);
		string[] shown = Lines(o, "FacePanel/CoinBg/TextCoinNum");
		// Each listed coin pays 1 except the stretched one, which pays its length instead.
		Assert.Equal(int.Parse(shown[0].Split(": ")[1]) + coins.Length - 1 + length, int.Parse(shown[1].Split(": ")[1]));
	}

	[Fact]
	public void WallsComeUpForTwentySecondsThenGo() {
		Game game = new Game();
		string o = game.Run(Field + Wall + SlotCoin + Repeat("wait 0.5; list WallLeft; ", 60));
		string[] polls = Lines(o, "Wall/WallLeft");
		int up = Array.FindIndex(polls, l => l.EndsWith("playing WallLeftAppear"));
		int down = Array.FindIndex(polls, l => l.EndsWith("playing WallLeftDisappear"));
		Assert.True(up >= 0 && down > up);
		// Polls are 0.5 s apart, so the index gap times 0.5 is the time up, give or take one poll.
		Assert.InRange((down - up) * 0.5, 19.5, 20.5);
	}

	[Fact]
	public void FoodPieceAndCoinsComeDown() {
		// FOOD: a sweet at SweetsSpawnPoint; PIECE: a piece of the next stage; KUMA777: ActionCoin4's four coins; each spin ends within 10 s
		Game game = new Game();
		string o = game.Run(Field + Food + SlotCoin + "wait 10; " + Piece + SlotCoin + "wait 10; " + Kuma777 + SlotCoin + "wait 10; list Food; list Piece; list Coin");
		Assert.Single(Lines(o, "Spawner/Food"), l => l.Contains(" (1.5, 7.5, 0) "));
		// The piece is one of Piece1008 to Piece1011.
		Assert.Matches(@"Spawner/Piece10(0[89]|1[01]) \(1.5, 7.5, 0\)", o);
		Assert.Equal(4, AtCoinPoints(o).Length);
		Assert.DoesNotContain("Exception", game.Errors);
	}

	[Fact]
	public void SilverCoinInTheTrayChangesAPlainCoin() {
		// ActionCoinCh: a plain coin gives way to a big, slot or silver one at its place
		Game game = new Game();
		string[] o = game.Run(Field + "list Coin(Clone); show; move CoinSilver(Clone) 0 2 -7; wait 1; list Coin").Split("FacePanel/CoinBg/TextCoinNum");
		// Exactly one plain-coin position is gone after the silver coin reached the tray.
		string[] gone = Lines(o[0], "Spawner/Coin(Clone)").Select(Pos).Except(Lines(o[1], "Spawner/Coin(Clone)").Select(Pos)).ToArray();
		Assert.Single(gone);
		// The position's closing parenthesis is trimmed and added back escaped; the backslash
		// before it escapes the opening one.
		Assert.Matches(@"^Spawner/Coin(Big|Slot|Silver)\(Clone\) \" + gone[0].TrimEnd(')') + @"\) rot \S+ \S+ \S+ scale \(1, 1, 1\)", string.Join("\n", Lines(o[1], "Spawner/Coin").Where(l => Pos(l) == gone[0])));
		Assert.DoesNotContain("Exception", game.Errors);
	}
}
