/*
 * Drives the game's on-screen interface from one persistent MonoBehaviour. Awake claims the static
 * instance and loads language-specific textures. Start fills the HUD, the pooled coin pop-ups and
 * the collection lists, and Update polls game state every frame to refresh coins, level, costume,
 * hunger meter and experience gauge. Other code reports events through static methods such as
 * SetMessage and SetPrizeMessage, which enqueue them, and Update shows the oldest queued message
 * only while no message object is active. Press handlers and IsButton move between face,
 * collection, help, option and ending screens, changing GUISTATE and the GameStateManager state
 * together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GUIの実装
/// </summary>
public partial class GUIManager : MonoBehaviour
{
	/// <summary>コインバックを表示できる最大数</summary>
	public const int MessageCoinMax = 14;

	/// <summary>
	/// Backing field of the singleton, assigned once in Awake. Most static helpers below return
	/// early while it is null, so calls made before Awake are ignored.
	/// </summary>
	private static GUIManager sInstance;
	
	/// <summary>送信画像存在フラグ</summary>
	public static bool SendImage = false;

	/// <summary>GUI状態</summary>
	public GUISTATE state;
	
	/// <summary>クマベース</summary>
	public Transform KumaBase;
	
	/// <summary>U-Iカメラ</summary>
	public Camera UICamera;
	
	/// <summary>パラメータエディタ</summary>
	public ParameterEditor ParamEditor;			// バラメーターの編集

	/// <summary>ローカライズ用マテリアル</summary>
	public Material LocalizeMaterial;
	/// <summary>コインマテリアル</summary>
	public Material CoinLocalizeMaterial;
	/// <summary>ヘルプ用マテリアル</summary>
	public Material HelpMaterial;
	/// <summary>裏モード用マテリアル</summary>
	public Material UraMaterial;

	// Panel
	/// <summary>パネルマネージャ</summary>
	public static UIPanelManager PanelManager;

	/// <summary>スポーナ</summary>
	public Spawner spawner;

	// 以下、旧型パネル
	/// <summary>ヘルプ用スクロールリスト</summary>
	public static UIScrollList HelpScrollList;

	/// <summary>空白リストアイテム</summary>
	public GameObject BlankListItem;

	/// <summary>おどりコレクションヘッダ用</summary>
	public static GameObject DanceHeaderPrefab;				//< おどり
	/// <summary>おかしコレクションヘッダ用</summary>
	public static GameObject PrizeHeaderPrefab;				//< おかし
	/// <summary>ダンス割合</summary>
	public static SpriteText mDancePercent = null;
	/// <summary>景品割合</summary>
	public static SpriteText mPrizePercent = null;
	
	// スプライトになった、全体にでかいパネル
	/// <summary>コレクションメニュー</summary>
	public GameObject CollectionMenu;
	
	/// <summary>デバッグパネル</summary>
	public static GameObject DebugPanel;
	
	/// <summary>フェースパネル</summary>
	public GameObject FacePanel;
	
	/// <summary>景品詳細パネル</summary>
	public GameObject PrizeDetailPanel;
	
	/// <summary>ヘルプパネル</summary>
	public static GameObject HelpPanel;
	
	/// <summary>オプションパネル</summary>
	public static GameObject OptionPanel;
	
	/// <summary>コレクションパネル</summary>
	public static GameObject CollectionPanel;
	
	/// <summary>ヘルプアイテムのプレハブ</summary>
	public static GameObject[] HelpItem;
	/// <summary>ヘルプアイテムのプレハブ配列</summary>
	private GameObject[] HelpItemPrefab = new GameObject[4];
	/// <summary>ヘルプ用テクスチャ</summary>
	private Texture2D HelpTexture2D = null;
	/// <summary>コイン用テクスチャ</summary>
	private Texture2D CoinTexture2D = null;
	
	// Sound
	/// <summary>PrizeGET音</summary>
	public GameObject SoundGetLevel3;

	/// <summary>FEVER音</summary>
	public GameObject SoundFeverStart;

	/// <summary>NEWDANCE音</summary>
	public GameObject SoundNewDance;

	/// <summary>FEVERコンボ</summary>
	public GameObject SoundConti3;
	
	/// <summary>壁ゲット音</summary>
	public GameObject SoundWallGet;

	/// <summary>特別コイン獲得音</summary>
	public GameObject SoundSpecialCoinGet;

	/// <summary>ノーマルボタン</summary>
	public GameObject SoundButton000;

	// NowDanceName
	/// <summary>今踊ってるダンス名表示</summary>
	public GameObject DanceName;

	/// <summary>ダンス名表示用テキスト</summary>
	public exSpriteFont DanceNameText;
	
	/// <summary>サウンドマネージャ</summary>
	public SoundManager m_SoundMan;
	
	/// <summary>コレクションゲージ</summary>
	public UIProgressBar DanceCollectionGauge;
	
	/// <summary>景品ゲージ</summary>
	public UIProgressBar PrizeCollectionGauge;

	
	// 踊りアイテムのコレクション
	/// <summary>踊りアイテムリスト</summary>
	public static GameObject DanceItemList;

	/// <summary>ダンスアイテムボタン</summary>
	public int DanceItemListButtonRowCount;

	/// <summary>ダンスアイテムボタンのオフセット</summary>
	public float DanceItemListButtonOffsetX;

	/// <summary>ダンスアイテムボタン増分</summary>
	public float DanceItemListButtonDeltaX;

	/// <summary>ダンスアイテムボタン</summary>
	public GameObject DanceItemButton;

	/// <summary>賞品コレクションキャプション</summary>
	public string prizeCaption;

	/// <summary>賞品コレクションキャプション英語</summary>
	public string prizeCaptionEn;

	/// <summary>賞品リストアイテムのプレハブ</summary>
	public GameObject PrizeListItemPrefab;
	
	// GUICollectionPrizeDetail
	/// <summary>賞品詳細画面カメラ</summary>
	public Camera PrizeDetailCamera;
	
	/// <summary>賞品詳細画面ピンチズーム</summary>
	public PinchZoom PrizeDetailPinchZoom;
	
	/// <summary>賞品詳細画面名前</summary>
	public SpriteText PrizeDetailName;
	
	/// <summary>賞品詳細画面説明文</summary>
	public SpriteText PrizeDetailDescription;
	
	/// <summary>賞品詳細画面希少価値</summary>
	public UIProgressBar PrizeDetailRarelity;
	
	/// <summary>賞品詳細画面ロケータ</summary>
	public GameObject PrizeItemLocator;
	
	/// <summary>CoinBG</summary>
	public GameObject CoinBg;
	/// <summary>所有コイン数</summary>
	public exSpriteFont TextCoinNum;
	/// <summary>コイン増える時間</summary>
	public exSpriteFont TextCoinUpCounter;
	/// <summary>プレイヤーレベル</summary>
	public exSpriteFont TextPlayerLevel;
	/// <summary>プレイヤー経験値</summary>
	public exSpriteFont TextPlayerExp;
	/// <summary>プレイヤー経験値ゲージ</summary>
	public Transform GaugePlayerExp;
	/// <summary>コインTop表示パネル</summary>
	public GameObject[] TopPanelCoins;
	/// <summary>現在装備中の衣装アイコン</summary>
	public exSprite CurrentCloth;
	/// <summary>現在装備中の衣装レベル</summary>
	public exSpriteFont TextClothLevel;
	
	/// <summary>天井を表示できるコインの数</summary>
	private int mTopPanelCoinCount;
	/// <summary>所有コインの数</summary>
	private int mCoinNum;
	/// <summary>プレイヤーレベル</summary>
	private int mPlayerLevel;
	/// <summary>プレイヤー経験値</summary>
	private int mExp = -1;
	/// <summary>現在の衣装</summary>
	private int mCurrentCloth;
	/// <summary>現在の衣装(Lv</summary>
	private int mCurrentClothLevel;

	// HungryGauge
	/// <summary>餓えバー</summary>
	public UIStateToggleBtn HungryFace;
	/// <summary>餓えメーター</summary>
	public exSpriteBorder HungryMetor;
	/// <summary>餓えポジション</summary>
	public exViewportPosition HungryPosition;
	/// <summary>餓えゲージゼロ</summary>
	public UIButton HungryEmpty;
	/// <summary>餓えゲージ最大</summary>
	public UIButton HungryFill;
	/// <summary>餓えメーターのオフセット量</summary>
	public float HungryMetorOffsetY = 10.0f;
	/// <summary>餓えメーターのオフセット量</summary>
	public float HungryMetorOffsetZ = 54.0f;
	/// <summary>餓えメーターの幅最大値</summary>
	public float HungryMetorRotationRange = 1.0f;
	/// <summary>餓えアニメーション間隔</summary>
	public float HungryAnimationInterval = 2.0f;
	
	/// <summary>餓え最終値</summary>
	private float mLastHungryRate = 0.0f;
	
	// Message
	/// <summary>メッセージキュー</summary>
	private Queue mMessageList;
	
	/// <summary>現在表示しているメッセージを管理</summary>
	private GameObject mMessage;
	
	/// <summary>メッセージアイテム</summary>
	public GameObject[] MessageItems;
	
	/// <summary>おやつ入手メッセージ</summary>
	public GameObject PrizeMessage;
	
	/// <summary>おやつ入手メッセージテキスト</summary>
	public GameObject PrizeMessageText;

	/// <summary>かけらゲットメッセージ</summary>
	public GameObject PieceeMessage;
	
	/// <summary>フィーバー発動メッセージ</summary>
	public GameObject FeverMessage;

	/// <summary>UIマネージャ</summary>
	public UIManager m_UIManager;
	
	/// <summary>フィーバー状態時のキャンディボタン</summary>
	public GameObject FeverCandy;
	
	// Option

	/// <summary>効果音</summary>
	public static UIStateToggleBtn OptionSEButton;

	/// <summary>おんがく</summary>
	public static UIStateToggleBtn OptionBGMButton;

	/// <summary>ゆれ</summary>
	public static UIStateToggleBtn OptionVibeButton;

	/// <summary>スリープ</summary>
	public static UIStateToggleBtn OptionWakeLockButton;

	/// <summary>賞品アイテムリスト</summary>
	private PrizeListItem[] PrizeListItemList = null;

	/// <summary>ダンスリストアイテムボタン</summary>
	private DanceListItemButton[] DanceListItemButtonList = null;
	
	// Tutorial
	/// <summary>チュートリアル</summary>
	public GameObject TutorialController;

	/// <summary>ノーコイン用</summary>
	public GameObject NoCoin;

	/// <summary>タッチヒアー</summary>
	public GameObject TouchHere;

	/// <summary>チュートリアルルール部分</summary>
	public GameObject TutRule;

	/// <summary>チュートリアルコレクション部分</summary>
	public GameObject TutCollection;
	
	/// <summary>チュートリアルフィーバー部分</summary>
	public GameObject TutFever;
	
	/// <summary>チュートリアルおやつ部分</summary>
	public GameObject TutPrize;
	
	/// <summary>チュートリアルおやつゲット部分</summary>
	public GameObject TutPrizeGet;

	/// <summary>チュートリアルmapPiece</summary>
	public GameObject TutMapPiece;
	
	/// <summary>チュートリアル服MAX</summary>
	public GameObject TutCostumeMAX;
	
	/// <summary>チュートリアル新ダンス</summary>
	public GameObject TutNewDance;
	
	/// <summary>チュートリアルフィーバーチャンス</summary>
	public GameObject TutFeverChance;
	
	/// <summary>チュートリアルフィーバーキャンディ</summary>
	public GameObject TutFeverCandy;

	/// <summary>チュートリアルフィーバーダンス</summary>
	public GameObject TutFeverDance;
	
	/// <summary>チュートリアルフィーバーコイン獲得</summary>
	public GameObject TutFeverCoinGet;
	
	/// <summary>チュートリアルスロット</summary>
	public GameObject TutSlot;
	
	/// <summary>チュートリアルマップピース完成</summary>
	public GameObject TutCompMapPiece;
	
	// Tutorial Flag
	/// <summary>チュートリアル表示済みフラグ</summary>
	private bool mTutCollection;
	/// <summary>
	/// Whether the fever tutorial was already shown. Start loads it from PlayerPrefs, and Update
	/// sets it once hunger passes half.
	/// </summary>
	private bool mTutFever;
	private bool mTutRule;

	// Feverchance
	/// <summary>FEVER終了表示</summary>
	public GameObject FeverEnd;
	
	/// <summary>FEVER終了時の獲得数</summary>
	public GameObject FeverEndNum;
	
	/// <summary>FEVERコンボ</summary>
	public GameObject FeverComboComponet;

	/// <summary>エンディングプレハブ</summary>
	public GameObject EndingPrefab;
	
	/// <summary>エンディングボタン生成済み</summary>
	public bool isEnding;
	
	// EndingSentence
	/// <summary>エンディングメッセージ</summary>
	public GameObject EndingMessage;

	/// <summary>通常エンディングを表示するか</summary>
	public bool showNormalEnd = true;
    
    // EndingUra
	/// <summary>裏エンディングメッセージ</summary>
	public GameObject UraEndingMessage;

	/// <summary>裏えんでぃん</summary>
	public GameObject UraEndingPrefab;

	/// <summary>裏モードパネル</summary>
	public GameObject UraModePrefab;

	/// <summary>裏モードヘッダ</summary>
	public GameObject UraHeaderPrefab;

	/// <summary>作ったよ</summary>
	public bool isUraModeCreated;

	/// <summary>終わったよ</summary>
	public bool isUraModeCompCreated;
    
    /// <summary>現在の状態</summary>
	private UraModeStatus uraModeStatusRef;
    
    /// <summary>Speed値</summary>
	private float uraModeSpeedVal;
	
	/// <summary>DanceLv</summary>
	public SpriteText mUraDanceLvText = null;
	
	/// <summary>MoreGamesボタン</summary>
	public UIButton mMoreGames;
	
	
	// Sripting Menu

	/// <summary>メニュー</summary>
	public TweenMover Menu;

	/// <summary>ヘルプ</summary>
	public TweenMover Help;

	/// <summary>オプション</summary>
	public TweenMover Option;

	/// <summary>ショップ</summary>
	public TweenMover Shop;

	/// <summary>フレンド</summary>
	public TweenMover Friend;

	/// <summary>きぐるみ</summary>
	public TweenMover Costume;
	
	/// <summary>ダンス</summary>
	public TweenMover Dance;

	/// <summary>ごはん</summary>
	public TweenMover Food;

	/// <summary>すてーじ</summary>
	public TweenMover Stage;

	/// <summary>ランキング</summary>
	public TweenMover Ranking;

	/// <summary>招待ダイアログ</summary>
	public TweenMover InviteDialog;

	/// <summary>メニュー開閉判定</summary>
	public bool isOpenJudgeMenu = false;

	/// <summary>コレクションメニュー開閉判定</summary>
	public bool isOpenJudgeCollection = false;

	/// <summary>フィーバーキャンディダイアログ開閉判定</summary>
	public bool isOpenJudgeFeverCanndyDialog = false;

	/// <summary>メニューボタン</summary>
	public GameObject MenuButton;

	/// <summary>コレクションボタン</summary>
	public GameObject CollectionButton;

	/// <summary>メニューリスト</summary>
	public GameObject MenuList;

	/// <summary>フィーバーキャンディダイアログ</summary>
	public GameObject FeverCandyDialog;

	/// <summary>ダンスゲージ</summary>
	public GameObject DanceGauge;

	/// <summary>コスチュームゲージ</summary>
	public GameObject CostumeGauge;

	/// <summary>フードゲージ</summary>
	public GameObject FoodGauge;

	/// <summary>ステージゲージ</summary>
	public GameObject StageGauge;

	/// <summary>ダンスゲージテキスト</summary>
	public exSpriteFont DanceGaugeText;

	/// <summary>コスチュームゲージテキスト</summary>
	public exSpriteFont CostumeGaugeText;

	/// <summary>フードゲージテキスト</summary>
	public exSpriteFont FoodGaugeText;

	/// <summary>ステージゲージテキスト</summary>
	public exSpriteFont StageeGaugeText;

	/// <summary>新アイテムアイコン</summary>
	public GameObject CollectionNewIcon;

	/// <summary>着ぐるみ用アイコン</summary>
	public GameObject CostumeNewIcon;

	/// <summary>踊りアイテム用アイコン</summary>
	public GameObject DanceNewIcon;

	/// <summary>フード用アイコン</summary>
	public GameObject FoodNewIcon;

	/// <summary>ステージアイテム用アイコン</summary>
	public GameObject StageNewIcon;

	/// <summary>エンディング用アイコン</summary>
	public GameObject EndingNewIcon;

	/// <summary>メニューのエンディング用アイコン</summary>
	public GameObject MenuEndingNewIcon;

	/// <summary>メインきぐるみ用アイコン</summary>
	public GameObject MainCostumeNewIcon;

	// iPadかなにか対応
	/// <summary>右上</summary>
	public GameObject RightTop;
	
	/// <summary>左上</summary>
	public GameObject LeftTop;
	
	/// <summary>ヘルプ</summary>
	private GUIHelp GUIHelp;

	/// <summary>iPhone専用</summary>
	public GameObject iOSFriend;
	
	/// <summary>And専用</summary>
	public GameObject AndFriend;
	
	/// <summary>ヘルプボタン</summary>
	public GameObject HelpButton;
	
	/// <summary>おぷしょんボタン</summary>
	public GameObject OptionButton;
	
	/// <summary>もっとゲーム</summary>
	public GameObject MoreGamesButton;
	
	/// <summary>ランキングボタン</summary>
	public GameObject RankingButton;
	
	/// <summary>おぷしょんボタンアイコン</summary>
	public GameObject OptionButtonIcon;
	
	/// <summary>おぷしょんボタンタイトル</summary>
	public GameObject OptionButtonTitle;

	// Message Coin
	/// <summary>コイン基本</summary>
	public GameObject MessageCoin;

	/// <summary>メッセージコインのプレハブ</summary>
	public GameObject[] MessageCoins = new GameObject[3];

	/// <summary>1枚コイン</summary>
	public GameObject[] MessageCoins1;

	/// <summary>2枚コイン</summary>
	public GameObject[] MessageCoins2;

	/// <summary>5枚コイン</summary>
	public GameObject[] MessageCoins5;

	/// <summary>スロットコイン</summary>
	public GameObject[] MessageCoinsSlot;

	/// <summary>エンディングボタン</summary>
	private UIButton endButton;
    
    /// <summary>表示中のピース</summary>
	private GameObject UIPiece = null;

	/// <summary>GUIコントローラ</summary>
	private static GUIController m_GUIController;

	/// <summary>ボタンプレス</summary>
	private static string m_TempButtonPress = string.Empty;

	/// <summary>確定したボタンプレス</summary>
	private static string m_ButtonPress = string.Empty;

	/// <summary>衣装アイコンの基準番号</summary>
	private static int clotheIconId = -1;

	/// <summary>Instance</summary>
	public static GUIManager Instance {
		// Stays null until the first GUIManager runs Awake; later duplicates never replace it.
		get {
			return sInstance;
		}
	}
	
	/// <summary>
	/// 起動時
	/// </summary>
	private void Awake()
	{
		// A second GUIManager, for example from reloading a scene that holds one, destroys its own
		// GameObject so the first instance stays the only one.
		if (sInstance != null) {
			//< もう作ってるし、意味ないから消えちゃう
			Destroy(gameObject);
			return;
		}
		// Cached from the Help panel's TweenMover object; IsButton checks its anim() before
		// letting the back button close help.
		this.GUIHelp = Help.GetComponent<GUIHelp>();
		
		// Freezes scaled game time from the moment the GUI starts. Update still runs, because
		// Unity calls Update regardless of timeScale.
		Time.timeScale = 0.0f;
		
		//< 私は唯一無二の存在よ
		sInstance = this;
		//< シーン遷移で削除されないように残しておく
		DontDestroyOnLoad(gameObject);
		// The material loads must happen in Awake, before any panel renders with LocalizeMaterial
		// or CoinLocalizeMaterial.
		loadLocalizedMaterial();
		loadCoinLocalizedMaterial();
		// The ura-mode texture loads at startup only when the saved URA_MODE flag is 1; otherwise
		// the static LoadUraModeMaterial can load it later.
		if((PlayerPrefs.GetInt("URA_MODE",0)) == 1){
			loadUraModeMaterial();
		}
        if (Property.language != SystemLanguage.Japanese)
        {
            // Destroy on a component removes only the UIButton component, not its GameObject, so
            // the button stops reacting outside Japanese.
            Destroy(mMoreGames);
        }
		FacebookAndroid.init("YOUR_FACEBOOK_APP_ID");
	}
	
	/// <summary>
	/// 起動時
	/// </summary>
	public void Start()
	{
		// The message queue exists only from Start on. The static enqueue methods and Update's
		// message display all rely on it.
		mMessageList = new Queue();
		DeployCollectionListItem();
		
		//空腹メーターの状態を反映
		float range = HungryMetorRotationRange * HungryState.getHungryRatio();
		HungryMetor.width = HungryMetorRotationRange - range;

		// Caches the level so Update can redraw the label only when LvState reports a different
		// value.
		mPlayerLevel = LvState.getLv();
		TextPlayerLevel.text = "LV " + mPlayerLevel;
		TextCoinNum.text = string.Empty + CoinState.get();
		
		// Shows the first N ceiling coins, where N is the allowed coin count. The loop walks from
		// the last index down, and find turns true at index N-1 and stays true. With 5 coins and N
		// = 3, indices 4 and 3 are hidden and 2, 1, 0 are shown. With N = 0, or N larger than the
		// array, no index matches and every coin is hidden.
		mTopPanelCoinCount = CoinState.getAllowCoinNum();
		bool find = false;
		for (int i = TopPanelCoins.Length - 1; i >= 0; --i) {
			if (i == mTopPanelCoinCount - 1) {
				find = true;
			}
			TopPanelCoins[i].gameObject.renderer.enabled = find;
		}
		
		// The fever-candy button appears only while at least one candy is owned, labelled with the
		// count, for example "x3".
		if (PurchasedItemState.getFeverCandyNum() > 0) {
			FeverCandy.SetActiveRecursively(true);
			FeverCandy.GetComponentInChildren<exSpriteFont>().text = "x" + PurchasedItemState.getFeverCandyNum();
		} else {
			FeverCandy.SetActiveRecursively(false);
			FeverCandy.active = false;
		}

		// clotheIconId is static, so the sprite index the icon starts with is captured once and
		// kept as the base. Icon index = base + costume number, so base 10 with costume 2 shows
		// sprite 12.
		if(clotheIconId == -1){
			clotheIconId = CurrentCloth.index;
		}
		mCurrentCloth = ClothState.CurrentCloth;
		CurrentCloth.SetSprite(CurrentCloth.atlas, clotheIconId + mCurrentCloth, false);
		mCurrentClothLevel = ClothState.GetClothLevel();
		// Shows the display string for the 1-based level. If that string is just the plain number
		// (level 0 gives "1") the text is white; any other string turns yellow.
		TextClothLevel.text = ClothState.GetLevelString(mCurrentClothLevel + 1);
		if (TextClothLevel.text == (mCurrentClothLevel + 1).ToString()) {
			TextClothLevel.topColor = Color.white;
			TextClothLevel.botColor = Color.white;
		} else {
			TextClothLevel.topColor = Color.yellow;
			TextClothLevel.botColor = Color.yellow;
		}
		
		NoCoin.SetActiveRecursively(false);
		// Tutorial flags are stored under keys prefixed with Property.SaveVersion(), so each save
		// version tracks them separately. A stored 0 or a missing key means not shown yet.
		if (PlayerPrefs.GetInt(Property.SaveVersion() + "TutorialCollection", 0) == 0) {
			mTutCollection = false;
		} else {
			mTutCollection = true;
		}
		if (PlayerPrefs.GetInt(Property.SaveVersion() + "TutorialFever", 0) == 0) {
			mTutFever = false;
		} else {
			mTutFever = true;
		}
		
		// mExp starts at -1, which never equals a real point count, so this first call always
		// fills the experience text and gauge.
		checkExpGauge();
		
		// Pools of MessageCoinMax (14) pop-up coins for each of the four kinds. GetMessageCoin
		// reuses an inactive one instead of instantiating during play.
		MessageCoins1 = new GameObject[MessageCoinMax];
		MessageCoins2 = new GameObject[MessageCoinMax];
		MessageCoins5 = new GameObject[MessageCoinMax];
		MessageCoinsSlot = new GameObject[MessageCoinMax];
		
		for (int i = 0; i < MessageCoinMax; ++i) {
			// Index 0 is the one-coin prefab, 1 the two-coin, 2 the five-coin and 3 the slot coin.
			// mSetMessageCoin maps its argument onto these pools.
			MessageCoins1[i] = (GameObject)Instantiate(MessageCoins[0]);
			MessageCoins2[i] = (GameObject)Instantiate(MessageCoins[1]);
			MessageCoins5[i] = (GameObject)Instantiate(MessageCoins[2]);
			MessageCoinsSlot[i] = (GameObject)Instantiate(MessageCoins[3]);

			// Every pooled coin is parented under MessageCoin and deactivated, so it stays hidden
			// until GetMessageCoin activates it.
			MessageCoins1[i].transform.parent = MessageCoin.transform;
			MessageCoins1[i].SetActiveRecursively(false);
			
			MessageCoins2[i].transform.parent = MessageCoin.transform;
			MessageCoins2[i].SetActiveRecursively(false);
			
			MessageCoins5[i].transform.parent = MessageCoin.transform;
			MessageCoins5[i].SetActiveRecursively(false);

			MessageCoinsSlot[i].transform.parent = MessageCoin.transform;
			MessageCoinsSlot[i].SetActiveRecursively(false);
		}
		// The static button queries (IsButtonPressed, IsButtonPush and the rest) return false
		// until this GUIController reference is set.
		m_GUIController = gameObject.GetComponent<GUIController>();
	}
	
	/// <summary>
	/// ローカライズ言語用マテリアル
	/// </summary>
	public void loadLocalizedMaterial()
	{
		//< 日本語じゃないんだ
		if (Property.language != Property.targetLanguage) {
			// The English texture is used whenever the device language differs from
			// Property.targetLanguage; the Jp texture is used only for the target language.
			Texture2D resource = (Texture2D)Resources.Load("LocalizeResource/GUILocalizedEnMaterial", typeof(Texture2D));
			LocalizeMaterial.mainTexture = resource;
		}
		else {
			Texture2D resource = (Texture2D)Resources.Load("LocalizeResource/GUILocalizedJpMaterial", typeof(Texture2D));
			LocalizeMaterial.mainTexture = resource;
		}
	}
	
	/// <summary>
	/// ローカライズ言語用マテリアル(コイン用
	/// </summary>
	public void loadCoinLocalizedMaterial()
	{
		//< 日本語じゃないんだ
		//< 英語UVです
		if (Property.language != Property.targetLanguage) {
			// CoinTexture2D keeps a reference to the loaded texture in addition to the material's.
			CoinTexture2D = (Texture2D)Resources.Load("LocalizeResource/outUV2", typeof(Texture2D));
			CoinLocalizeMaterial.mainTexture = CoinTexture2D;
		}
		
		//< 日本語UVです
		else {
			CoinTexture2D = (Texture2D)Resources.Load("LocalizeResource/outUV2", typeof(Texture2D));
			CoinLocalizeMaterial.mainTexture = CoinTexture2D;
		}
	}
	
	/// <summary>
	/// ローカライズ言語用マテリアル(ヘルプ用
	/// </summary>
	public void loadHelpLocalizedMaterial()
	{
		//< 日本語じゃないんだ
		if (Property.language != Property.targetLanguage) {
			// The help texture is loaded only when the help screen opens and is dropped by
			// releaseHelpLocalizedMaterial, so it does not stay in memory.
			HelpTexture2D = (Texture2D)Resources.Load("LocalizeResource/GUIHelpEnMaterial", typeof(Texture2D));
			HelpMaterial.mainTexture = HelpTexture2D;
		}else {
			HelpTexture2D = (Texture2D)Resources.Load("LocalizeResource/GUIHelpJpMaterial", typeof(Texture2D));
			HelpMaterial.mainTexture = HelpTexture2D;
		}
		
		//< ヘルプを言語別で読み込み、複製してリストに追加しとく
		for (int i = 0; i < HelpItem.Length; i++) {
			//< 翻訳データ読んでね
			if (Property.language != Property.targetLanguage) {
				HelpItemPrefab[i] = (GameObject) Resources.Load("Help/Help"+(i+1)+"en", typeof(GameObject));
			}
			else {
				HelpItemPrefab[i] = (GameObject) Resources.Load("Help/Help"+(i+1), typeof(GameObject));
			}
		}
		
		//< 読み込み終わったので、複製
		for (int i = 0; i < HelpItem.Length; i++) {
			HelpScrollList.AddItem((GameObject) Instantiate(HelpItemPrefab[i]));
		}
		// A blank item is appended after the last page as a final list entry.
		HelpScrollList.AddItem((GameObject) Instantiate(BlankListItem));
	}
	
	/// <summary>
	/// ローカライズ言語用マテリアルの、削除
	/// </summary>
	public void releaseHelpLocalizedMaterial()
	{
		// Empties the help scroll list that loadHelpLocalizedMaterial filled; the argument true
		// asks the list to destroy its items.
		HelpScrollList.ClearList(true);		// 破棄のはず
		
		for (int i = 0; i < HelpItem.Length; i++) {
			HelpItemPrefab[i] = null;
		}
		// Dropping both texture references lets the Resources.UnloadUnusedAssets call in
		// onHideHelpMenu free the help texture.
		HelpMaterial.mainTexture = null;
		HelpTexture2D = null;
	}
	
	/// <summary>
	/// ローカライズ言語用マテリアル(うら用
	/// </summary>
	public void loadUraModeMaterial()
	{
		// Same language rule as the other loaders; the file without an "En" suffix is used only
		// for the target language.
		if (Property.language != Property.targetLanguage) {
			Texture2D refer = (Texture2D)Resources.Load("LocalizeResource/GUIUraModeMaterialEn",typeof(Texture2D));
			UraMaterial.mainTexture = refer;
		}else {
			Texture2D refer = (Texture2D)Resources.Load("LocalizeResource/GUIUraModeMaterial",typeof(Texture2D));
			UraMaterial.mainTexture = refer;
		}
	}
	
	/// <summary>
	/// 未使用のメッセージコインを取得
	/// </summary>
	/// <returns>メッセージコイン</returns>
	private GameObject GetMessageCoin(int kind)
	{
		// kind -1 picks from the slot pool, 0 from one-coin, 1 from two-coin and 2 from five-coin.
		// It activates and returns the first inactive coin of that kind. When all 14 of that kind
		// are active, or kind is any other value, the loop ends and null is returned.
		for (int i = 0; i < MessageCoinMax; ++i) {
			if (kind == -1 && !MessageCoinsSlot[i].active) {
				MessageCoinsSlot[i].SetActiveRecursively(true);
				return MessageCoinsSlot[i];
			} else if (kind == 0 && !MessageCoins1[i].active) {
				MessageCoins1[i].SetActiveRecursively(true);
				return MessageCoins1[i];
			} else if (kind == 1 && !MessageCoins2[i].active) {
				MessageCoins2[i].SetActiveRecursively(true);
				return MessageCoins2[i];
			} else if (kind == 2 && !MessageCoins5[i].active) {
				MessageCoins5[i].SetActiveRecursively(true);
				return MessageCoins5[i];
			}
		}

		// Running out of coins is only logged, and only when Property.logging is on; callers must
		// handle the null.
		if (Property.logging) {
			Debug.LogWarning("None Message Coins !!");
		}
		return null;
	}
	
	/// <summary>
	/// 踊り画像ロード
	/// </summary>
	public void LoadDanceImage()
	{
		// Button i shows the texture of ParamEditor.DanceList[i], so the button list and DanceList
		// must share the same order.
		for (int i = 0; i < DanceListItemButtonList.Length; i++) {
			//< これのほうが早いので踊り画像もコレを使う
			DanceListItemButtonList[i].thumb.SetPixelToUV(ParamEditor.DanceList[i].DanceTexture);
			DanceListItemButtonList[i].thumb.SetTexture(ParamEditor.DanceList[i].DanceTexture);
		}
	}
	
	/// <summary>
	/// 踊り画像解放
	/// </summary>
	public void ReleaseDanceImage()
	{
		for (int i = 0; i < DanceListItemButtonList.Length; i++) {
			//< これのほうが早いので踊り画像もコレを使う
			DanceListItemButtonList[i].thumb.SetPixelToUV(null);
			DanceListItemButtonList[i].thumb.SetTexture((Texture2D)null);
		}
	}
	
	/// <summary>
	/// 景品画像ロード
	/// </summary>
	public void LoadPrizeImage()
	{
		// Each prize list item holds three prizes, so slot j of row i is prize k = i*3 + j. Row 2,
		// slot 1 is prize 7. Only textures still null are loaded, so repeated calls reuse the
		// loaded ones.
		for (int i = 0; i < PrizeListItemList.Length; i++) {
			for (int j = 0; j < 3; j++) {
				int k = i * 3 + j;
				if (ParamEditor.PrizeList[k].PrizeTexture == null) {
					ParamEditor.PrizeList[k].PrizeTexture = PrizeTexture.Load(k);
				}
			}
		}
	}
	
	/// <summary>
	/// 景品画像解放
	/// </summary>
	public void ReleasePrizeImage()
	{
		// Uses the same i*3 + j mapping. It clears both the thumbnail and the ParamEditor texture
		// so LoadPrizeImage loads them again next time.
		for (int i = 0; i < PrizeListItemList.Length; i++) {
			for (int j = 0; j < 3; j++) {
				int k = i * 3 + j;
				UIButton thumb = PrizeListItemList[i].GetComponent<PrizeListItem>().thumb[j];
				thumb.SetPixelToUV(null);
				thumb.SetTexture((Texture2D)null);
				ParamEditor.PrizeList[k].PrizeTexture = null;
			}
		}
	}
    #region 裏モードパネル
	/// <summary>
	/// 裏モードパネル
	/// </summary>
	public void assignUraModeStatus()
	{
		//裏モードを開放してるかどうか
		if (!LvState.getUraModeEnable()) {
			// Nothing is built or refreshed until ura mode is unlocked.
			return;
		}

		//ポップを作っていたら
		if (isUraModeCreated)
        {
			// On later calls the existing panel only gets its stars, description and level label
			// refreshed.
			if (uraModeStatusRef != null) {
				//ステータスを調整
				this.updateUraModeStars(uraModeStatusRef);
				this.updateUraModeDescription(uraModeStatusRef);
				// The label shows the ura level plus one, so internal level 0 reads "Lv 1".
				mUraDanceLvText.Text = "Lv "+(LvState.getUraModeLv(LvState.getLv()) + 1);
			}
		}
		else
        {
			// First call: adds the ura-mode status panel to the collection list and keeps its
			// UraModeStatus for the slider callback and later refreshes.
			GameObject refer = AddCollectionItem(UraModePrefab);
			UraModeStatus status = refer.GetComponent<UraModeStatus>();
			uraModeStatusRef = status;
			//ステータスを調整
			this.updateUraModeStars(uraModeStatusRef);
			this.updateUraModeDescription(uraModeStatusRef);

			//DanceSpeedのslider
			status.slider.scriptWithMethodToInvoke = this;
			status.slider.methodToInvoke = "onChangeSliderValue";
			// Shows the saved speed with one decimal, or the first entry of the speed table when
			// no speed has been saved.
			status.text.Text = PlayerPrefs.GetFloat("URA_DANCE_SPEED", ParameterEditor.getUraModeDanceSpeed()[0]).ToString("f1");
			
			// A header entry is added after the status panel, and its SpriteText becomes the level
			// label the refresh path updates.
			GameObject danceHead = AddCollectionItem(UraHeaderPrefab);
			mUraDanceLvText = danceHead.GetComponentInChildren<SpriteText>();
			mUraDanceLvText.Text = "Lv "+(LvState.getUraModeLv(LvState.getLv()) + 1);
			// Set only after both entries exist, so the add path runs once per GUIManager.
			isUraModeCreated = true;
		}

		//UraModeのEndingを追加。おやつは紐付かないよ。
		if (LvState.isUraModeCompleted() && !isUraModeCompCreated) {
			GameObject refer = AddCollectionItem(UraEndingPrefab);
			isUraModeCompCreated = true;
		}
	}

	/// <summary>
	/// sliderが変更されたときのCallback
	/// </summary>
	public void onChangeSliderValue()
	{
		// The slider cap depends on ura level: locked (below 0) forces the slider to 0 and speed
		// to 1; level 0 caps it at 0.05; higher levels cap it at lv/9, so level 9 allows the full
		// 1.0.
		int lv = LvState.getUraModeLv(LvState.getLv());
		float sliderValue, danceSpeed;
		if (lv < 0) {
			// lv is raised to 0 so the speed-table lookup below stays in range for a locked level.
			lv = 0;
			uraModeStatusRef.slider.Value = 0.0f;
			sliderValue = 0.0f;
			danceSpeed = 1.0f;
		}
		else {
			
			if (lv == 0) {
				sliderValue = 0.05f;
			}
			else {
				sliderValue = lv / 9f;
			}

			//制限値
			if (uraModeStatusRef.slider.Value >= sliderValue) {
				uraModeStatusRef.slider.Value = sliderValue;
			}

			//Lvによって、踊る回数を決める
			danceSpeed = (1 + uraModeStatusRef.slider.Value / sliderValue * (ParameterEditor.getUraModeDanceSpeed()[lv] - 1));
		}

		// Caps the speed at the level's table value.
		if (danceSpeed >= ParameterEditor.getUraModeDanceSpeed()[lv]) {
			danceSpeed = ParameterEditor.getUraModeDanceSpeed()[lv];
		}

		// The chosen speed is shown with two decimals, for example "x1.60", and saved as
		// URA_DANCE_SPEED, the value shown again when the panel is next built.
		uraModeSpeedVal = danceSpeed;
		uraModeStatusRef.text.Text = "x" + danceSpeed.ToString("f2");
		
		PlayerPrefs.SetFloat("URA_DANCE_SPEED", uraModeSpeedVal);
	}

	/// <summary>
	/// ステータスの調整
	/// </summary>
	/// <param name="ums">Ums.</param>
	private void updateUraModeDescription(UraModeStatus ums)
	{
		// The slider description switches On only above ura level 1; levels 1 and below show the
		// Off state.
		if (LvState.getUraModeLv(LvState.getLv()) > 1) {
			ums.sliderDesc.SetToggleState("On");
		}
		else {
			ums.sliderDesc.SetToggleState("Off");
		}
	}
	
	/// <summary>
	/// スターの状態を調整
	/// </summary>
	/// <param name="ums">Ums.</param>
	private void updateUraModeStars(UraModeStatus ums)
	{
		int lv = LvState.getUraModeLv(LvState.getLv());

		// Star i lights when i ≤ level, so level 2 lights stars 0, 1 and 2. A locked level
		// (negative) turns every star off.
		for (int i = 0; i < ums.stars.Length; i++) {
			if (lv < 0) {
				ums.stars[i].SetToggleState("Off");
			}
			else if (i <= lv) {
				ums.stars[i].SetToggleState("On");
			}
			else {
				ums.stars[i].SetToggleState("Off");
			}
		}
	}
    #endregion
	
	/// <summary>
	/// 踊りリストと賞品リストの更新
	/// </summary>
	public void assignAchieveList(){

		// The ending entry is added once, and only when both dance and sweets achievement rates
		// are exactly 1.
		if (!isEnding) {
			if (KumaLvState.getAchievementRate() == 1f && SweetsState.getAchievementRate() == 1f) {
				GameObject refer = AddCollectionItem(EndingPrefab);
				// The press handler is looked up under the child named "EndingButton". Its
				// callback is a method name: the ura ending once ura mode is complete, otherwise
				// the normal ending.
				UIButton button = refer.transform.Find("EndingButton").GetComponentInChildren<UIListItem>();
				string methodName = LvState.isUraModeCompleted()? "onPressStartUraEnding" : "onPressStartEnding";
				button.methodToInvoke = methodName;
				button.scriptWithMethodToInvoke = this;

				endButton = button;
				isEnding = true;
			}
		}
		else {
			// Later calls only re-point the existing button, because ura completion can change
			// after the entry was created.
			if (endButton != null) {
				string methodName = LvState.isUraModeCompleted()? "onPressStartUraEnding" : "onPressStartEnding";
				endButton.methodToInvoke = methodName;
			}
		}
		
		// Rates are shown as percentages with one decimal, so 0.456 becomes "45.6%".
		mDancePercent.Text = (KumaLvState.getAchievementRate() * 100f).ToString("f1")+"%";
		for(int i = 0; i < DanceListItemButtonList.Length; i++){
			DanceListItemButton item = DanceListItemButtonList[i];
			// Locked dances get a dark, 60% opaque tint and the name "???".
			if(!KumaLvState.isDanceUnlocked(i)){
				item.thumb.SetColor(new Color(0.0f, 0.0f, 0.0f, 0.6f));
				item.SetName("???");
			}else{
				item.thumb.SetColor(Color.white); 
				if(Property.language != Property.targetLanguage){
					item.SetName(ParamEditor.DanceList[i].DanceNameEnglish);
                    // English names are shrunk to character size 0.57.
                    item.SetCharacterSize(0.57f);
				}else{
					item.SetName(ParamEditor.DanceList[i].DanceName);
				}
			}
		}
		
		mPrizePercent.Text = (SweetsState.getAchievementRate() * 100f).ToString("f1")+"%";
		// count is the flat prize index across all rows and advances once per slot, matching the
		// i*3 + j mapping used by the image loaders.
		int count = 0;
        for (int i = 0; i < PrizeListItemList.Length; i++){		// 3つずつ
			PrizeListItem item = PrizeListItemList[i];
			//< 所有チェック用
			int counter = 0;
			for(int j = 0; j < 3; j++){
                int sweetsNum = SweetsState.getSweetsNum(count);
				// An unowned prize is tinted dark, has no count and shows "???"; an owned one is
				// tinted white and shows its count, such as "x2".
				if(sweetsNum == 0){
					AutoSpriteControlBase asc;
					UIButton thumb = item.thumb[j].GetComponent<UIButton>();

					asc = thumb;
					asc.SetColor(new Color(0.0f, 0.0f, 0.0f, 0.6f));

					SpriteText countLabel = item.count[j].GetComponent<SpriteText>();
					countLabel.Text = "";
					SpriteText prizeLabel = item.label[j].GetComponent<SpriteText>();
					prizeLabel.Text = "???";
				}else{
					AutoSpriteControlBase asc;
					UIButton thumb = item.thumb[j].GetComponent<UIButton>();
					asc = thumb;
					asc.SetColor(Color.white);

					SpriteText countLabel = item.count[j].GetComponent<SpriteText>();
					countLabel.Text = "x" + sweetsNum;

					SpriteText prizeLabel = item.label[j].GetComponent<SpriteText>();
					if(Property.language != Property.targetLanguage){
						prizeLabel.Text = ParamEditor.PrizeList[count].PrizeNameEnglish;
						// English prize names get a smaller, centred layout.
						prizeLabel.SetCharacterSize(0.55f);
						prizeLabel.SetLineSpacing(0.9f);
						prizeLabel.SetAlignment(SpriteText.Alignment_Type.Center);
					}else{
						prizeLabel.Text = ParamEditor.PrizeList[count].PrizeName;
					}
					counter++;
				}
				//バージョンアップ項目のためのフラグ
				if(counter == 3){
					item.GetComponent<PrizeListItem>().star.SetToggleState("On");
					if (Property.language != Property.targetLanguage)
					{
						item.GetComponent<PrizeListItem>().description.Text = ParamEditor.PrizeRewardEnDescription[i];
					}
					else
					{
						item.GetComponent<PrizeListItem>().description.Text = ParamEditor.PrizeRewardDescription[i];
					}
					// A completed reward description is drawn dark red, an incomplete one gray.
					item.GetComponent<PrizeListItem>().description.Color = new Color(0.14f, 0.0f, 0.0f,1.0f);
				}else{
					item.GetComponent<PrizeListItem>().star.SetToggleState("Off");
					if (Property.language != Property.targetLanguage)
					{
						PrizeListItem prize = item.GetComponent<PrizeListItem>();
						prize.description.SetCharacterSize(0.55f);
						prize.description.Text = ParamEditor.PrizeRewardEnDescription[i];
					}
					else
					{
						// Incomplete rewards in the target language are prefixed with
						// prizeCaption.
						item.GetComponent<PrizeListItem>().description.Text = prizeCaption + ParamEditor.PrizeRewardDescription[i];
					}
					item.GetComponent<PrizeListItem>().description.Color = Color.gray;
				}
                count++;
			}
		}
	}
	
	/// <summary>
	/// 毎フレーム更新
	/// </summary>
	public void Update()
	{
		// Sender Shared経由の画像送信後の処理
		if (SendImage) {

			// After an image has been sent, a Yes/No dialog asks whether to post to Facebook.
			GUIDialog dialog = GUIDialog.Show(Instance.transform,
				GameStrings.GetString("FBDialogText"),
				GUIDialog.GUIDialogButton.YesNo,
				true
				);
			// Yes posts only when a Facebook session is valid. Yes, No and escape all play the
			// click sound and return to the MAIN state.
			dialog.Callback = delegate(GUIDialog res_dialog, GUIDialog.GUIDialogButton button)
			{
				if (button == GUIDialog.GUIDialogButton.Yes && FacebookAndroid.isSessionValid())
				{
					FaceBookPostManager.sInstance.Post();
				}
				
				GUIManager.Instance.onClickSound();
				GameStateManager.getInstance().SetNextState(GameStateManager.STATE.MAIN);
			};
			dialog.EscapeCallback = delegate(GUIDialog res_dialog)
			{
				GUIManager.Instance.onClickSound();
				GameStateManager.getInstance().SetNextState(GameStateManager.STATE.MAIN);
			};
			// The flag is cleared right away so the dialog opens only once, and the game switches
			// to the GUIDIALOG state while it is open.
			SendImage = false;
			GameStateManager.getInstance().SetNextState(GameStateManager.STATE.GUIDIALOG);
		}
		
		// Button routing in IsButton runs only when TweenMover.getMoveCounter() returns true.
		if (TweenMover.getMoveCounter()) {
			IsButton();
		}

		//< Androidの戻るボタン
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (state == GUISTATE.DETAIL) {
				onPressPrizeDetailBackButton();
			}
			else if(state == GUISTATE.COLLECTION || state == GUISTATE.HELP || state == GUISTATE.OPTION) {
				onPressBackButton();
			}
		}

		Common.CustomTouch touchState;
		// Any touch dismisses the rule tutorial, but only after its intro animation has finished.
		// Once TutRule is destroyed, the null check stops this branch.
		if (Common.GetTouch(out touchState) && TutRule != null) {
			if(!TutRule.animation.IsPlaying("TutorialRule")){
				onPressTutorialRule();
			}
		}
		
		if (TouchHere != null && IsButtonPress("TouchHere")) {
			onPressTouchHere();
		}
		
		// Everything below runs only in the MAIN state and not while a dance preview is playing.
		if (GameStateManager.getInstance().GetState() != GameStateManager.STATE.MAIN) {
			return;
		}
		
		if(GameStateManager.getInstance().IsPreview()) {
			return;
		}
		
		//< コインの増減チェック
		if (mCoinNum != CoinState.get()) {
			//< 値が増えてたら
			if(CoinState.get() > mCoinNum){
				CoinBg.animation.Play();
			}
			mCoinNum = CoinState.get();
			TextCoinNum.text = string.Empty + mCoinNum;
			
			if (mCoinNum <= 0) {
				NoCoin.active = true;
			} else {
				NoCoin.active = false;
			}
		}

		//< コイン取得してない
		if (GameStateManager.getInstance().m_MainGameState.IsFever(false)
			||GameStateManager.getInstance().GetState() != GameStateManager.STATE.MAIN)
		{
			NoCoin.active = false;
		}
		
		//< コイン追加時間
		if (TextCoinUpCounter.text != CoinState.getCoinUpSec()) {
			TextCoinUpCounter.text = CoinState.getCoinUpSec();
		}
		
		//< プレイヤーレベル変わっとるとき
		if (mPlayerLevel != LvState.getLv()) {
			mPlayerLevel = LvState.getLv();
			TextPlayerLevel.text = "LV " + mPlayerLevel;
		}
		
		//< プレイヤー装備と履歴に差異がある時
		//< リソース空の時も反応しちゃう
		if (mCurrentCloth != ClothState.CurrentCloth || clotheIconId == -1) {
			if(clotheIconId == -1){
				clotheIconId = CurrentCloth.index;
			}
			mCurrentCloth = ClothState.CurrentCloth;
			CurrentCloth.SetSprite(CurrentCloth.atlas, clotheIconId + mCurrentCloth, false);
		}
		// Same level-string and colour rule as in Start, rerun only when the costume level
		// changes.
		if (mCurrentClothLevel != ClothState.GetClothLevel()) {
			mCurrentClothLevel = ClothState.GetClothLevel();
			
			TextClothLevel.text = ClothState.GetLevelString(mCurrentClothLevel + 1);
			if (TextClothLevel.text == (mCurrentClothLevel + 1).ToString()) {
				TextClothLevel.topColor = Color.white;
				TextClothLevel.botColor = Color.white;
			} else {
				TextClothLevel.topColor = Color.yellow;
				TextClothLevel.botColor = Color.yellow;
			}
		}
		// Reruns Start's ceiling-coin loop only when the allowed coin count changes.
		if (mTopPanelCoinCount != CoinState.getAllowCoinNum()) {
			mTopPanelCoinCount = CoinState.getAllowCoinNum();
			bool find = false;
			for (int i = TopPanelCoins.Length - 1; i >= 0; --i) {
				if (i == mTopPanelCoinCount - 1) {
					find = true;
				}
				TopPanelCoins[i].gameObject.renderer.enabled = find;
			}
		}
		
		// 空腹ゲージの位置調整
		if (KumaBase != null) {
			Vector3 viewportPoint = Vector3.zero;
			// The hunger gauge follows the character: its world position is projected to viewport
			// coordinates, 0 to 1 across the screen, for the gauge's position component.
			viewportPoint = Camera.main.WorldToViewportPoint(KumaBase.position);
			HungryPosition.x = viewportPoint.x;
			HungryPosition.y = viewportPoint.y;
		}
		
		
		// 一定以上の空腹時、アニメーション
		float hungryRate = HungryState.getHungryRatio();
		// mLastHungryRate eases toward the real ratio instead of jumping, and the meter is drawn
		// from the eased value.
		if (mLastHungryRate != hungryRate) {
			HungryState.setRatioValueChanged(false);
			
			// Step = 0.01 + 0.1 × gap. Moving from 0.2 to 0.8 gives a gap of 0.6, so the first
			// step is 0.07 (to 0.27), the next about 0.063. Steps shrink as the gap closes and
			// snap exactly onto the target when they would pass it.
			float speed = 0.01f;
			float gap = Mathf.Abs(mLastHungryRate - hungryRate);
			if (gap > 0) {
				speed += gap * 0.1f;
			}
			
			if (mLastHungryRate > hungryRate) {
				mLastHungryRate -= speed;
				if (mLastHungryRate <= hungryRate) {
					mLastHungryRate = hungryRate;
				}
			} else {
				mLastHungryRate += speed;
				if (mLastHungryRate >= hungryRate) {
					mLastHungryRate = hungryRate;
				}
			}
			float range = HungryMetorRotationRange * mLastHungryRate;
			HungryMetor.width = HungryMetorRotationRange - range;
		}
		
		// The gauge loops its animation only at exactly full hunger and stops below that.
		if (hungryRate == 1.0f) {
			if (!HungryPosition.animation.isPlaying) {
				HungryPosition.animation.Play();
			}
		} else {
			HungryPosition.animation.Stop();
		}
		
		// 空腹度が50%で、チュートリアルが未実施なら起動
		if (!mTutFever && hungryRate > 0.5f) {
			TutFever.SetActiveRecursively(true);
			TutFever.GetComponent<AnimationEndDestroy>().enabled = true;
			mTutFever = true;
			PlayerPrefs.SetInt(Property.SaveVersion() + "TutorialFever", 1);
		}
		
		// フィーバーキャンディを持っていれば表示
		if (PurchasedItemState.getFeverCandyNum() > 0) {
			FeverCandy.SetActiveRecursively(true);
			
			ShowTutorialFeverCandy();
			
			FeverCandy.GetComponentInChildren<exSpriteFont>().text = "x" + PurchasedItemState.getFeverCandyNum();
			
			
		} else if (FeverCandy.active) {
			FeverCandy.SetActiveRecursively(false);
		}
		
		// ゲージ増減
		checkExpGauge();
		checkCollectionRatioGauge();
		checkDanceRatioGauge();
		
		// messageCount is nonzero if any message is showing. The MessageItems loop stops at the
		// first active item, so it adds at most one.
		int messageCount = 0;
		for (int i = 0; i < MessageItems.Length; i++) {
			if (MessageItems[i].active) {
				messageCount++;
				break;
			}
		}
		if (PrizeMessage.active) {
			messageCount++;
		}
		if (PieceeMessage.active) {
			messageCount++;
		}
		if (FeverMessage.active) {
			messageCount++;
		}
		if (sInstance.FeverComboComponet.active) {
			messageCount++;
		}
		
		// メッセージを取得できるのなら、優先順でメッセージを表示する
		if (mMessageList.Count > 0 && messageCount == 0) {
			GUIMessage message = (GUIMessage)mMessageList.Dequeue();
			
			// メッセージ表示
			if (message.MessageId == MESSAGETYPE.CANDY) {
				Instantiate(SoundGetLevel3);
				MessageItems[(int)message.MessageId].GetComponent<MessageBg>().Show();
				PurchasedItemState.addFeverCandyNum(1);
			}
			else if (message.MessageId == MESSAGETYPE.PIECE) {
				Instantiate(SoundGetLevel3);
				PieceeMessage.GetComponent<MessageBg>().Show();
				// The piece message gets a 3D piece model built from the encoded stage and piece
				// number.
				SetPieceID(message.AttributeId);
				ShowTutorialMapPiece();
			}
			else if (message.MessageId == MESSAGETYPE.PRIZEGET) {
				Instantiate(SoundGetLevel3);
				PrizeMessage.GetComponent<MessageBg>().Show();
				mSetPrizeID(message.AttributeId);
			}
			else if (message.MessageId == MESSAGETYPE.FEVER) {
				Instantiate(SoundFeverStart);
				// From the second fever onward only the count-up is shown; the first fever shows
				// the full message and the fever-dance tutorial.
				if (GameStateManager.getInstance().GetFeverCount() > 1)
				{
					FeverMessage.GetComponent<MessageFeverBg>().ShowCountUp();
				}
				else
				{
					FeverMessage.GetComponent<MessageFeverBg>().Show();
					ShowTutorialFeverDance();
				}
			}
			else if (message.MessageId == MESSAGETYPE.NEWDANCE) {
				Instantiate(SoundNewDance);
				// new生成
				MessageItems[(int)message.MessageId].GetComponent<MessageBg>().Show();

				// A new dance cuts off eating and the speech balloon, then plays the dance at
				// index level - 1, so level 5 plays dance 4.
				if (GameStateManager.getInstance().p_KumaActionManager.IsEating()) {
					GameStateManager.getInstance().p_KumaActionManager.deleteEatingObject();
					GameStateManager.getInstance().p_KumaActionManager.FinishEatMode();
				}
				
				KumaActionManager.Instance.SetActiveBalloon(false);
				
				DanceParam danceParam = ParamManager.GetDanceParamId(KumaLvState.getKumaLv() - 1);
				KumaActionManager.Instance.InterruptAction(danceParam.action, 0, false);
			}
			else if (message.MessageId == MESSAGETYPE.NEWDANCE_COSTUME) {
				Instantiate(SoundNewDance);
				// new生成
				MessageItems[(int)message.MessageId].GetComponent<MessageBg>().Show();

				if (GameStateManager.getInstance().p_KumaActionManager.IsEating()) {
					GameStateManager.getInstance().p_KumaActionManager.deleteEatingObject();
					GameStateManager.getInstance().p_KumaActionManager.FinishEatMode();
				}
				
				KumaActionManager.Instance.SetActiveBalloon(false);
				
				// A costume-linked new dance plays the dance tied to the current costume.
				ClotheParam clotheParam = ParamManager.GetClotheParamId(Data.GetCurrentClothe());
				DanceParam danceParam = ParamManager.GetDanceParamId(clotheParam.danceId);
				KumaActionManager.Instance.InterruptAction(danceParam.action, 0, false);
			}
			else if (
				message.MessageId == MESSAGETYPE.NEW_COSTUME ||
				message.MessageId == MESSAGETYPE.NEW_STAGE ||
				message.MessageId == MESSAGETYPE.COSTUME_MAX) {
				Instantiate(SoundNewDance);
				MessageItems[(int)message.MessageId].GetComponent<MessageBg>().Show();
			}
			else if (message.MessageId == MESSAGETYPE.FEVERSU) {
				ShowFeverCombo(true);
			}
			else if (message.MessageId == MESSAGETYPE.FEVERFA) {
				ShowFeverCombo(false);
			}
			else if (message.MessageId == MESSAGETYPE.COIN3) {
				Instantiate(SoundConti3);
				// During fever these reward messages only spawn the item's prizeEvent prefab, when
				// one is set, instead of showing the banner.
				if (GameStateManager.getInstance().m_MainGameState.IsFever(false)) {
					if (MessageItems[(int)message.MessageId].GetComponent<MessageBg>().prizeEvent != null) {
						Instantiate(MessageItems[(int)message.MessageId].GetComponent<MessageBg>().prizeEvent);
					}
				} else {
					MessageItems[(int)message.MessageId].GetComponent<MessageBg>().Show();
				}
			}
			else if (
				message.MessageId == MESSAGETYPE.WALL ||
				message.MessageId == MESSAGETYPE.LVUPWALL) {
				Instantiate(SoundWallGet);
				if (GameStateManager.getInstance().m_MainGameState.IsFever(false)) {
					if (MessageItems[(int)message.MessageId].GetComponent<MessageBg>().prizeEvent != null) {
						Instantiate(MessageItems[(int)message.MessageId].GetComponent<MessageBg>().prizeEvent);
					}
				} else {
					MessageItems[(int)message.MessageId].GetComponent<MessageBg>().Show();
				}
			}
			else if(
				message.MessageId == MESSAGETYPE.MANY ||
				message.MessageId == MESSAGETYPE.LVUPCHANGE ||
				message.MessageId == MESSAGETYPE.LVUPBIG){
					Instantiate(SoundWallGet);
					MessageItems[(int)message.MessageId].GetComponent<MessageBg>().Show();
			}
			else if(message.MessageId == MESSAGETYPE.URAMODERULE){
					Instantiate(SoundGetLevel3);
					MessageItems[(int)message.MessageId].GetComponent<MessageBg>().Show();
				}
				else if(message.MessageId == MESSAGETYPE.URAMODELVUP){
					Instantiate(SoundNewDance);
					// At ura level 9 the level-up shows MessageItems[16] instead of the usual item
					// for this message type.
					if(LvState.getUraModeLv(LvState.getLv()) == 9){
						MessageItems[16].GetComponent<MessageBg>().Show();
					}else{
						MessageItems[(int)message.MessageId].GetComponent<MessageBg>().Show();
					}
				}
			else {
				// Any other message type plays the special-coin sound and follows the same fever
				// rule, indexing MessageItems by its numeric value.
				Instantiate(SoundSpecialCoinGet);
				if (GameStateManager.getInstance().m_MainGameState.IsFever(false)) {
					if (MessageItems[(int)message.MessageId].GetComponent<MessageBg>().prizeEvent != null) {
						Instantiate(MessageItems[(int)message.MessageId].GetComponent<MessageBg>().prizeEvent);
					}
				} else {
					MessageItems[(int)message.MessageId].GetComponent<MessageBg>().Show();
				}
			}
		}
		
		// Reaching level 4 on costume 0 triggers the costume-max tutorial; its saved flag keeps it
		// to one showing.
		if (Data.GetClotheLevel(0) == 4) {
			ShowTutorialCostumeMAX();
		}
		
		if (HungryState.getHungryRatio() >= 0.5f) {
			ShowTutorialFeverChance();
		}
	}
	
	/// <summary>
	/// コレクションゲージ確認
	/// </summary>
	private void checkCollectionRatioGauge()
	{
		// The flag is cleared before reading the rate, so the gauge updates once per reported
		// change.
		if (SweetsState.getRatioValueChanged()) {
			SweetsState.setRatioValueChanged(false);
			PrizeCollectionGauge.Value = SweetsState.getAchievementRate();
			
			// The collection tutorial appears once collection passes 5% and is destroyed after 10
			// seconds.
			if (!mTutCollection && SweetsState.getAchievementRate() > 0.05f && TutCollection != null) {
				TutCollection.SetActiveRecursively(true);
				Destroy(TutCollection, 10.0f);
				mTutCollection = true;
				PlayerPrefs.SetInt(Property.SaveVersion() + "TutorialCollection", 1);
			}
		}
	}
	
	/// <summary>
	/// ダンスゲージ確認
	/// </summary>
	private void checkDanceRatioGauge()
	{
		if (KumaLvState.getRarioValueChanged()) {
			KumaLvState.setRatioValueChanged(false);
			DanceCollectionGauge.Value = KumaLvState.getAchievementRate();
		}
	}
	
	/// <summary>
	/// プレイヤー経験値ゲージ確認
	/// </summary>
	private void checkExpGauge()
	{
		// Nothing is redrawn while the point count is unchanged.
		if (mExp == LvState.getNowPoint()) {
			return;
		}
		mExp = LvState.getNowPoint();
		
		int now = mExp;
		int next = LvState.getNextPoint();
		string str = now + "/" + next;
		if (TextPlayerExp.text != str) {
			TextPlayerExp.text = now + "/" + next;
		}
		
		// 現在しかとれないので、次まで
		int curr = LvState.getNowPoint() - LvState.getPrePoint();
		int nextTotal = LvState.getNextPoint() - LvState.getPrePoint();
		float ex = (float)curr / (float)nextTotal;
		GaugePlayerExp.localScale = new Vector3(ex, 1, 1);
	}
	
	/// <summary>
	/// メッセージを追加
	/// </summary>
	/// <param name="message">Ｍｅｓｓａｇｅ</param>
	public static void SetMessage(MESSAGETYPE message)
	{
		// Messages reported before the GUI exists are dropped.
		if (sInstance == null) {
			return;
		}
		GUIMessage guiMessage = new GUIMessage();
		guiMessage.MessageId = message;
		sInstance.mMessageList.Enqueue(guiMessage);
		//< 表示の仕方が色々あるので、１個じゃだめ><
		if (message == MESSAGETYPE.NEW_COSTUME) {
			sInstance.CostumeNewIcon.SetActiveRecursively(true);
			sInstance.MainCostumeNewIcon.SetActiveRecursively(true);
			sInstance.CollectionNewIcon.SetActiveRecursively(true);
		}
		else if (message == MESSAGETYPE.NEW_STAGE) {
			sInstance.StageNewIcon.SetActiveRecursively(true);
			sInstance.CollectionNewIcon.SetActiveRecursively(true);
			ShowTutorialNewStage();
		}
		else if(message == MESSAGETYPE.NEWDANCE) {
			ShowTutorialNewDance();
		}
	}

	/// <summary>
	/// おやつ入手のメッセージを追加
	/// </summary>
	/// <param name="PrizeID">おやつID</param>
	public static void SetPrizeMessage(int PrizeID)
	{
		// AttributeId carries the prize id that mSetPrizeID uses for the name and sprite.
		GUIMessage guiMessage = new GUIMessage();
		guiMessage.MessageId = MESSAGETYPE.PRIZEGET;
		guiMessage.AttributeId = PrizeID;
		sInstance.mMessageList.Enqueue(guiMessage);
	}
	
	/// <summary>
	/// パズル入手のメッセージを追加
	/// </summary>
	/// <param name="num">Number.</param>
	public static void SetPieceMessage(int num)
	{
		if (sInstance == null) {
			return;
		}
		
		GUIMessage pieceMessage = new GUIMessage();
		pieceMessage.MessageId = MESSAGETYPE.PIECE;
		// num is the encoded stage × 1000 + piece value that SetPieceID decodes.
		pieceMessage.AttributeId = num;
		sInstance.mMessageList.Enqueue(pieceMessage);
	}
	
	/// <summary>
	/// コイン獲得促す
	/// </summary>
	/// <param name="num">Number.</param>
	public static void SetMessageCoin(int num)
	{
		if (sInstance == null) {
			return;
		}
		// Forwards to the instance method, which picks the pool for the amount.
		sInstance.mSetMessageCoin(num);
	}
	
	/// <summary>
	/// ふぃーばーいべんと
	/// </summary>
	public static bool GetActiveFeverMessage()
	{
		if (sInstance == null) {
			return false;
		}
		// Reports whether the fever message object is currently active.
		return sInstance.FeverMessage.active;
	}
	
	/// <summary>
	/// ふぃーばーいべんと
	/// </summary>
	public static void HideFeverMessage()
	{
		if (sInstance == null) {
			return;
		}
		// Hides the fever message through its MessageFeverBg component.
		sInstance.FeverMessage.GetComponent<MessageFeverBg>().Hide();
	}
	
	/// <summary>
	/// ふぃーばーいべんと
	/// </summary>
	public static void FeverCountUp()
	{
		if (sInstance == null) {
			return;
		}
		// Plays the fever count-up on the fever message.
		sInstance.FeverMessage.GetComponent<MessageFeverBg>().ShowCountUp();
	}
	
	/// <summary>
	/// 顔GUIを隠す
	/// </summary>
	public static void HideFaceGUI()
	{
		if (sInstance == null) {
			return;
		}
		// Deactivates the whole face HUD panel.
		sInstance.FacePanel.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// エンディングGUIを表示
	/// </summary>
	public static void ShowEndingGUI()
	{
		if (sInstance == null) {
			return;
		}
		
		// showNormalEnd is set by whichever ending button started the ending, so the matching
		// message is shown.
		if(!sInstance.showNormalEnd){
			sInstance.UraEndingMessage.SetActiveRecursively(true);
		} else {
			sInstance.EndingMessage.SetActiveRecursively(true);
		}
	}
	
	/// <summary>
	/// エンディングGUIを隠す
	/// </summary>
	public static void HideEndingGUI()
	{
		// Hides the same ending message that ShowEndingGUI chose.
		if(!sInstance.showNormalEnd){
			sInstance.UraEndingMessage.SetActiveRecursively(false);
		} else {
			sInstance.EndingMessage.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// 顔GUIを表示
	/// </summary>
	public static void ShowFaceGUI()
	{
		if (sInstance == null) {
			return;
		}

		// Restores the HUD and recomputes the no-coin hint and candy button, since these can
		// change while the HUD is hidden.
		sInstance.FacePanel.SetActiveRecursively(true);
		if (sInstance.TouchHere != null) {
			sInstance.TouchHere.SetActiveRecursively(false);
		}
		if (CoinState.get() > 0) {
			sInstance.NoCoin.gameObject.SetActiveRecursively(false);
		} else {
			sInstance.NoCoin.gameObject.SetActiveRecursively(true);
		}
		if (PurchasedItemState.getFeverCandyNum() > 0) {
			sInstance.FeverCandy.SetActiveRecursively(true);
			sInstance.FeverCandy.GetComponentInChildren<exSpriteFont>().text = "x" + PurchasedItemState.getFeverCandyNum();
		} else {
			sInstance.FeverCandy.SetActiveRecursively(false);
		}
		
		// 新規アイコンを消しとく
		sInstance.CollectionNewIcon.SetActiveRecursively(false);
		sInstance.CostumeNewIcon.SetActiveRecursively(false);
		sInstance.MainCostumeNewIcon.SetActiveRecursively(false);
		sInstance.DanceNewIcon.SetActiveRecursively(false);
		sInstance.FoodNewIcon.SetActiveRecursively(false);
		sInstance.StageNewIcon.SetActiveRecursively(false);
		sInstance.EndingNewIcon.SetActiveRecursively(Data.IsEndingCheck() == 1);
		
		// チュートリアル
		sInstance.TutFeverCandy.SetActiveRecursively(false);
		sInstance.TutCompMapPiece.SetActiveRecursively(false);
		sInstance.TutCostumeMAX.SetActiveRecursively(false);
		sInstance.TutNewDance.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// 今踊ってるダンスを表示
	/// </summary>
	public static void ShowDanceName()
	{
		// Shows the dance-name display.
		sInstance.DanceName.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// 今踊ってるダンスを隠す
	/// </summary>
	public static void HideDanceName()
	{
		// Hides the dance-name display.
		sInstance.DanceName.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// チュートリアルを隠す
	/// </summary>
	public static void HideTutorial()
	{
		// Hides the tutorial controller, the dance name and the ending message and prefab
		// together.
		sInstance.TutorialController.gameObject.SetActiveRecursively(false);
		HideDanceName();
		sInstance.EndingMessage.SetActiveRecursively(false);
		sInstance.EndingPrefab.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// チュートリアルを表示
	/// </summary>
	public static void ShowTutorial()
	{
		// Reactivates only the tutorial controller object.
		sInstance.TutorialController.gameObject.active = true;
	}

	/// <summary>
	/// タッチヒアーを表示
	/// </summary>
	public static void ShowTouchHere()
	{
		if (sInstance == null) {
			return;
		}
		// Shows the touch-here hint.
		sInstance.TouchHere.gameObject.SetActiveRecursively(true);
	}

	/// <summary>
	/// チュートリアルを表示
	/// </summary>
	public static void ShowTutorialPrize()
	{
		// Each ShowTutorial method follows one pattern: show only when its save-versioned
		// PlayerPrefs key is still 0, enable AnimationEndDestroy, play the animation, then store 1
		// so it never shows again. This one also waits until the new-dance tutorial is not
		// animating.
		if (!sInstance.TutNewDance.animation.isPlaying && PlayerPrefs.GetInt(Property.SaveVersion() + "tutorialPrize", 0) == 0) {
			if (sInstance.TutPrize != null && sInstance.TutPrizeGet != null) {
				sInstance.TutPrize.gameObject.active = true;
				sInstance.TutPrizeGet.gameObject.active = true;
				sInstance.TutPrize.GetComponent<AnimationEndDestroy>().enabled = true;
				sInstance.TutPrizeGet.GetComponent<AnimationEndDestroy>().enabled = true;
				sInstance.TutPrize.animation.Play();
				sInstance.TutPrizeGet.animation.Play();
				PlayerPrefs.SetInt(Property.SaveVersion() + "tutorialPrize", 1);;
			}
		}
	}
	
	/// <summary>
	/// チュートリアルを表示
	/// </summary>
	public static void ShowTutorialMapPiece()
	{
		// The map-piece tutorial waits until neither the new-dance nor the prize tutorial is
		// animating.
		if (!sInstance.TutNewDance.animation.isPlaying && !sInstance.TutPrize.animation.isPlaying
			&& PlayerPrefs.GetInt(Property.SaveVersion() + "tutorialMapPiece", 0) == 0) {
			if (sInstance.TutMapPiece != null) {
				sInstance.TutMapPiece.gameObject.active = true;
				sInstance.TutMapPiece.GetComponent<AnimationEndDestroy>().enabled = true;
				sInstance.TutMapPiece.animation.Play();
				PlayerPrefs.SetInt(Property.SaveVersion() + "tutorialMapPiece", 1);;
			}
		}
	}
	
	/// <summary>
	/// チュートリアルを表示
	/// </summary>
	public static void ShowTutorialCostumeMAX()
	{
		// Shows the costume-max tutorial once per save version.
		if (PlayerPrefs.GetInt(Property.SaveVersion() + "tutorialCostumeMAX", 0) == 0) {
			if (sInstance.TutCostumeMAX != null) {
				sInstance.TutCostumeMAX.gameObject.active = true;
				sInstance.TutCostumeMAX.GetComponent<AnimationEndDestroy>().enabled = true;
				sInstance.TutCostumeMAX.animation.Play();
				PlayerPrefs.SetInt(Property.SaveVersion() + "tutorialCostumeMAX", 1);;
			}
		}
	}
	
	/// <summary>
	/// チュートリアルを表示
	/// </summary>
	public static void ShowTutorialNewDance()
	{
		// Shows the new-dance tutorial once per save version.
		if (PlayerPrefs.GetInt(Property.SaveVersion() + "tutorialNewDance", 0) == 0) {
			if (sInstance.TutNewDance != null) {
				sInstance.TutNewDance.gameObject.active = true;
				sInstance.TutNewDance.GetComponent<AnimationEndDestroy>().enabled = true;
				sInstance.TutNewDance.animation.Play();
				PlayerPrefs.SetInt(Property.SaveVersion() + "tutorialNewDance", 1);;
			}
		}
	}
	
	/// <summary>
	/// チュートリアルを表示
	/// </summary>
	public static void ShowTutorialFeverChance()
	{
		// Shows the fever-chance tutorial once per save version.
		if (PlayerPrefs.GetInt(Property.SaveVersion() + "tutorialFeverChance", 0) == 0) {
			if (sInstance.TutFeverChance != null) {
				sInstance.TutFeverChance.gameObject.active = true;
				sInstance.TutFeverChance.GetComponent<AnimationEndDestroy>().enabled = true;
				sInstance.TutFeverChance.animation.Play();
				PlayerPrefs.SetInt(Property.SaveVersion() + "tutorialFeverChance", 1);;
			}
		}
	}
	
	/// <summary>
	/// チュートリアルを表示
	/// </summary>
	public static void ShowTutorialFeverCandy()
	{
		// Shows the fever-candy tutorial once per save version.
		if (PlayerPrefs.GetInt(Property.SaveVersion() + "tutorialFeverCandy", 0) == 0) {
			if (sInstance.TutFeverCandy != null) {
				sInstance.TutFeverCandy.gameObject.active = true;
				sInstance.TutFeverCandy.GetComponent<AnimationEndDestroy>().enabled = true;
				sInstance.TutFeverCandy.animation.Play();
				PlayerPrefs.SetInt(Property.SaveVersion() + "tutorialFeverCandy", 1);;
			}
		}
	}
	
	/// <summary>
	/// チュートリアルを表示
	/// </summary>
	public static void ShowTutorialFeverDance()
	{
		// Plays the fever-dance and fever-coin tutorials together, once per save version.
		if (PlayerPrefs.GetInt(Property.SaveVersion() + "tutorialFeverDance", 0) == 0) {
			if (sInstance.TutFeverDance != null || sInstance.TutFeverCoinGet != null) {
				sInstance.TutFeverDance.gameObject.active = true;
				sInstance.TutFeverCoinGet.gameObject.active = true;
				sInstance.TutFeverDance.GetComponent<AnimationEndDestroy>().enabled = true;
				sInstance.TutFeverCoinGet.GetComponent<AnimationEndDestroy>().enabled = true;
				sInstance.TutFeverDance.animation.Play();
				sInstance.TutFeverCoinGet.animation.Play();
				PlayerPrefs.SetInt(Property.SaveVersion() + "tutorialFeverDance", 1);;
			}
		}
	}
	
	/// <summary>
	/// チュートリアルを表示
	/// </summary>
	public static void ShowTutorialNewStage()
	{
		// Shows the completed map-piece tutorial once per save version.
		if (PlayerPrefs.GetInt(Property.SaveVersion() + "tutorialNewStage", 0) == 0) {
			if (sInstance.TutCompMapPiece != null) {
				sInstance.TutCompMapPiece.gameObject.active = true;
				sInstance.TutCompMapPiece.GetComponent<AnimationEndDestroy>().enabled = true;
				sInstance.TutCompMapPiece.animation.Play();
				PlayerPrefs.SetInt(Property.SaveVersion() + "tutorialNewStage", 1);;
			}
		}
	}

	/// <summary>
	/// チュートリアルを表示
	/// </summary>
	public static void ShowTutorialSlot()
	{
		// Shows the slot tutorial once per save version.
		if (PlayerPrefs.GetInt(Property.SaveVersion() + "tutorialSlot", 0) == 0) {
			if (sInstance.TutSlot != null) {
				sInstance.TutSlot.gameObject.active = true;
				sInstance.TutSlot.GetComponent<AnimationEndDestroy>().enabled = true;
				sInstance.TutSlot.animation.Play();
				PlayerPrefs.SetInt(Property.SaveVersion() + "tutorialSlot", 1);;
			}
		}
	}
	
	/// <summary>
	/// FEVERコンボ表示
	/// </summary>
	/// <param name="result">true ならFEVER成功、それ以外は失敗</param>
	public static void ShowFeverCombo(bool result)
	{
		// The result is passed to the FeverCombo component before activation, when that component
		// exists.
		FeverCombo comp = sInstance.FeverComboComponet.GetComponent<FeverCombo>();
		if (comp != null) {
			comp.SetResult(result);
		}
		
		// Activating the combo object also makes Update count a message as showing, which holds
		// back the queue.
		sInstance.FeverComboComponet.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// FEVERコンボ表示中か
	/// </summary>
	/// <returns><c>true</c> if this instance get active fever combo; otherwise, <c>false</c>.</returns>
	public static bool GetActiveFeverCombo()
	{
		// Update checks the same object when deciding whether the message queue may advance.
		return sInstance.FeverComboComponet.active;
	}
	
	/// <summary>
	/// FEVERサマリを表示
	/// </summary>
	public static void ShowFeverEnd(int getCount)
	{
		// Shows the fever end banner with the number collected.
		sInstance.FeverEnd.SetActiveRecursively(true);
		sInstance.FeverEndNum.GetComponent<exSpriteFont>().text = string.Empty + getCount;
	}

	/// <summary>
	/// ウラモードの説明セリフを表示
	/// </summary>
	public static void ShowUraModeRule()
	{
		// メッセージを表示することにした
		SetMessage(MESSAGETYPE.URAMODERULE);
	}
    
    /// <summary>
    /// 裏モード用マテリアルを読み込む
    /// </summary>
    public static void LoadUraModeMaterial()
    {
    	// Static access to the ura material loader for code outside this class.
    	sInstance.loadUraModeMaterial();
    }
	
	/// <summary>
	/// コインメッセージを表示する
	/// </summary>
	/// <param name="num">Number.</param>
	private void mSetMessageCoin(int num)
	{
		// No coin pop-ups appear during a dance preview.
		if(GameStateManager.getInstance().IsPreview()){
			return;
		}
		GameObject message = null;
		// Amount to pool: -1 uses the slot coin, 1 the one-coin, 2 the two-coin, and any other
		// value the five-coin, so both 3 and 5 show the five-coin pop-up.
		if (num == -1) {
			message = GetMessageCoin(-1);
		} else if (num == 1) {
			message = GetMessageCoin(0);
		} else if (num == 2) {
			message = GetMessageCoin(1);
		} else {
			message = GetMessageCoin(2);
		}
		
		if (message != null) {
			// 未使用オブジェクトをぶらさげる
			message.transform.parent = transform;
			message.transform.parent = MessageCoin.transform;
		}
	}

	#region ###### Slot用メソッド群
	/// <summary>
	/// ピースを表示
	/// </summary>
	/// <param name="num">ステージ番号*1000+ピース番号</param>
	private void SetPieceID(int num){
		//前回の表示を削除
		if (UIPiece != null) {
			// Only one piece model is shown at a time; the previous one is destroyed first.
			Destroy(UIPiece);
			UIPiece = null;
		}
		
		// The stage comes from the thousands and up, the piece from the last three digits, so 2015
		// loads "Piece/map_p015" with stage 2's piece material.
		int stageNum = num / 1000;		// 上位の桁でステージが分かる
		int pieceIndex = num % 1000;	// 残り３桁でパズル番号が取れる
		if (!Property.release) {
			Debug.Log("pieceIndex : " + pieceIndex);
		}
		GameObject piece = (GameObject)Instantiate(Resources.Load("Piece/map_p" + string.Format("{0:D3}", pieceIndex)));//番号を3桁にし、ファイルから読み込む
		GameObject PrizeImage = PieceeMessage.transform.Find("PrizeImage").gameObject;
		piece.layer = PrizeImage.layer;
		piece.transform.parent = PrizeImage.transform;
		// Vector3.back × -1 is (0, 0, 1), a local offset of one unit along Z inside the prize
		// image.
		piece.transform.localPosition = Vector3.back * -1.0f;
		piece.transform.localScale = Vector3.one * 500f;
		piece.transform.localRotation = Quaternion.Euler(60, 285, 250);
		// Stage number indexes the piece materials, so each stage's pieces get their own look.
		piece.gameObject.renderer.sharedMaterial = StageManager.Instance.PieceMaterials[stageNum];
		UIPiece = piece;
	}
	
	/// <summary>
	/// おやつを表示
	/// </summary>
	/// <param name="PrizeID">Prize ID.</param>
	private void mSetPrizeID(int PrizeID)
	{
		//おやつを表示する
		PrizeParam prizeParam = ParamManager.GetPrizeParamId(PrizeID);
		
		//おやつのテキスト
		string text = prizeParam.viewName[Property.LanguageIndex];
		// Replacing "\r\n" first keeps a Windows line break from turning into two spaces; every
		// line break becomes one space, so the name fits on a single line.
		text = text.Replace("\r\n", " ");
		text = text.Replace("\r", " ");
		text = text.Replace("\n", " ");
		Debug.LogWarning(text);
		exSpriteFont prizeText = PrizeMessageText.GetComponent<exSpriteFont>();
		prizeText.text = text;
		
		//おやつイメージ
		GameObject PrizeImage = PrizeMessage.transform.Find("PrizeImage").gameObject;
		exSprite prizeSprite = PrizeImage.GetComponent<exSprite>();
		// The prize sprite index is the prize id itself.
		prizeSprite.SetSprite(prizeSprite.atlas, PrizeID, false);
	}

	/// <summary>
	/// メニュー開始
	/// </summary>
	private void startMenu()
	{
		// Opening a menu moves the game to the PRIZE state and pauses it; finishMenu undoes both
		// and returns the GUI to FACE.
		GameStateManager.getInstance().SetNextState(GameStateManager.STATE.PRIZE);
		GameStateManager.getInstance().pauseGame();
	}
	
	/// <summary>
	/// 戻る
	/// </summary>
	private void finishMenu()
	{
		GameStateManager.getInstance().SetNextState(GameStateManager.STATE.MAIN);
		GameStateManager.getInstance().resumeGame();
		state = GUISTATE.FACE;
	}
	
	/// <summary>
	/// コレクションメニューオンプレス
	/// </summary>
	public void onPressCollectionMenu()
	{
		// Menus open only from the face screen, so a second press during a menu is ignored.
		if (this.state != GUISTATE.FACE) {
			return;
		}
		
		// Unused assets are unloaded and the garbage collector run before the heavy collection
		// screen loads.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		
		this.onClickSound();
		
		// Opening the collection ends its tutorial early.
		if (TutCollection != null)	{	// チュートリアルコレクションをコレクションメニューで終わらせる
			Destroy(TutCollection);
		}

		// The state changes and the panel slides in before the lists are filled; assignAchieveList
		// then updates every dance and prize entry.
		this.startMenu();
		state = GUISTATE.COLLECTION;
		PanelManager.BringIn("GUICollection");
		
		this.assignAchieveList();
		
		this.assignUraModeStatus();
	}
	
	/// <summary>
	/// ヘルプボタンオンプレス
	/// </summary>
	public void onPressHelpButton()
	{
		if (this.state != GUISTATE.FACE) {
			return;
		}
		
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		
		// Help pages load on every open and are released after the panel hides, through the
		// delegate that onPressBackButton registers.
		this.loadHelpLocalizedMaterial();
		
		this.onClickSound();
		
		this.startMenu();
		state = GUISTATE.HELP;
		
		// Help always opens scrolled to the first page.
		HelpScrollList.ScrollToItem(0, 0.0f);
		PanelManager.BringIn("GUIHelp");
	}
	
	/// <summary>
	/// オプションメニューオンプレス
	/// </summary>
	public void onPressOptionButton()
	{
		if (this.state != GUISTATE.FACE) {
			return;
		}
		
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		
		this.onClickSound();
		
		this.startMenu();
		
		// Stored 1 means muted or disabled, so the toggle is shown Off; 0 or a missing key shows
		// On.
		int seMute = PlayerPrefs.GetInt(Property.SaveVersion() + "SOUND_SE_MUTE", 0);
		int bgmMute = PlayerPrefs.GetInt(Property.SaveVersion() + "SOUND_BGM_MUTE", 0);
		int vibe = PlayerPrefs.GetInt(Property.SaveVersion() + "SOUND_VIBE_MUTE", 0);
		int wakelock = PlayerPrefs.GetInt(Property.SaveVersion() + "WAKE_LOCK", 0);
		
		if (seMute == 1) {
			OptionSEButton.SetToggleState("Off");
		} else {
			OptionSEButton.SetToggleState("On");
		}
		if (bgmMute == 1) {
			OptionBGMButton.SetToggleState("Off");
		} else {
			OptionBGMButton.SetToggleState("On");
		}
		if (vibe == 1) {
			OptionVibeButton.SetToggleState("Off");
		} else {
			OptionVibeButton.SetToggleState("On");
		}
		if (wakelock == 1) {
			OptionWakeLockButton.SetToggleState("Off");
		} else {
			OptionWakeLockButton.SetToggleState("On");
		}
		
		// The state switches only after the toggles reflect the saved settings.
		state = GUISTATE.OPTION;
		
		PanelManager.BringIn("GUIOption");
	}
	
	/// <summary>
	/// タッチヒアーを消します
	/// </summary>
	public void onPressTouchHere()
	{
		// Hides the touch-here hint if it is still there.
		if (TouchHere != null) {
			TouchHere.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// ルールのチュートリアルを消します
	/// </summary>
	public void onPressTutorialRule()
	{
		// 消すよ
		if (GameStateManager.getInstance().GetState() != GameStateManager.STATE.MAIN) {
			return;
		}
		// The rule tutorial is saved as done and the touch-here hint replaces it; this works only
		// in the MAIN state.
		PlayerPrefs.SetInt(Property.SaveVersion() + "tutorialRule",1);
		ShowTouchHere();
		Destroy(TutRule.gameObject);
	}
	
	
	/// <summary>
	/// チェックボックス状態を保存
	/// </summary>
	public void onPressOptionToggleButton()
	{
		this.onClickSound();
		
		// Each toggle is saved inverted: On stores 0 and Off stores 1, the same encoding
		// onPressOptionButton reads.
		if(OptionSEButton.StateName == "On"){
			PlayerPrefs.SetInt(Property.SaveVersion() + "SOUND_SE_MUTE", 0);
		}else{
			PlayerPrefs.SetInt(Property.SaveVersion() + "SOUND_SE_MUTE", 1);
		}
		
		if (OptionBGMButton.StateName == "On") {
			PlayerPrefs.SetInt(Property.SaveVersion() + "SOUND_BGM_MUTE", 0);
			// BGM changes apply at once, resumed or stopped.
			this.m_SoundMan.ResumeBGM();
		} else {
			PlayerPrefs.SetInt(Property.SaveVersion() + "SOUND_BGM_MUTE", 1);
			this.m_SoundMan.StopBGM();
		}
		
		if (OptionVibeButton.StateName == "On") {
			PlayerPrefs.SetInt(Property.SaveVersion() + "SOUND_VIBE_MUTE", 0);
		} else {
			PlayerPrefs.SetInt(Property.SaveVersion() + "SOUND_VIBE_MUTE", 1);
		}
		
		if (OptionWakeLockButton.StateName == "On") {
			// Wake lock On stores 0 and calls setScreenLockMode(true); Off stores 1 and passes
			// false.
			PlayerPrefs.SetInt(Property.SaveVersion() + "WAKE_LOCK", 0);
			Native.setScreenLockMode(true);
		} else {
			PlayerPrefs.SetInt(Property.SaveVersion() + "WAKE_LOCK", 1);
			Native.setScreenLockMode(false);
		}
		
		// Flushes the settings to storage immediately.
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// もっとゲーム開く
	/// </summary>
	public void onPressMoreGames()
	{
		if (this.state != GUISTATE.FACE) {
			return;
		}
		// Opens the developer site, only from the face screen.
		Native.goDeveloperSite();
	}

	/// <summary>
	/// コレクションメニューが隠れた時
	/// </summary>
	/// <param name="panel">Panel.</param>
	/// <param name="transition">Transition.</param>
	public void onHideCollectionMenu(UIPanelBase panel, EZTransition transition)
	{
		// Images are released only once the panel is inactive, meaning the hide transition
		// finished, never while still on screen.
		if(!panel.gameObject.active) {
			ReleaseDanceImage();
			ReleasePrizeImage();
			
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
	}

	/// <summary>
	/// ヘルプメニューが隠れた時
	/// </summary>
	/// <param name="panel">Panel.</param>
	/// <param name="transition">Transition.</param>
	public void onHideHelpMenu(UIPanelBase panel, EZTransition transition)
	{
		if(!panel.gameObject.active) {
			releaseHelpLocalizedMaterial();
			
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
	}

	// ダンスアイテム押下時
	public void onPressDanceItem(ref POINTER_INFO ptr)
	{
		// A dance is accepted only on a tap, in the collection screen and outside fever.
		if (state != GUISTATE.COLLECTION) {
			return;
		}
		
		if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP) {
			return;
		}
		
		if (GameStateManager.getInstance().m_MainGameState.IsFever(false)) {
			return;
		}
		
		// Any meal in progress is cancelled before the preview starts.
		if (GameStateManager.getInstance().p_KumaActionManager.IsEating()) {
			GameStateManager.getInstance().p_KumaActionManager.deleteEatingObject();
			GameStateManager.getInstance().p_KumaActionManager.FinishEatMode();
		}
		
		
		onClickSound();
		UIButton button = (UIButton)ptr.targetObj;
		
		// The button's Data holds the dance index, and the dance action enum is offset by one, so
		// Data 0 becomes action 1.
		KumaActionManager.DanceActions actions = (KumaActionManager.DanceActions)((int)button.Data + 1);
		
		//< ロック状態なので弾く
		if (!KumaLvState.isDanceUnlocked((int)button.Data)) {
			return;
		}
		
		if (Property.language != Property.targetLanguage) {
			//< 選択したダンスアクションのボタンに名前情報を登録
			DanceName.GetComponent<UIButton>().Text = ParamEditor.DanceList[(int)button.Data].DanceNameEnglish;
		}
		else {
			//< 選択したダンスアクションのボタンに名前情報を登録
			DanceName.GetComponent<UIButton>().Text = ParamEditor.DanceList[(int)button.Data].DanceName;
		}
		
		// HUD and messages are cleared, the menu closed, then the preview requested and the panel
		// dismissed, so the preview starts with an empty screen.
		HideFaceGUI();
		for (int i = 0; i < MessageItems.Length; i++) {
			MessageItems[i].gameObject.SetActiveRecursively(false);
		}
		finishMenu();
		GameStateManager.getInstance().ReqPreView(actions);
		
		PanelManager.Dismiss();
	}

	/// <summary>
	/// エンディングするよ
	/// </summary>
	public void onPressStartEnding()
	{
		// Both endings start only from the collection screen, never during fever or while eating.
		if (this.state != GUISTATE.COLLECTION) {
			return;
		}

		//フィーバー中にはスタートできません。
		if (GameStateManager.getInstance().m_MainGameState.IsFever(false)) {
			return;
		}
		
		//食事中にはスタートできません。
		if (GameStateManager.getInstance().p_KumaActionManager.IsEating()) {
			return;
		}

        Native.TrackPageView("/Ending/");
		// Remembers the normal ending so ShowEndingGUI and HideEndingGUI use the normal message.
		showNormalEnd = true;


		HideFaceGUI();
		finishMenu();
		GameStateManager.getInstance().m_MainGameState.StartEnding();
		
		PanelManager.Dismiss();
	}

	/// <summary>
	/// 裏エンディング始める
	/// </summary>
	public void onPressStartUraEnding()
	{
		if (this.state != GUISTATE.COLLECTION) {
			return;
		}

		//フィーバー中にはスタートできません。
		if (GameStateManager.getInstance().m_MainGameState.IsFever(false)) {
			return;
		}
		
		//食事中にはスタートできません。
		if (GameStateManager.getInstance().p_KumaActionManager.IsEating()) {
			return;
		}

        Native.TrackPageView("/UraEnding/");
		// false routes the ending GUI to the ura ending message.
		showNormalEnd = false;

		HideFaceGUI();
		finishMenu();
		GameStateManager.getInstance().m_MainGameState.StartEnding();
		
		PanelManager.Dismiss();
	}

	/// <summary>
	/// Ends the running ending; there is no state check here.
	/// </summary>
	public void onPressFinishEnding()
	{
		GameStateManager.getInstance().m_MainGameState.FinishEnding();
	}

	// 景品アイテム押下時
	public void onPressPrizeItem(ref POINTER_INFO ptr)
	{
		// Only taps in the collection screen open a prize.
		if (state != GUISTATE.COLLECTION)
		{
			return;
		}
		if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
		{
			return;
		}
		UIButton button = (UIButton) ptr.targetObj;

		//< 変数の初期化
		int count = (int)button.Data;

		//< 無効はじく
		if(count == -1) {
			return;
		}

		//< ロック状態なので弾く
		if (SweetsState.getSweetsNum(count) == 0) {
			return;
		}
		
		onClickSound();
		
		//< 詳細画面へ移行
		state = GUISTATE.DETAIL;
		// Sets the scene's ambient light for the detail view; the back button sets the same value.
		RenderSettings.ambientLight = new Color(0.76862746f, 0.76862746f, 0.76862746f, 1.0f);

		this.PrizeDetailCamera.gameObject.SetActiveRecursively(true);

		Prize prize = ParamEditor.PrizeList[count];

		//< お菓子の説明画面のデータ込み
		PrizeDetailPinchZoom.StartAnimation();

		//< 子オブジェクトの削除
		if (PrizeItemLocator.transform.GetChildCount() > 0) {
			// Unity's Destroy takes effect at the end of the frame, so the child count stays the
			// same during this loop and every old model is removed.
			for (int i = 0; i < PrizeItemLocator.transform.GetChildCount(); i++) {
				Destroy(PrizeItemLocator.transform.GetChild(i).gameObject);
			}
		}
		//< 景品オブジェクトをスポーン
		GameObject refer;
		// The spawned copy loses its Rigidbody so physics does not move it, then takes the prize's
		// own offset and rotation under the locator.
		refer = (GameObject) Instantiate(prize.PrizeObject, PrizeItemLocator.transform.position, Quaternion.identity);
		Destroy(refer.GetComponent<Rigidbody>());
		refer.transform.parent = PrizeItemLocator.transform;
		refer.transform.Translate(prize.DetailOffset);
		refer.transform.Rotate(prize.DetailRotation);
		
		// パネルを表示する
		PrizeDetailPanel.GetComponent<UIPanel>().BringIn();
		PrizeDetailCamera.camera.enabled = true;
		
		if (Property.language != Property.targetLanguage) {
			PrizeDetailName.Text = prize.PrizeNameEnglish;
			PrizeDetailName.SetCharacterSize(0.75f);
			PrizeDetailName.SetLineSpacing(0.9f);
			PrizeDetailDescription.Text = prize.PrizeDescriptionEnglish;
			PrizeDetailDescription.SetCharacterSize(0.75f);
			PrizeDetailDescription.SetLineSpacing(1.1f);
			
			// The "Explain" hint is found by object name each time an English detail opens.
			SpriteText Explain=GameObject.Find("Explain").GetComponent<SpriteText>();
			Explain.Text = "Drag to spin";
		}
		else {
			PrizeDetailName.Text = prize.PrizeName;
			PrizeDetailDescription.Text = prize.PrizeDescription;
		}
	}
	
	/// <summary>
	/// フィーバー状態時にキャンディを使用する
	/// </summary>
	public void onPressFeverCandyButton()
	{
		// The candy dialog opens only outside fever and with candy in stock, and spawner rays are
		// off while it is open.
		if (!GameStateManager.getInstance().m_MainGameState.IsFever(false) && PurchasedItemState.getFeverCandyNum() > 0) {
			FeverCandyDialog.SetActiveRecursively(true);
			spawner.RayEnabled = false;
		}
	}
	
	/// <summary>
	/// ダイアログのNOを押してもキャンセルに
	/// </summary>
	public void onPressDialogNo()
	{
		// Closes the dialog and turns spawner rays back on.
		FeverCandyDialog.SetActiveRecursively(false);
		spawner.RayEnabled = true;
	}
	
	/// <summary>
	/// ダイアログのYesを押したとき
	/// </summary>
	public void onPressDialogYes()
	{
		// Using a candy takes one from stock, starts fever coins and adds a very large hunger
		// amount.
		if (!GameStateManager.getInstance().m_MainGameState.IsFever(false) && PurchasedItemState.getFeverCandyNum() > 0) {
			PurchasedItemState.subFeverCandyNum();
			GameStateManager.getInstance().SetFeverCoin(Vector3.zero, true);
			HungryState.addHungryPoint(1000000000);
		}
		// Rays come back and the dialog closes whether or not a candy was used.
		spawner.RayEnabled = true;
		FeverCandyDialog.SetActiveRecursively(false);
	}

	/// <summary>
	/// ショップを押したとき効果
	/// </summary>
	public void onPressShopButton()
	{
		if (this.state != GUISTATE.FACE)
		{
			return;
		}
		// The shop opens only from the face screen, after tracking the page view.
		Native.TrackPageView("/shop");
		Native.CallItemList();
	}
	
	/// <summary>
	/// 景品詳細表示画面バックボタン
	/// </summary>
	public void onPressPrizeDetailBackButton()
	{
		onClickSound();
		
		// Returns to the collection state and dismisses the detail panel and its camera.
		state = GUISTATE.COLLECTION;
		RenderSettings.ambientLight = new Color(0.76862746f, 0.76862746f, 0.76862746f, 1.0f);
		this.PrizeDetailPanel.GetComponent<UIPanel>().Dismiss();
		this.PrizeDetailCamera.gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// やめるよ
	/// </summary>
	public void onPressBackButton()
	{
		onClickSound();
		
		// The temporary delegates run after the panels' next transitions, releasing collection
		// images and help pages once those panels are hidden.
		PanelManager.Dismiss();
		finishMenu();
		
		CollectionPanel.GetComponent<UIPanel>().AddTempTransitionDelegate(onHideCollectionMenu);
		HelpPanel.GetComponent<UIPanel>().AddTempTransitionDelegate(onHideHelpMenu);
	}

	/// <summary>
	/// 音鳴らしてみる
	/// </summary>
	public void onClickSound()
	{
		// Each click instantiates a new copy of the button-sound prefab.
		Instantiate(SoundButton000);
	}

	#endregion

	#region ### ボタンプレス処理 ###
	/// <summary>
	/// ボタンプレス処理
	/// </summary>
	/// <param name="btn"></param>
	public static void SetButtonPress(string btn) {
		// Only the first press is kept until ClearButtonPress. Set("A") then Set("B") keeps "A".
		if (m_TempButtonPress == string.Empty) {
			m_TempButtonPress = btn;
			if (!Property.release) {
				Debug.Log("SetButtonPress " + btn);
			}
		}
	}
	
	/// <summary>
	/// ボタンプレス処理
	/// </summary>
	public static void ClearButtonPress() {
		// ClearButtonPress makes the latched press readable through GetButtonPress until the next
		// clear. With no new press in between, the next clear empties it.
		if (m_TempButtonPress != string.Empty) {
			m_ButtonPress = m_TempButtonPress;
			m_TempButtonPress = string.Empty;
		}
		else {
			m_ButtonPress = string.Empty;
		}
	}
	
	/// <summary>
	/// ボタンプレス
	/// </summary>
	/// <returns></returns>
	public static string GetButtonPress() {
		// Returns the press made readable by the last ClearButtonPress.
		return m_ButtonPress;
	}
	
	/// <summary>
	/// ボタンが押されている時にTrueを返す
	/// </summary>
	/// <param name="buttonName"></param>
	/// <returns></returns>
	public static bool IsButtonPressed(string buttonName){
		// All four queries forward to the GUIController found in Start, returning false before
		// then.
		if (m_GUIController != null) {
			return m_GUIController.IsButtonPressed(buttonName);
		}
		return false;
	}
	
	/// <summary>
	/// ボタンが押されたFrameにTrueを返す
	/// </summary>
	/// <param name="buttonName"></param>
	/// <returns></returns>
	public static bool IsButtonPush(string buttonName) {
		// Forwards to GUIController.IsButtonPush.
		if (m_GUIController != null) {
			return m_GUIController.IsButtonPush(buttonName);
		}
		return false;
	}
	
	/// <summary>
	/// ボタンが押された直後にTrueを返す
	/// </summary>
	/// <param name="buttonName"></param>
	/// <returns></returns>
	public static bool IsButtonPress(string buttonName) {
		// Forwards to GUIController.IsButtonPress.
		if (m_GUIController != null) {
			return m_GUIController.IsButtonPress(buttonName);
		}
		return false;
	}
	
	/// <summary>
	/// ボタンが開放された直後にTrueを返す
	/// </summary>
	/// <param name="buttonName"></param>
	/// <returns></returns>
	public static bool IsButtonRelease(string buttonName) {
		// Forwards to GUIController.IsButtonRelease.
		if (m_GUIController != null) {
			return m_GUIController.IsButtonRelease(buttonName);
		}
		return false;
	}
	
	/// <summary>
	/// ボタン判定
	/// </summary>
	public void IsButton() {
		// The checks are grouped by game state; each handled press plays the click sound and
		// returns, so at most one action runs per frame.
		Data.IsEndingCheck();
		//< メインならボタン判定
		if (GameStateManager.getInstance().GetState() == GameStateManager.STATE.MAIN) {
			
			// The first press opens the menu, shows the Android friend button instead of the iOS
			// one, and switches to MENUDIALOG. The ending entry shows when IsEndingCheck() is
			// above 0, its new icon only at exactly 1.
			if (IsButtonPressed("MenuButton")) {
				if (MenuList == null) {
					return;
				}
				if (!isOpenJudgeMenu) {
					isOpenJudgeMenu = true;
					MenuList.SetActiveRecursively(true);
					if (AndFriend != null && iOSFriend != null) {
						AndFriend.SetActiveRecursively(true);
						iOSFriend.SetActiveRecursively(false);
					}
					MenuList.animation.Play("MenuOpen");
					//< ステートチェンジの設定
					GameStateManager.getInstance().SetNextState(GameStateManager.STATE.MENUDIALOG);
					
					Transform  endingTrans = MenuList.transform.FindChild("EndingButton");
					if (endingTrans != null) {
						endingTrans.gameObject.SetActiveRecursively(Data.IsEndingCheck() > 0);
					}
					MenuEndingNewIcon.SetActiveRecursively(Data.IsEndingCheck() == 1);

					if(!Property.release)
					{
						Debug.Log("openisOpenJudge:" + isOpenJudgeMenu);
					}
				}
				onClickSound();
				return;
			}

			// After the close animation has finished the menu list is deactivated.
			if (!isOpenJudgeMenu && !MenuList.animation.isPlaying) {
				MenuList.SetActiveRecursively(false);
			}
			
			// フィーバーキャンディ
			if (IsButtonPressed("FeverCandy")) {
				// The candy dialog opens and the state switches to FEVERCANDYDIALOG, where the
				// Yes/No handling below takes over.
				isOpenJudgeFeverCanndyDialog = true;
				FeverCandyDialog.gameObject.SetActiveRecursively(true);
				if (FeverCandyDialog == null) {
					return;
				}
				
				if (TutFeverCandy != null) {
					TutFeverCandy.SetActiveRecursively(false);
				}
				
				FeverCandyDialog.animation.Play("MenuOpen");
				//< ステートチェンジの設定
				GameStateManager.getInstance().SetNextState(GameStateManager.STATE.FEVERCANDYDIALOG);
				onClickSound();
				return;
			}
			
		//コレクションメニューの制御
			if (IsButtonPressed("CollectionButton") || IsButtonPressed("Arrow") || (isOpenJudgeCollection && Input.GetKeyDown(KeyCode.Escape))) {
				// Each category gauge is scaled along X by its unlock rate. The labels truncate,
				// so 0.456 reads "45%".
				DanceGauge.transform.localScale = new Vector3(Data.GetDanceUnlockRate(), 1, 1);
				CostumeGauge.transform.localScale = new Vector3(Data.GetClotheUnlockRate(), 1, 1);
				FoodGauge.transform.localScale = new Vector3(Data.GetFoodUnlockRate(), 1, 1);
				StageGauge.transform.localScale = new Vector3(Data.GetStageUnlockRate(), 1, 1);
				
				DanceGaugeText.text = (int) (Data.GetDanceUnlockRate() * 100f) + "%";
				CostumeGaugeText.text = (int) (Data.GetClotheUnlockRate() * 100f) + "%";
				FoodGaugeText.text = (int) (Data.GetFoodUnlockRate() * 100f) + "%";
				StageeGaugeText.text = (int) (Data.GetStageUnlockRate() * 100f) + "%";

				Transform  collectionButton = CollectionButton.transform;
				Transform  collectionLast = null;
				collectionLast = collectionButton.FindChild("CollectionLast");
				
				if (collectionLast == null) {
					return;
				}
				
				// The same press toggles the collection flyout between open and closed.
				if (!isOpenJudgeCollection) {
					collectionLast.animation.Play("CollectionOpen");
					isOpenJudgeCollection = true;
				}
				else if(isOpenJudgeCollection) {
					collectionLast.animation.Play("CollectionClose");  
					isOpenJudgeCollection = false;
				}
				
				onClickSound();
				return;
			}

			// Each collection entry slides in its panel, switches to its game state, closes the
			// flyout and clears its own "new" icons.
			if (IsButtonPressed("Costume")) {
				Costume.Move();
				GameStateManager.getInstance().SetNextState(GameStateManager.STATE.COSTUME);
				
				
				onClickSound();
				
				if (TutCostumeMAX != null && TutCostumeMAX.active) {
					TutCostumeMAX.active = false;
				}

				Transform  collectionButton = CollectionButton.transform;
				Transform  collectionLast = null;
				collectionLast = collectionButton.FindChild("CollectionLast");
				
				if (collectionLast == null) {
					return;
				}
				if (isOpenJudgeCollection) {
					collectionLast.animation.Play("CollectionClose");
				}
				isOpenJudgeCollection = false;
				
				//< 新規着ぐるみ情報を無くして、必ずオフにする
				CollectionNewIcon.SetActiveRecursively(false);
				CostumeNewIcon.SetActiveRecursively(false);
				MainCostumeNewIcon.SetActiveRecursively(false);
				
				//< garbage clear
				Resources.UnloadUnusedAssets();
				
				return;
			}
			
			// Opening dances hides the new-dance tutorial.
			if (IsButtonPressed("Dance")) {
				Dance.Move();
				GameStateManager.getInstance().SetNextState(GameStateManager.STATE.DANCE);

				
				onClickSound();
				
				if (TutNewDance != null) {
					TutNewDance.active = false;
				}

				Transform  collectionButton = CollectionButton.transform;
				Transform  collectionLast = null;
				collectionLast = collectionButton.FindChild("CollectionLast");
				
				if (collectionLast == null) {
					return;
				}
				collectionLast.animation.Play("CollectionClose");
				isOpenJudgeCollection = false;
				
				//< 新規ダンス情報を無くして、必ずオフにする
				DanceNewIcon.SetActiveRecursively(false);
				
				return;
			}

			// Opening food clears the food "new" icon.
			if (IsButtonPressed("Food")) {
				Food.Move();
				GameStateManager.getInstance().SetNextState(GameStateManager.STATE.FOOD);

				onClickSound();
				Transform  collectionButton = CollectionButton.transform;
				Transform  collectionLast = null;
				collectionLast = collectionButton.FindChild("CollectionLast");
				
				if (collectionLast == null) {
					return;
				}
				collectionLast.animation.Play("CollectionClose");
				isOpenJudgeCollection = false;
				
				//< 新規フード情報を無くして、必ずオフにする
				FoodNewIcon.SetActiveRecursively(false);
				
				return;
			}

			// The stage list is refreshed before the stage panel appears.
			if (IsButtonPressed("Stage")) {
				Stage.Move();
				Stage.GetComponentInChildren<StageListView>().UpdateListAll();
				GameStateManager.getInstance().SetNextState(GameStateManager.STATE.STAGE);

				onClickSound();
				Transform  collectionButton = CollectionButton.transform;
				Transform  collectionLast = null;
				collectionLast = collectionButton.FindChild("CollectionLast");
				
				if (collectionLast == null) {
					return;
				}
				collectionLast.animation.Play("CollectionClose");
				isOpenJudgeCollection = false;
				
				//< 新規ステージ情報を無くして、必ずオフにする
				CollectionNewIcon.SetActiveRecursively(false);
				StageNewIcon.SetActiveRecursively(false);
				
				return;
			}
		}
		//< フィーバーキャンディーのダイアログ出でるときの動き
		if (GameStateManager.getInstance().GetState() == GameStateManager.STATE.FEVERCANDYDIALOG) {
			
			// No or the back key closes the candy dialog and returns to MAIN.
			if (IsButtonPressed("No") || Input.GetKeyDown(KeyCode.Escape)) {
				//< 切る
				if (FeverCandyDialog == null) {
					return;
				}
				FeverCandyDialog.animation.Play("MenuClose");
				
				//< ステートチェンジの設定
				GameStateManager.getInstance().SetNextState(GameStateManager.STATE.MAIN);
				
				onClickSound();
				isOpenJudgeFeverCanndyDialog = false;
				return;
			}

			if (IsButtonPressed("Yes")) {
				//< 切る
				if (FeverCandyDialog == null) {
					return;
				}
				FeverCandyDialog.animation.Play("MenuClose");
				
				//< ステートチェンジの設定
				GameStateManager.getInstance().SetNextState(GameStateManager.STATE.MAIN);
				
				//フィーバーキャンディが１以上のとき
				if (PurchasedItemState.getFeverCandyNum() > 0) {
					PurchasedItemState.subFeverCandyNum();
					GameStateManager.getInstance().SetFeverCoin(Vector3.zero, true);
					HungryState.addHungryPoint(1000000000);
				}

				onClickSound();
				isOpenJudgeFeverCanndyDialog = false;
				return;
			}
		}
		
		// The candy dialog object is switched off once its close animation ends and the open flag
		// is down.
		if (!FeverCandyDialog.animation.isPlaying && !isOpenJudgeFeverCanndyDialog) {
			FeverCandyDialog.SetActiveRecursively(false);
		}
		
		//< メニューダイアログ出でるときの動き
		if (GameStateManager.getInstance().GetState() == GameStateManager.STATE.MENUDIALOG) {
			// Closing the menu plays its animation and returns to MAIN only if it was open; the
			// click sound plays either way.
			if (IsButtonPressed("MenuCloseButton") || Input.GetKeyDown(KeyCode.Escape)) {
				//< 切る
				if (MenuList == null) {
					return;
				}
				if (isOpenJudgeMenu) {
					MenuList.animation.Play("MenuClose");
					isOpenJudgeMenu = false;
					
					//< ステートチェンジの設定
					GameStateManager.getInstance().SetNextState(GameStateManager.STATE.MAIN);
				}
				
				onClickSound();
				return;
			}

			// Menu entries slide in their panels and switch to the matching state; MoreGames only
			// opens the developer site.
			if (IsButtonPressed("HelpButton")) {
				Help.Move();
				GameStateManager.getInstance().SetNextState(GameStateManager.STATE.HELP);

				onClickSound();
				return;
			}

			if (IsButtonPressed("MoreGamesButton")) {
				Native.goDeveloperSite();

				onClickSound();
				return;
			}
			
			if (IsButtonPressed("OptionButton")) {
				Option.Move();
				GameStateManager.getInstance().SetNextState(GameStateManager.STATE.OPTION);
				onClickSound();
				return;
			}

			if (IsButtonPressed("ShopButton")) {
				Shop.Move();
				GameStateManager.getInstance().SetNextState(GameStateManager.STATE.SHOP);

				onClickSound();
				return;
			}

			if (IsButtonPressed("FriendButton")) {
				Friend.Move();
				GameStateManager.getInstance().SetNextState(GameStateManager.STATE.FRIEND);

				onClickSound();
				return;
			}

			if (IsButtonPressed("RankingButton")) {
				Ranking.Move();
				GameStateManager.getInstance().SetNextState(GameStateManager.STATE.RANKING);

				onClickSound();
				return;
			}
			
			if (IsButtonPressed("EndingButton")) {


				onClickSound();
				// The ending cannot start during fever. Otherwise it is requested, the menu
				// closes, and ending check 2 stops the "new" marker, which shows only at 1.
				if (GameStateManager.IsFever(false)) {
					return;
				}
				GameStateManager.getInstance().ReqEnding();
				GameStateManager.getInstance().SetNextState(GameStateManager.STATE.MAIN);
				isOpenJudgeMenu = false;
				Data.SetEndingCheck(2);
				MenuList.animation.Play("MenuClose");
				return;
			}
		}

		// Back from help, option, shop, friend or ranking returns to the menu dialog; back from
		// costume, dance, food or stage returns to MAIN. Help waits for GUIHelp.anim() to be true.
		if (IsButtonPressed("BackButton") || Input.GetKeyDown(KeyCode.Escape)) {

			if (GUIHelp.anim() && GameStateManager.getInstance().GetState() == GameStateManager.STATE.HELP)
			{
				Help.Back();
				GameStateManager.getInstance().SetNextState(GameStateManager.STATE.MENUDIALOG);
				
				onClickSound();
				return;
			}
			
			if (GameStateManager.getInstance().GetState() == GameStateManager.STATE.OPTION) {

				Option.Back();
				GameStateManager.getInstance().SetNextState(GameStateManager.STATE.MENUDIALOG);
				
				onClickSound();
				return;
			}
			if (GameStateManager.getInstance().GetState() == GameStateManager.STATE.SHOP) {
				Shop.Back();
				GameStateManager.getInstance().SetNextState(GameStateManager.STATE.MENUDIALOG);
				
				onClickSound();
				return;
			}
			if (GameStateManager.getInstance().GetState() == GameStateManager.STATE.FRIEND) {
				Friend.Back();
				GameStateManager.getInstance().SetNextState(GameStateManager.STATE.MENUDIALOG);
				
				onClickSound();
				return;
			}
			if (GameStateManager.getInstance().GetState() == GameStateManager.STATE.RANKING)
			{
				Ranking.Back();
				GameStateManager.getInstance().SetNextState(GameStateManager.STATE.MENUDIALOG);
				
				onClickSound();
				return;
			}
			if (GameStateManager.getInstance().GetState() == GameStateManager.STATE.COSTUME) {
				Costume.Back();
				GameStateManager.getInstance().SetNextState(GameStateManager.STATE.MAIN);
				onClickSound();
				return;
			}
			if (GameStateManager.getInstance().GetState() == GameStateManager.STATE.DANCE) {
				Dance.Back();
				GameStateManager.getInstance().SetNextState(GameStateManager.STATE.MAIN);
				onClickSound();
				return;
			}
			if (GameStateManager.getInstance().GetState() == GameStateManager.STATE.FOOD) {
				Food.Back();
				GameStateManager.getInstance().SetNextState(GameStateManager.STATE.MAIN);
				onClickSound();
				return;
			}
			if (GameStateManager.getInstance().GetState() == GameStateManager.STATE.STAGE) {
				Stage.Back();
				GameStateManager.getInstance().SetNextState(GameStateManager.STATE.MAIN);
				onClickSound();
				return;
			}
		}
	}

	/// <summary>
	/// 横スワイプ量が -50 未満か
	/// </summary>
	/// <returns>スワイプしていれば true</returns>
	public static bool IsLeftToRightSwipe(){
		// Swipe direction is judged by the controller's horizontal swipe value against a ±50
		// threshold.
		if(m_GUIController.GetSwipeX() < -50.0f){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// 横スワイプ量が 50 を超えたか
	/// </summary>
	/// <returns>スワイプしていれば true</returns>
	public static bool IsRightToLeftSwipe(){
		// Reports a swipe only when the horizontal value is above 50.
		if(m_GUIController.GetSwipeX() > 50.0f){
			return true;
		}
		return false;
	}

	/// <summary>
	/// スポーナのレイ判定を切り替える
	/// </summary>
	/// <param name="state">If set to <c>true</c> state.</param>
	public static void SpawnerRayEnable(bool state){
		// Lets other code turn the spawner's rays on or off through the singleton.
		sInstance.spawner.RayEnabled = state;
	}
	#endregion
}
