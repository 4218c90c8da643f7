// Rules of the game that rest on the runtime: TweenMover's moving panels hold GUIManager's buttons.
using Xunit;

public class RuntimeTests {
	[Fact]
	public void AButtonTappedWhileAPanelMovesInIsIgnored() {
		Game game = new Game();
		// BackButton comes with no wait after HelpButton, so it lands while Help is still moving
		// in; the second one, a second later, goes back.
		string[] shows = game.Run("wait 8; tap MenuButton; wait 1; tap HelpButton; tap BackButton; wait 1; show; tap BackButton; wait 1; show")
			.Split("FacePanel/CoinBg/TextCoinNum");
		Assert.Contains("Help/Page0/Help_0:", shows[1]);	// the first BackButton came while Help moved in
		Assert.DoesNotContain("Help/Page0", shows[2]);
		Assert.Contains("MenuList/HelpButton", shows[2]);
	}
}
