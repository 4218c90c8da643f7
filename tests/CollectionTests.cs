// J12-J17: the collection menu and its screens (costumes, dances, sweets, stages), costume exp and unlocks, map pieces.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class CollectionTests {
	// a new game with these saved keys (9999_ prefix, int values) added
	static Game With(params string[] keys) {
		Game game = new Game();
		string text = "";
		for (int i = 0; i < keys.Length; i += 2) text += "i\t9999_" + keys[i] + "\t" + keys[i + 1] + "\n";
		File.WriteAllText(game.Prefs, text);
		return game;
	}

	[Fact]
	public void CollectionMenuShowsTheRates() {
		Game game = new Game();
		string screen = game.Run("wait 8; tap CollectionButton; wait 1; show");
		Assert.Contains("CollectionLast/Costume/CostumeGaugeText: 5%", screen);	// 1 of 20 worn
		Assert.Contains("CollectionLast/Dance/DanceGaugeText: 2%", screen);		// 1 of 40
		Assert.Contains("CollectionLast/Food/FoodGaugeText: 0%", screen);
		Assert.Contains("CollectionLast/Stage/StageGaugeText: 20%", screen);	// 1 of 5
		Assert.DoesNotContain("Exception", game.Errors);
	}

	[Fact]
	public void CostumeListLockAndWear() {
		// The saved level counts from 0: a stored 2 shows as "Lv.3".
		Game game = With("UNLOCK_CLOTHE1", "1", "UNLOCK_CLOTHE_LEVEL_1", "2");
		string screen = game.Run("wait 8; tap Costume; wait 1; tap Lock05; wait 1; show; tap Close; wait 1; tap obj01; wait 1; show; "
			+ "tap CostumeDialogButton; wait 3; show; tap SpawnerPointBase; wait 3; show; quit");
		Assert.Contains("obj00/CostumeButton/ButtonText: Wearing", screen);
		Assert.Contains("obj01/CostumeText: Pajamas", screen);
		Assert.Contains("obj01/CostumeGauge/GaugeP: Lv.3", screen);
		Assert.Contains("obj02/CostumeText: Secret Costume No.3", screen);
		Assert.Contains("LockDialog/LockText: Raise \"Secret Costume No.5\" to Lv. MAX", screen);
		Assert.Contains("CostumeDialog/TitleName: Pajamas", screen);
		Assert.Contains("CostumeDialog/CostumeDialogButton/ButtonText: Wear", screen);
		Assert.Contains("DanceName/DanceNameText: Pajamas", screen);		// the costume's dance is previewed
		Assert.Contains("FacePanel/TextClothLevel: 3", screen);			// the HUD after the preview (it was 1)
		Assert.Equal("1", game.Saved("9999_CURRENT_CLOTHE"));
		Assert.DoesNotContain("Exception", game.Errors);
	}

	[Fact]
	public void CostumeExpReachesMaxAndUnlocksTheNext() {
		// costume 0 at Lv.4 with 9 of 10 exp: one coin paid out tops it; costume 1 asks for costume 0 at MAX
		Game game = With("UNLOCK_CLOTHE_LEVEL_0", "3", "UNLOCK_CLOTHE_EXP0", "9");
		string screen = game.Run("wait 8; move Coin(Clone) 0 2 -7; wait 1; show; wait 4; show; tap Costume; wait 1; show; quit");
		Assert.Contains("MessageCOSTUME_MAX/Label", screen);
		Assert.Contains("MessageNEW_COSTUME/Label", screen);
		Assert.Contains("FacePanel/TextClothLevel:  MAX", screen);
		Assert.Contains("obj01/CostumeText: Pajamas", screen);
		Assert.Contains("obj01/New/Label: NEW", screen);
		Assert.Equal("4", game.Saved("9999_UNLOCK_CLOTHE_LEVEL_0"));
		Assert.Equal("1", game.Saved("9999_UNLOCK_CLOTHE1"));
		// Only the next costume unlocks; the one after it stays locked.
		Assert.Null(game.Saved("9999_UNLOCK_CLOTHE2"));
		Assert.DoesNotContain("Exception", game.Errors);
	}

	[Fact]
	public void DanceListAndPreview() {
		Game game = new Game();
		// obj01 is locked, so tapping it must not change the previewed dance before obj00 is
		// tapped.
		string screen = game.Run("wait 8; tap Dance; wait 1; show; tap obj01; wait 1; tap obj00; wait 3; show");
		Assert.Contains("obj00/DanceText: Kuma Dance 1", screen);
		Assert.Contains("obj01/DanceText: ???", screen);
		Assert.Contains("obj20/DanceText: Natural Dance", screen);	// the worn costume's dance
		Assert.Contains("GUIDance/GaugeText: 2%", screen);
		Assert.Contains("DanceName/DanceNameText: Kuma Dance 1", screen);	// a locked one (obj01) is not taken
		Assert.DoesNotContain("Exception", game.Errors);
	}

	[Fact]
	public void FoodListAndDetail() {
		Game game = With("sweets3", "2");
		string screen = game.Run("wait 8; tap Food; wait 1; tap FoodBg_obj04; wait 1; tap FoodBg_obj03; wait 1; show");
		Assert.Contains("FoodBg_obj03/FoodFrame_obj03/FoodText: Strawberry Donut", screen);
		Assert.Contains("FoodBg_obj03/FoodSum_obj03: x 2", screen);
		Assert.Contains("FoodBg_obj04/FoodFrame_obj04/FoodText: ???", screen);
		Assert.Contains("obj01/StarFrame/Text: Long coins come more often (+10%)", screen);
		Assert.Contains("FoodDialog/TitleName: Strawberry Donut", screen);
		Assert.Contains("FoodDialog/DescriptionText: A tasty Strawberry Donut.", screen);
		Assert.Contains("FoodDialog/FoodCountText: 2", screen);
		Assert.Contains("FoodDialog/DialogRewardText: Long coins come more often (+10%)", screen);
		Assert.DoesNotContain("Exception", game.Errors);
	}

	[Fact]
	public void StageListShowsPieces() {
		Game game = new Game();
		string screen = game.Run("wait 8; tap Stage; wait 1; show");
		Assert.Contains("obj00/StageText: Sweets Forest", screen);
		// By default stage 0 has all 12 pieces and stage 1 has 8.
		Assert.Contains("obj00/StageNumText: 12/12", screen);
		Assert.Contains("obj01/StageText: Stage2", screen);
		Assert.Contains("obj01/StageNumText: 8/12", screen);
		Assert.Contains("GUIStage/GaugeText: 20%", screen);
		Assert.DoesNotContain("Exception", game.Errors);
	}
}

