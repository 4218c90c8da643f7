// The scene's Data part: System/ParameterEditor, the Parameter tables (dances, costumes, stages, prizes, slot, candies)
// and the GameStrings table read from GameStrings.tsv. Texts are [0] Japanese, [1] English.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

static partial class Scene {
	/// <summary>
	/// Shared by the builders below: BuildParameterEditor creates it, BuildDances reads its
	/// danceUnlockPLv and fills DanceList, and BuildPrizes fills PrizeList and the reward
	/// descriptions, so it must exist before any of them runs.
	/// </summary>
	public static ParameterEditor ParamEditor;
	// actionList (by ACTION_KIND) is left blank here for the slot part to fill
	public static SlotParameter SlotParam;

	/// <summary>
	/// Row = sweet set, column 0 Japanese and 1 English; BuildPrizes indexes it by set up to
	/// SweetsState.MAX_SWEETS_NUM / 3 - 1, so it needs at least that many rows.
	/// </summary>
	static readonly string[,] SweetNames = {
		{ "ケーキ", "Cake" }, { "ドーナツ", "Donut" }, { "クッキー", "Cookie" }, { "プリン", "Pudding" }, { "アイス", "Ice Cream" },
		{ "マカロン", "Macaron" }, { "キャンディ", "Candy" }, { "ワッフル", "Waffle" }, { "パフェ", "Parfait" }, { "タルト", "Tart" },
		{ "ゼリー", "Jelly" }, { "パンケーキ", "Pancake" }, { "マフィン", "Muffin" }, { "シュークリーム", "Cream Puff" }, { "ロールケーキ", "Swiss Roll" },
		{ "だんご", "Dango" }, { "大福", "Daifuku" }, { "クレープ", "Crepe" }, { "ムース", "Mousse" }, { "スコーン", "Scone" } };
	/// <summary>
	/// Row = flavour, picked by prize index % 3.
	/// </summary>
	static readonly string[,] Flavours = { { "いちご", "Strawberry" }, { "チョコ", "Chocolate" }, { "抹茶", "Matcha" } };
	/// <summary>
	/// Twenty rows: BuildClothes reads row i for costume i, and BuildDances reads row i - 20 for
	/// dance ids 20..39.
	/// </summary>
	static readonly string[,] CostumeNames = {
		{ "ナチュラル", "Natural" }, { "パジャマ", "Pajamas" }, { "セーラー", "Sailor" }, { "忍者", "Ninja" }, { "王様", "King" },
		{ "コック", "Chef" }, { "宇宙飛行士", "Astronaut" }, { "海賊", "Pirate" }, { "サンタ", "Santa" }, { "消防士", "Firefighter" },
		{ "魔法使い", "Wizard" }, { "カウボーイ", "Cowboy" }, { "着物", "Kimono" }, { "探偵", "Detective" }, { "野球", "Baseball" },
		{ "ロックスター", "Rock Star" }, { "おまわりさん", "Police" }, { "天使", "Angel" }, { "侍", "Samurai" }, { "ゴールド", "Gold" } };
	/// <summary>
	/// One row per stage of BuildStages, so exactly five are read.
	/// </summary>
	static readonly string[,] StageNames = {
		{ "おかしの森", "Sweets Forest" }, { "海辺", "Seaside" }, { "お城", "Castle" }, { "夜の街", "Night Town" }, { "宇宙", "Outer Space" } };
	// by SweetsState.BONUS
	static readonly string[,] BonusTexts = {
		{ "ビッグコインが出やすくなる", "Big coins come more often" }, { "ロングコインが出やすくなる", "Long coins come more often" },
		{ "カベが出やすくなる", "Walls come more often" }, { "おかしが出やすくなる", "Sweets come more often" },
		{ "フィーバーが長くなる", "Fever lasts longer" } };

	/// <summary>
	/// Every viewName and description array is in this [Japanese, English] order.
	/// </summary>
	static string[] Two(string ja, string en) { return new[] { ja, en }; }
	static string[] Two(string[,] t, int i) { return new[] { t[i, 0], t[i, 1] }; }

