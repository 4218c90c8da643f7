// The scene's cameras, game managers and the field (spawner, coins, tray).
using System;
using UnityEngine;

static partial class Scene {
	public static Camera MainCamera, UICamera;
	public static GameStateManager Game;

	static void BuildCameras() {
		// Pitched 45 degrees down from (0, 9, -7), the view axis drops one unit per unit of z and
		// meets the field height y 5 at z -3.
		MainCamera = Add<Camera>("Main Camera", null, 0, 9, -7);
		MainCamera.gameObject.tag = "MainCamera";
		MainCamera.transform.rotation = Quaternion.Euler(45, 0, 0);
		// Every layer but UI and PrizeDetail; UI objects are drawn by UICamera alone.
		MainCamera.cullingMask = ~(1 << UI | 1 << PrizeDetail);
		UICamera = Add<Camera>("UICamera", null, 0, 0, -100);
		UICamera.orthographic = true;
		// Half the view height: 800 units tall, and at the 480 x 800 aspect 480 wide, so world x
		// -240..240, y -400..400 fills the screen.
		UICamera.orthographicSize = 400;
		UICamera.depth = 1;
		UICamera.cullingMask = 1 << UI;
	}

	static void BuildGame() {
		Game = Add<GameStateManager>("GameStateManager");
		Game.p_MainCamera = MainCamera;
		Clips(MainCamera.gameObject, 5, "OpeningCamera");
	}

	/// <summary>
	/// Set by BuildField; BuildGui passes CoinSpawner on to GUIManager, so BuildField has to run
	/// before it.
	/// </summary>
	public static Spawner CoinSpawner;
	public static RemoverOK Tray;

	// a coin: the tagged root with its Rigidbody, and the child box that enters the tray
	public static Transform Coin(string name, string tag, float height = 1) {
		GameObject g = Obj(name);
		g.tag = tag;
		g.layer = PushObject;
		g.transform.localScale = new Vector3(1, height, 1);
		Add<Rigidbody>(g);
		GameObject c = Obj("collider", g);
		c.tag = "childCollider";
		c.layer = PushObject;
		// The box is sized in the child's space, so the root's height scale stretches only its y:
		// height 1 leaves 1.4 x 0.3 x 1.4.
		Box(c, 1.4f, 0.3f, 1.4f);
		return Prefab(g).transform;
	}

	static void BuildField() {
		// the pusher field lies at y 5, x -4..4, z -4..3 (where Spawner.Start puts its coins); the tray in front
		CoinSpawner = Add<Spawner>("Spawner");
		CoinSpawner.coinPrefab = Coin("Coin", "coin");
		CoinSpawner.coinPrefabSound = Coin("CoinSound", "coin");
		GameObject sounds = CoinSpawner.coinPrefabSound.gameObject;
		// Only this sound variant gets a Coin component here, and all three of its hit sounds
		// share one CoinHit object.
		Coin coin = Add<Coin>(sounds);
		coin.sound1 = coin.sound2 = coin.sound3 = Sound("CoinHit");
		CoinSpawner.coinSlotPrefab = Coin("CoinSlot", "coinSlot");
		CoinSpawner.coinSilverPrefab = Coin("CoinSilver", "coinSilver");
		CoinSpawner.coinBigPrefab = Coin("CoinBig", "coinBig");
		CoinSpawner.coinFeverPrefab = Coin("CoinFever", "coinFever");
		CoinSpawner.coinBoxPrefab = Coin("CoinBox", "coinBox");
		string[] points = { "SpawnerPointBase", "SpawnerPointLeft", "SpawnerPointRight", "SpawnerPointTop", "SpawnerPointTopLeft", "SpawnerPointTopRight" };
		for (int i = 0; i < points.Length; i++) {
			// x comes from i % 3 (0 centre, 1 at -3.5, 2 at 3.5) and y from i < 3 (7, else 9), so
			// i 4, SpawnerPointTopLeft, sits at (-3.5, 9, 4).
			GameObject p = Obj(points[i], null, (i % 3 == 0 ? 0 : i % 3 == 1 ? -3.5f : 3.5f), i < 3 ? 7 : 9, 4);
			p.tag = "spawnerPoint";
			p.layer = Spawner;
			Box(p, i % 3 == 0 ? 4 : 3, 2, 0.5f);
		}

		// the tray pays what falls into it; the removers take what falls off
		Tray = Add<RemoverOK>("RemoverOK", null, 0, 2, -7);
		Box(Tray.gameObject, 12, 1, 2, true);
		Tray.particl = Prefab(Obj("ParticleGet"));
		Tray.ExplosionSound = Sound("CoinGet").transform;
		GameObject lvUp = Obj("LvUpImage");
		Add<LvUpImage>(lvUp);
		Tray.lvUpImage = Prefab(lvUp).transform;
		// This remover sits under the tray and is 14 wide against the tray's 12; the stage and
		// wall removers stand at x -9 and 9.
		Box(Add<Remover>("Remover", null, 0, -4, -7).gameObject, 14, 1, 3, true);
		Box(Add<RemoverStage>("RemoverStage", null, -9, 2, 0).gameObject, 1, 6, 12, true);
		Box(Add<RemoverWall>("RemoverWall", null, 9, 2, 0).gameObject, 1, 6, 12, true);

		SoundManager sound = Add<SoundManager>("SoundManager");
		sound.BGMs = new GameObject[5];
		sound.g_BGMTuiDawn = Prefab(Obj("BGMTuiDawn"));

		// The format p{0:D3} pads to three digits, giving Piece/Texture/p000 to p004, one texture
		// per piece material below.
		for (int i = 0; i < 5; i++) Host.AddResource(string.Format("Piece/Texture/p{0:D3}", i), new Texture2D(1, 1, TextureFormat.RGB24, false));
		StageManager stage = Add<StageManager>("StageManager");
		stage.PieceMaterials = new Material[5];
		for (int i = 0; i < 5; i++) stage.PieceMaterials[i] = new Material();
		stage.BackGround = Obj("BackGround").transform;
		stage.Pusher = Obj("Pusher").transform;
		stage.WallLeft = Obj("WallLeft").transform;
		stage.WallRight = Obj("WallRight").transform;
	}
}