// J12's rule in process (a piece reaches the scene only through the slot, at random): PieceState keeps the pieces; the
// twelfth unlocks the stage. Stage 4 is the last, so no next stage's map is loaded. PlayerPrefs are the process's own.
[CollectionDefinition("prefs in process", DisableParallelization = true)]
public class PrefsInProcess {
}

[Collection("prefs in process")]
public class PieceRuleTests {
	[Fact]
	public void TheTwelfthPieceUnlocksTheStage() {
		// Each run gets its own prefs file, so pieces from another run cannot count here.
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "endance-" + Guid.NewGuid().ToString("N") + ".txt"));
		Host.ResetPlayerPrefs();
		// Adds pieces 0..10: eleven pieces, one short of the twelve that unlock.
		for (int n = 0; n < 11; n++) PieceState.AddPiece(4, n);
		// A duplicate piece does not count, so the total stays at 11.
		PieceState.AddPiece(4, 3);
		Assert.Equal(11, PieceState.GetPieceCount(4));
		Assert.False(Data.GetStageUnlock(4));
		PieceState.AddPiece(4, 11);
		Assert.True(Data.GetStageUnlock(4));
		Assert.True(Data.IsNewStage(4));
		Assert.True(Data.IsStagePieceComplete(4, 11));
		// The new flag is expected to stay off after this; an extra piece that ran the unlock
		// again would turn it back on.
		Data.SetNewStage(4);
		PieceState.AddPiece(4, 11);		// an unlocked stage takes no more pieces
		Assert.False(Data.IsNewStage(4));
	}
}

// J12's tray and remover in process: a piece whose collider is its shape (map_pNNN under the piece, as ActionAddPiece
// builds it) is kept by the tray and taken whole by the remover. No scene: the tray asks a GameStateManager (not started)
// and the costume and candy tables.
[Collection("prefs in process")]
public class PieceShapeTests {
	/// <summary>
	/// The collider sits on the child shape, not on the object named after the piece. The tray and
	/// remover must therefore find the piece through the parent.
	/// </summary>
	static Collider Shape(string piece) {
		GameObject shape = new GameObject("map_p003(Clone)");
		shape.transform.parent = new GameObject(piece).transform;
		return (Collider)shape.AddComponent(typeof(BoxCollider));
	}