	/// <summary>
	/// The ParameterEditor goes first because the table builders after it read it or write into it;
	/// the other tables hang under one Parameter object.
	/// </summary>
	static void BuildData() {
		BuildParameterEditor();
		GameObject p = Obj("Parameter");
		BuildDances(p);
		BuildClothes(p);
		BuildStages(p);
		BuildPrizes(p);
		BuildSlot(p);
		BuildCandies(p);
		BuildGameStrings();
	}

	// bear levels (kumaLv 0..20): a new dance at LV 1, 2, then every 3 LVs (5, 8, .. 56)
	static void BuildParameterEditor() {
		ParamEditor = Add<ParameterEditor>("ParameterEditor", Obj("System"));
		ParamEditor.hungryReduceInrervalHour = 1;
		ParamEditor.hungryReducePoint = 1;
		ParamEditor.kumaLvPoint = new int[KumaLvState.MAX_KUMA_LV + 1];
		ParamEditor.danceUnlockPLv = new int[KumaLvState.MAX_KUMA_LV + 1];
		ParamEditor.feverTime = new int[KumaLvState.MAX_KUMA_LV + 1];
		for (int i = 0; i <= KumaLvState.MAX_KUMA_LV; i++) {
			ParamEditor.kumaLvPoint[i] = 10 * i;
			// Levels 0 and 1 map to themselves, and then 3i - 4 applies: level 2 gives 2, level 3
			// gives 5, level 20 gives 56.
			ParamEditor.danceUnlockPLv[i] = i < 2 ? i : 3 * i - 4;
			// Level 0 gives 20 s and level 20 gives 40 s.
			ParamEditor.feverTime[i] = 20 + i;		// seconds
		}
		// Ten ura steps: levels 100, 150 .. 550 with dance speeds 1.1 .. 2.0.
		ParamEditor.uraModeLv = new int[10];
		ParamEditor.uraModeDanceSpeed = new float[10];
		for (int i = 0; i < 10; i++) {
			ParamEditor.uraModeLv[i] = 100 + 50 * i;
			ParamEditor.uraModeDanceSpeed[i] = 1.1f + 0.1f * i;
		}
		// Both fields get the same array instance, so a write through one shows through the other.
		ParamEditor.playerLvRange = ParamEditor.hungryPointRange = new[] { 1, 10, 20, 30, 40, 50 };
		ParamEditor.playerLvPoint = new[] { 10, 20, 30, 40, 50, 60 };
		ParamEditor.hungryPoint = new[] { 4, 8, 12, 16, 16, 18 };
		ParamEditor.sweetsSpawningFrequency = 20;
	}

	// ids 0..19: the bear-level dances (id i = action P<i+1>; kumaLv n unlocks id n-1); ids 20..39: costume i's dance (id 20+i)
	// actions: ids 0..23 P1..P24, ids 24..39 Dance_22..Dance_37
	static void BuildDances(GameObject p) {
		DanceParameter d = Add<DanceParameter>("DanceParam", p);
		d.list = new DanceParam[40];
		ParamEditor.DanceList = new Dance[KumaLvState.MAX_KUMA_LV];
		for (int i = 0; i < 40; i++) {
			// Ids below 24 map to action i + 1 (P1..P24); from id 24 on, the action counts up from
			// Dance_22, so id 24 gives Dance_22 and id 39 gives Dance_22 + 15.
			int a = i < 24 ? i + 1 : (int)KumaActionManager.DanceActions.Dance_22 + i - 24;
			// Examples: id 5 loads clip "P06", and id 30 loads "dance 28".
			string clip = i < 24 ? "P" + a.ToString("D2") : "dance " + (22 + i - 24);
			// Ids below 20 are named by number; the rest take the name of costume i - 20.
			string[] view = i < 20 ? Two("クマダンス" + (i + 1), "Kuma Dance " + (i + 1))
				: Two(CostumeNames[i - 20, 0] + "のダンス", CostumeNames[i - 20, 1] + " Dance");
			d.list[i] = new DanceParam {
				name = view[1], viewName = view, id = i, action = (KumaActionManager.DanceActions)a, loadAnimClipName = clip,
				description = Two(view[0] + "をおどるよ。", "Kuma dances the " + view[1] + "."),
				unlockPlayerLevel = i < 20 ? ParamEditor.danceUnlockPLv[i + 1] : 0 };
			// DanceList holds only MAX_KUMA_LV entries, so only the first ids are listed there.
			if (i < KumaLvState.MAX_KUMA_LV) ParamEditor.DanceList[i] = new Dance { DanceName = view[0], DanceNameEnglish = view[1], index = i };
		}
	}

