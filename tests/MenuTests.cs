// J17 (menu), J18 help, J19 options, J20 shop, J21 friend, J22 ranking, J27 language of the help.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests {
	/// <summary>
	/// Waits 8 s for the opening to end and the HUD with MenuButton to appear, then opens the menu;
	/// every test here starts its command file with it.
	/// </summary>
	const string Open = "wait 8; tap MenuButton; wait 1; ";

	// what each `show` printed (each starts with the HUD's coin count)
	static string[] Shows(string output) { return output.Split("FacePanel/CoinBg/TextCoinNum").Skip(1).ToArray(); }

	[Fact]
	public void MenuOpensAndClosesWithItsButtonOrTheBackKey() {
		Game game = new Game();
		// Four shows: the menu open, closed with MenuCloseButton, opened again, then closed with
		// the escape key, so the HELP label is expected true, false, true, false.
		string[] shows = Shows(game.Run(Open + "show; tap MenuCloseButton; wait 1; show; tap MenuButton; wait 1; show; key escape; wait 1; show"));
		Assert.Equal(new[] { true, false, true, false }, shows.Select(s => s.Contains("MenuList/HelpButton/Label: HELP")));
		Assert.Contains("MenuList/RankingButton/Label: RANKING", shows[0]);
		Assert.DoesNotContain("Exception", game.Errors);
	}

	[Fact]
	public void HelpPagesTurnWithButtonsAndSwipesAndGoBack() {
		Game game = new Game();
		string[] shows = Shows(game.Run(Open + "tap HelpButton; wait 1; show; tap RightButton; wait 1; show; swipe left; wait 1; show; "
			+ "swipe right; wait 1; show; tap LeftButton; wait 1; show; tap LeftButton; wait 1; show; tap BackButton; wait 1; show; "
			+ "tap HelpButton; wait 1; show; key escape; wait 1; show"));
		// Each show is reduced to its one line starting with Help/Page. Substring(5, 5) keeps the
		// five characters after "Help/", e.g. "Page0" from "Help/Page0/Help_0: ...".
		// SingleOrDefault gives null when no help page is on screen.
		string[] pages = shows.Select(s => s.Split('\n').Where(l => l.StartsWith("Help/Page")).Select(l => l.Substring(5, 5)).SingleOrDefault()).ToArray();
		// Trace: RightButton and a left swipe move forward to Page2, a right swipe and LeftButton
		// move back to Page0, and LeftButton on Page0 goes to Page6. The nulls follow BackButton
		// and escape.
		Assert.Equal(new[] { "Page0", "Page1", "Page2", "Page1", "Page0", "Page6", null, "Page0", null }, pages);
		Assert.Contains("Help/Page0/Help_0: Tap the screen to drop coins!", shows[0]);
		Assert.Contains("MenuList/HelpButton", shows[8]);	// back in the menu
		Assert.DoesNotContain("Exception", game.Errors);
	}

	[Fact]
	public void OptionTogglesSaveApplyAndShowTheSavedStates() {
		Game game = new Game();
		// The four toggles are each tapped once. A move on a named object prints "no active object
		// <name>" when none is active, so it serves as a presence check for the BGM and for the
		// sound a tap spawns.
		string output = game.Run(Open + "tap OptionButton; wait 1; tap OptionBGMButton; tap OptionSEButton; tap OptionVibeButton; tap OptionWakeLockButton; "
			+ "wait 1; move BGMStage0(Clone) 0 0 0; tap BackButton; wait 0.1; move SoundButton000(Clone) 0 0 0");
		Assert.Contains("no active object BGMStage0(Clone)", output);	// BGM stopped
		Assert.Contains("no active object SoundButton000(Clone)", output);	// the button's sound muted
		// Saved keys carry the "9999_" prefix found in the PlayerPrefs file; every tapped toggle
		// must now be stored as "1".
		foreach (string key in new[] { "SOUND_BGM_MUTE", "SOUND_SE_MUTE", "SOUND_VIBE_MUTE", "WAKE_LOCK" }) Assert.Equal("1", game.Saved("9999_" + key));

		// the next start: BGM muted from the start; the panel shows BGM off, so a tap turns it on again
		output = game.Run("wait 8; move BGMStage0(Clone) 0 0 0; tap MenuButton; wait 1; tap OptionButton; wait 1; tap OptionBGMButton; wait 0.2; move BGMStage0(Clone) 0 0 0");
		// The same Game reuses its Prefs file, so this second process starts with the saved mutes.
		// Exactly one missing-BGM line is expected, from the first move, because tapping
		// OptionBGMButton unmutes BGM before the second move.
		Assert.Single(output.Split('\n'), l => l == "no active object BGMStage0(Clone)");
		Assert.Equal("0", game.Saved("9999_SOUND_BGM_MUTE"));
		// Only BGM was toggled back, so SE stays "1".
		Assert.Equal("1", game.Saved("9999_SOUND_SE_MUTE"));
		Assert.DoesNotContain("Exception", game.Errors);
	}

	[Fact]
	public void ShopListsItsItemsAndAskingTheStoreCreditsNothing() {
		Game game = new Game();
		// The two buy buttons only make requests; after BackButton, neither the shop text nor a
		// fever candy count may be shown.
		string[] shows = Shows(game.Run(Open + "tap ShopButton; wait 1; show; tap FeverCandyBuyButton; tap SpeakerBuyButton; wait 1; tap BackButton; wait 1; show"));
		Assert.Contains("Shop/ShopListView/clip/list/obj00/TitleBar_0/ShopText: Fever Candy", shows[0]);
		Assert.Contains("obj00/Speaker/TextFrame/SpeakerTitle: Pump up the stage!", shows[0]);
		Assert.DoesNotContain("ShopText", shows[1]);
		Assert.DoesNotContain("FeverCandy/Num", shows[1]);
		// Saved returns null when no line has the key, so nothing was credited.
		Assert.Null(game.Saved("9999_shopFeverCandy"));
		Assert.DoesNotContain("Exception", game.Errors);
	}

	// what the store calls for a paid item (never called by the stand-in store)
	[Fact]
	public void BuyItemCreditsFeverCandiesOrASpeaker() {
		// Runs the game code in this process rather than through Game: a fresh PlayerPrefs path,
		// then ResetPlayerPrefs and load, so the counts start from an empty file.
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "endance-shop-" + Guid.NewGuid().ToString("N") + ".txt"));
		Host.ResetPlayerPrefs();
		PurchasedItemState.load();
		ItemShop shop = (ItemShop)new GameObject("ItemShop").AddComponent(typeof(ItemShop));
		// Product ids are the bundle identifier plus a suffix; fcan10 must add 10 candies, spxx
		// must set the last Speaker to 1, and spbl must leave every speaker at 0.
		shop.buyItem(Property.BundleIdentifier + ".fcan10");
		shop.buyItem(Property.BundleIdentifier + ".spbl");
		shop.buyItem(Property.BundleIdentifier + ".spxx");
		Assert.Equal(10, PurchasedItemState.getFeverCandyNum());
		Assert.Equal(new[] { 0, 0, 0, 1 }, Enum.GetValues<PurchasedItemState.Speaker>().Select(PurchasedItemState.getSpeakerState));
	}

	[Fact]
	public void FriendLogsInToFacebookAndPostsTheScreenshot() {
		Game game = new Game();
		// Deleting the post file first means the final read sees only this run's post.
		string post = Path.Combine(Path.GetTempPath(), "fb_post.txt");
		File.Delete(post);
		string[] shows = Shows(game.Run(Open + "tap FriendButton; wait 1; show; tap InviteButton; tap IDButton; tap FBButton; wait 1; tap FBButton; wait 1; show; "
			+ "tap ButtonYes; wait 4; show; tap ButtonClose; wait 1; show"));
		// In C#, "\\n" is a backslash followed by n, so the label must contain those two
		// characters as shown.
		Assert.Contains("Friend/FriendShareExplain: Invite friends to get Fever Candy!\\n(5 invites left)", shows[0]);
		Assert.Contains("Dialog(Clone)/Message: Post this photo\\nto Facebook?", shows[1]);
		Assert.Contains("Dialog(Clone)/Message: Posted to Facebook!", shows[2]);
		Assert.DoesNotContain("Dialog(Clone)", shows[3]);
		// The post holds a title line, then the bear's EXP, which is 0 in a new game.
		Assert.Equal("Endance\nMy bear Kuma has reached 0 EXP!", File.ReadAllText(post));
		Assert.DoesNotContain("ReadPixels", game.Errors);	// the screen is read once the frame is drawn
		Assert.DoesNotContain("Exception", game.Errors);
	}

	[Fact]
	public void RankingListsItsRows() {
		Game game = new Game();
		string screen = game.Run(Open + "tap RankingButton; wait 1; show");
		// Counts rows whose names start with obj0; exactly five are expected.
		Assert.Equal(5, screen.Split('\n').Count(l => l.StartsWith("Ranking/RankingListView/clip/list/obj0")));
		Assert.Contains("list/obj00/RankingText: Natural", screen);
		Assert.DoesNotContain("Exception", game.Errors);
	}

	[Fact]
	public void HelpIsInJapaneseOnAJapaneseSystem() {
		// Lang becomes the Player's LANG variable and picks the help text's language.
		Game game = new Game { Lang = "ja_JP.UTF-8" };
		string screen = game.Run(Open + "tap HelpButton; wait 1; show");
		Assert.Contains("Help/Page0/Help_0: 画面をタップしてコインを落とそう！", screen);
		Assert.DoesNotContain("Tap the screen", screen);
	}
}
