// J1, J26, J27: the start, saving and restoring, the language.
using Xunit;

public class StartTests {
	[Fact]
	public void NewGameOpensThenShowsTheHud() {
		Game game = new Game();
		// The first show comes during the opening, when the HUD is hidden, so the coin label
		// appears once and the split gives two parts.
		string screen = game.Run("show; wait 8; show");
		string[] parts = screen.Split("FacePanel/CoinBg/TextCoinNum");
		Assert.Equal(2, parts.Length);	// hidden in the opening, shown in MAIN
		Assert.Contains("TextCoinNum: 50", screen);
		Assert.Contains("TextPlayerLevel: LV 1", screen);
		Assert.DoesNotContain("Exception", game.Errors);
		Assert.Equal("1", game.Saved("9999_UNLOCK_CLOTHE0"));
		Assert.Equal("1", game.Saved("9999_UNLOCK_SDANCE1"));
		Assert.Equal("1", game.Saved("9999_UNLOCK_STAGE0"));
	}

	[Fact]
	public void QuitSavesAndTheNextStartRestores() {
		Game game = new Game();
		// Two spawner taps spend 2 of the starting 50 coins, and quit saves; the second Run reuses
		// the same Prefs file and must show 48.
		game.Run("wait 8; tap SpawnerPointBase; wait 1; tap SpawnerPointLeft; wait 1; quit");
		string screen = game.Run("wait 8; show");
		Assert.Contains("TextCoinNum: 48", screen);
		Assert.Contains("TextPlayerLevel: LV 1", screen);
	}
}