	// 20 costumes, max level 5 (levels 0..4); costume 0 worn at start, levels up after 3, 5, 8, 10 pay-outs (26 to MAX)
	// unlock: i%4 == 1 costume i-1 at MAX, 2 hold 100.. coins, 3 a fever of 30.. coins, 0 stage i/4 played
	static void BuildClothes(GameObject p) {
		ClotheParameter c = Add<ClotheParameter>("ClotheParam", p);
		c.maxLevel = 5;
		c.list = new ClotheParam[20];
		for (int i = 0; i < 20; i++) {
			// k grows by one every five costumes: costume 0 needs 3, 5, 8, 10 pay-outs, and
			// costume 10 (k = 3) needs 9, 15, 24, 30.
			int k = 1 + i / 5;
			ClotheParam e = new ClotheParam {
				name = CostumeNames[i, 1], viewName = Two(CostumeNames, i), id = i, price = 100 * i, danceId = 20 + i,
				description = Two("「" + CostumeNames[i, 0] + "」の衣装を着たクマ。", "Kuma in the " + CostumeNames[i, 1] + " costume."),
				expTable = new[] { 3 * k, 5 * k, 8 * k, 10 * k }, modelName = "kuma_" + i.ToString("D2") };
			// Costume 0 sets no unlock flag.
			if (i > 0) {
				switch (i % 4) {
				// For example, costume 5 needs costume 4 at MAX.
				case 1: e.isCostume = true; e.targetCosID = i - 1; break;
				// Costume 2 needs 100 coins, costume 6 needs 200, and costume 18 needs 500.
				case 2: e.isCoin = true; e.targetCoinCount = 100 * (i / 4 + 1); break;
				// Costume 3 needs a 30-coin fever, and costume 7 needs 60.
				case 3: e.isFever = true; e.targetFeverCoin = 30 * (i / 4 + 1); break;
				// Costume 4 needs stage 1 played, and costume 16 needs stage 4.
				default: e.isStage = true; e.targetStage = i / 4; break;
				}
			}
			c.list[i] = e;
		}
	}

	// 5 stages: model Stage/m00<i>, BGM Sound/BGM/BGMStage<i>; stage 0 has all 12 pieces, the others 8 (pieces 8..11 to find)
	static void BuildStages(GameObject p) {
		StageParameter s = Add<StageParameter>("StageParam", p);
		s.list = new StageParam[5];
		for (int i = 0; i < 5; i++) {
			bool[] pieces = new bool[StageParameter.pieceCount];
			// Stage 0 starts with every piece; the other stages start with pieces 0..7, leaving
			// the rest to find.
			for (int j = 0; j < pieces.Length; j++) pieces[j] = i == 0 || j < 8;
			s.list[i] = new StageParam {
				name = StageNames[i, 1], viewName = Two(StageNames, i), id = i, modelId = i, bgmName = "BGMStage" + i,
				description = Two(StageNames[i, 0] + "のステージ。", "The " + StageNames[i, 1] + " stage."),
				enableClothes = new int[0], pieceInit = pieces };
		}
	}