	[Fact]
	public void APieceCaughtByItsShapeIsKeptAndRemoved() {
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "endance-" + Guid.NewGuid().ToString("N") + ".txt"));
		Host.ResetPlayerPrefs();
		GameObject state = new GameObject("GameStateManager");
		// Made inactive before the component is added, so the manager is not started.
		state.SetActive(false);
		GameStateManager.sInstance = (GameStateManager)state.AddComponent(typeof(GameStateManager));
		GameObject tables = new GameObject("Parameter"), clothes = new GameObject("ClotheParam"), candies = new GameObject("CandyParam");
		clothes.transform.parent = candies.transform.parent = tables.transform;
		((ClotheParameter)clothes.AddComponent(typeof(ClotheParameter))).list = new ClotheParam[0];
		candies.AddComponent(typeof(CandyParameter));

		RemoverOK tray = (RemoverOK)new GameObject("RemoverOK").AddComponent(typeof(RemoverOK));
		tray.particl = new GameObject("particl");
		Collider kept = Shape("Piece1003");
		tray.SendMessage("OnTriggerEnter", kept);
		// "Piece1003" stands for stage 1, piece 3.
		Assert.True(Data.IsStagePiecePossession(1, 3));
		// The kept piece's parent is renamed with the "fp_" prefix.
		Assert.Equal("fp_Piece1003", kept.transform.parent.name);

		Collider fallen = Shape("Piece1004");
		new GameObject("Remover").AddComponent(typeof(Remover)).SendMessage("OnTriggerEnter", fallen);
		Assert.Equal("fp_Piece1004", fallen.transform.parent.name);
		Assert.Equal("fall", fallen.transform.parent.tag);
		// The static instance is cleared, so later tests in the collection do not see this
		// manager.
		GameStateManager.sInstance = null;
	}
}

// J12 through the start: a slot spin seeded to PIECE drops the one piece stage 1 lacks (Piece1011); in the tray it is
// kept and, the twelfth, unlocks the stage (NEW_STAGE); the Stage screen of the same session lists the stage by name.
public class PieceTests {
	[Fact]
	public void TheTwelfthPieceInTheTrayUnlocksTheNextStage() {
		Game game = new Game();
		// A first, short run creates the prefs file that the piece keys are appended to.
		game.Run("wait 0.1; quit");
		// The key is stage followed by piece: STAGEPIECE110 is stage 1, piece 10. With the default
		// 8, pieces 8..10 make 11, so Piece1011 is the twelfth.
		File.AppendAllText(game.Prefs, "i\t9999_UNLOCK_STAGEPIECE18\t1\ni\t9999_UNLOCK_STAGEPIECE19\t1\ni\t9999_UNLOCK_STAGEPIECE110\t1\n");
		// Both seeds are fixed, so the slot spin draws PIECE every run.
		string screen = game.Run("seed 753; wait 8; seed 12035; move CoinSlot(Clone) 0 2 -7; wait 10; move Piece1011 0 2 -7; wait 1; show; wait 2; show; tap Stage; wait 1; show; quit");
		Assert.Contains("PieceeMessage/Label: PIECE", screen);
		Assert.Contains("MessageNEW_STAGE/Label: NEW_STAGE", screen);
		Assert.Equal("1", game.Saved("9999_UNLOCK_STAGEPIECE111"));
		Assert.Equal("1", game.Saved("9999_UNLOCK_STAGE1"));
		Assert.Equal("1", game.Saved("9999_NEW_STAGE_1"));
		Assert.Contains("obj01/StageText: Seaside", screen);
		Assert.Contains("obj01/StageNumText: 12/12", screen);
		Assert.Contains("obj01/New/Label: NEW", screen);
		// Two of five stages unlocked: 40%.
		Assert.Contains("GUIStage/GaugeText: 40%", screen);
		Assert.DoesNotContain("Exception", game.Errors);
	}
}

// The list views' scroll ratio in process: a horizontal list moves left (negative x) as it scrolls; 0 at its start, 1 at its end.
[Collection("prefs in process")]
public class ListScrollTests {
	[Fact]
	public void AHorizontalListReportsItsScrollFromZeroToOne() {
		GameObject view = new GameObject("ListView"), clip = new GameObject("clip"), list = new GameObject("list");
		clip.transform.parent = view.transform;
		list.transform.parent = clip.transform;
		((exSoftClip)clip.AddComponent(typeof(exSoftClip))).width = 400;
		ListViewBase<ListObjBase> lv = (ListViewBase<ListObjBase>)view.AddComponent(typeof(ListViewBase<ListObjBase>));
		lv.p_ScrollDir = (int)ListViewBase<ListObjBase>.SCROLL_DIR.HORIZON;
		lv.p_ScrollWidth = 1000;
		list.transform.localPosition = new Vector3(-300, 0, 0);
		Assert.Equal(0.5f, lv.GetScrollPer());
		list.transform.localPosition = new Vector3(-600, 0, 0);
		Assert.Equal(1f, lv.GetScrollPer());
	}
}

// J14's rule in process
[Collection("prefs in process")]
public class DanceRuleTests {
	// the dances below the bear's level are unlocked (danceUnlockPLv: bear LV 1 from player LV 0, LV 2 from 99)
	[Fact]
	public void DancesBelowTheBearsLevelAreUnlocked() {
		// The singleton is created only if absent, since other in-process tests may already have
		// made it.
		if (ParameterEditor.sInstance == null) new GameObject("ParameterEditor").AddComponent(typeof(ParameterEditor));
		ParameterEditor.sInstance.danceUnlockPLv = new[] { 0, 0, 99 };
		KumaLvState.init();
		Assert.Equal(new[] { true, false }, new[] { KumaLvState.isDanceUnlocked(0), KumaLvState.isDanceUnlocked(1) });
	}
}