	// 60 sweets in 20 sets of 3 (flavours); set j = prizes 3j..3j+2 with reward j; sets 0, 1 appear at LV 1, set j at LV 5j
	static void BuildPrizes(GameObject p) {
		PrizeParameter pp = Add<PrizeParameter>("PrizeParam", p);
		pp.prizeList = new PrizeParam[SweetsState.MAX_SWEETS_NUM];
		ParamEditor.PrizeList = new Prize[SweetsState.MAX_SWEETS_NUM];
		for (int i = 0; i < SweetsState.MAX_SWEETS_NUM; i++) {
			// set groups three consecutive prizes, and f is the flavour within the set.
			int set = i / 3, f = i % 3;
			string[] view = Two(Flavours[f, 0] + SweetNames[set, 0], Flavours[f, 1] + " " + SweetNames[set, 1]);
			string[] text = Two(view[0] + "。あまくておいしい。", "A tasty " + view[1] + ".");
			// Prize 7 (set 2, flavour 1) gives rarity 2, level 10 and chance 20; prize 0 gives
			// rarity 1, level 1 and chance 30; sets from 10 up add 1 to rarity.
			int rare = 1 + f + (set >= 10 ? 1 : 0), level = set < 2 ? 1 : 5 * set, per = 30 - 10 * f;
			pp.prizeList[i] = new PrizeParam {
				name = "Food" + i.ToString("D3"), id = i, viewName = view, description = text, rarelity = rare,
				appearranceLevel = level, appearrancePer = per, sweetsPoint = 1, detailOffset = Vector3.zero, detailRotation = Vector3.zero };
			ParamEditor.PrizeList[i] = new Prize {
				PrizeName = view[0], PrizeNameEnglish = view[1], PrizeDescription = text[0], PrizeDescriptionEnglish = text[1],
				Index = i, Rarelity = rare, AppearanceLevel = level, AppearancePer = per, SweetsPoint = 1,
				DetailOffset = Vector3.zero, DetailRotation = Vector3.zero, Category = SweetNames[set, 1] };
		}
		// Integer division, so prizes past a whole multiple of three get no set.
		int sets = SweetsState.MAX_SWEETS_NUM / 3;
		pp.prizeBaseList = new PrizeBaseParam[sets];
		pp.rewardList = new PrizeRewardParam[sets];
		ParamEditor.PrizeRewardDescription = new string[sets];
		ParamEditor.PrizeRewardEnDescription = new string[sets];
		for (int j = 0; j < sets; j++) {
			// b cycles through the BONUS kinds and indexes BonusTexts, so that table needs
			// BONUS.NUM rows; pct rises by 10 every five sets: sets 0..4 get 10%, set 7 gets 20%,
			// set 19 gets 40%.
			int b = j % (int)SweetsState.BONUS.NUM, pct = 10 * (1 + j / 5);
			string[] text = Two(BonusTexts[b, 0] + "（+" + pct + "%）", BonusTexts[b, 1] + " (+" + pct + "%)");
			// prizeId ties set j to prizes 3j, 3j + 1 and 3j + 2, and rewardID ties it to reward
			// j.
			pp.prizeBaseList[j] = new PrizeBaseParam { name = SweetNames[j, 1], id = j, prizeId = new[] { 3 * j, 3 * j + 1, 3 * j + 2 }, rewardID = j };
			pp.rewardList[j] = new PrizeRewardParam { name = SweetNames[j, 1], id = j, rewardDescription = text, bonusKind = (SweetsState.BONUS)b, bonusRate = pct / 100f };
			ParamEditor.PrizeRewardDescription[j] = text[0];
			ParamEditor.PrizeRewardEnDescription[j] = text[1];
		}
	}

	// panels by SLOT_KIND; weights: misses 400, hits 480 of 880; the 3 reels are alike: CHERRY..NUM7 (9 planes, plane j = kind j+4)
	// FEVER drops the fever coin (FEVER_COIN)
	static void BuildSlot(GameObject p) {
		SlotParam = Add<SlotParameter>("SlotParam", p);
		SlotParam.stockMax = 8;
		// The index is the SLOT_KIND, paired with act at the same index; the four NONE weights sum
		// to 400 and the others to 480. Both arrays must stay the same length, because panels are
		// sized by per and read act by k.
		int[] per = { 200, 100, 60, 40, 150, 60, 50, 40, 60, 40, 50, 10, 20 };
		ACTION_KIND[] act = { ACTION_KIND.NONE, ACTION_KIND.NONE, ACTION_KIND.NONE, ACTION_KIND.NONE, ACTION_KIND.ADD_COIN, ACTION_KIND.COIN_BIG,
			ACTION_KIND.LONG, ACTION_KIND.WALL, ACTION_KIND.ADD_FOOD, ACTION_KIND.ADD_PIECE, ACTION_KIND.FEVER_COIN, ACTION_KIND.COIN4, ACTION_KIND.COIN_CENTER4 };
		SlotParam.panels = new SlotPanel[per.Length];
		for (int k = 0; k < per.Length; k++)
			SlotParam.panels[k] = new SlotPanel { name = ((SLOT_KIND)k).ToString(), kind = (SLOT_KIND)k, successPer = per[k], actionKind = act[k] };
		SlotParam.lines = new SlotLineParam[3];
		for (int i = 0; i < 3; i++) {
			// Each reel gets its own array holding every kind from CHERRY to NUM7, in enum order.
			SLOT_KIND[] kinds = new SLOT_KIND[SLOT_KIND.NUM7 - SLOT_KIND.CHERRY + 1];
			for (int j = 0; j < kinds.Length; j++) kinds[j] = SLOT_KIND.CHERRY + j;
			SlotParam.lines[i] = new SlotLineParam { kinds = kinds };
		}
		// Sized to ACTION_KIND.MAX with every entry left null.
		SlotParam.actionList = new GameObject[(int)ACTION_KIND.MAX];
	}

	// candy messages: even entries at 100, 300, 500, 700 exp points, odd ones when stage 1..4 is played
	static void BuildCandies(GameObject p) {
		CandyParameter c = Add<CandyParameter>("CandyParam", p);
		c.list = new CandyParam[8];
		for (int i = 0; i < c.list.Length; i++) {
			c.list[i] = new CandyParam { id = i };
			// Even entries need 100 * (i + 1) points: entry 0 needs 100 and entry 6 needs 700; odd
			// entry i needs stage (i + 1) / 2, so entry 1 needs stage 1 and entry 7 needs stage 4.
			if (i % 2 == 0) { c.list[i].isCoin = true; c.list[i].targetCoinCount = 100 * (i + 1); }
			else { c.list[i].isStage = true; c.list[i].targetStage = (i + 1) / 2; }
		}
	}

	// GameStrings.tsv: id<TAB>ja<TAB>en, # comments, "\n" written as two characters
	static void BuildGameStrings() {
		List<GameStrings.LocalStrings> list = new List<GameStrings.LocalStrings>();
		// The file is read beside the executable, and File.ReadAllLines throws if it is absent.
		foreach (string raw in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "GameStrings.tsv"))) {
			// Strips the carriage return that CRLF line endings leave after a split.
			string line = raw.TrimEnd('\r');
			if (line.Length == 0 || line.StartsWith("#")) continue;
			// Column 0 is the id and the following columns are the texts in Strings order.
			string[] f = line.Split('\t');
			GameStrings.LocalStrings s = new GameStrings.LocalStrings();
			s.ID = f[0];
			// Copies at most Strings.Length texts, drops extra columns and leaves slots unset
			// where columns are missing; a literal backslash-n becomes a newline.
			for (int i = 1; i < f.Length && i <= s.Strings.Length; i++) s.Strings[i - 1] = f[i].Replace("\\n", "\n");
			list.Add(s);
		}
		// The array keeps the file's order, and duplicate ids are kept as separate entries.
		Add<GameStrings>("GameStrings").Strings = list.ToArray();
	}
}
