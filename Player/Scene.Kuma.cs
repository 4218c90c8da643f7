// The scene's Kuma part: the bear (KumaActionManager, its model and clip library, check points), its feelings, the walls,
// the coin drop points, the fever staging (Kuma camera, lights, speakers, hunger timer) and the bear/effect prefabs.
// The bear's stage lies behind the coins (Spawner.Start puts them at y 5..6, z -3.5..2.8): y 5, x -1.6..1.6, z 4.9..6.8,
// clear of the spawner points (z 4), the tray and the removers. "Front" is -z, towards the main camera.
using System;
using System.Collections.Generic;
using UnityEngine;

static partial class Scene {
	public static KumaActionManager Kuma;
	public static WallManager Walls;
	const float KumaY = 5;

	// a prefab holding a particle emitter (Unity's emitters start emitting; these wait until asked)
	static GameObject Particle(string name, bool emit = false) {
		GameObject g = Obj(name);
		Add<ParticleEmitter>(g).emit = emit;
		return Prefab(g);
	}
	// the bear's bones, feet at the parent: [6] head, [11] left hand, [16] right hand
	static Transform[] Bones(GameObject parent, int n) {
		Transform[] b = new Transform[n];
		for (int i = 0; i < n; i++) {
			Vector3 p = i == 6 ? new Vector3(0, 1.2f, 0) : i == 11 ? new Vector3(-0.35f, 0.7f, -0.15f) : i == 16 ? new Vector3(0.35f, 0.7f, -0.15f) : new Vector3(0, 0.3f + 0.04f * i, 0);
			b[i] = Obj("Bone" + i.ToString("D2"), parent, p.x, p.y, p.z).transform;
		}
		return b;
	}
	// a bear model as ModelTest and KumaModelUI load it (kuma/model/<name>): meshes in obj_a, the skin at Kuma_base/Scale/kaiten/hip_controll/Root
	static GameObject KumaModel(string name) {
		GameObject m = Obj(name);
		Add<Animation>(m).playAutomatically = false;
		GameObject mesh = Obj("obj_a", m);
		Add<Renderer>(Obj("body", mesh));
		Add<Renderer>(Obj("head", mesh));
		GameObject hip = Obj("hip_controll", Obj("kaiten", Obj("Scale", Obj("Kuma_base", m))));
		Add<SkinnedMeshRenderer>(Obj("Root", hip)).bones = Bones(hip, 17);
		return Prefab(m);
	}
	// model names by costume id, from ClotheParam (built before this part), else kuma_00..kuma_19
	static string[] KumaModelNames() {
		GameObject p = GameObject.Find("Parameter/ClotheParam");
		ClotheParameter c = p != null ? p.GetComponent<ClotheParameter>() : null;
		string[] names = new string[c != null && c.list != null && c.list.Length > 0 ? c.list.Length : 20];
		for (int i = 0; i < names.Length; i++)
			names[i] = c != null && c.list != null && c.list.Length > 0 ? (c.list[i] != null ? c.list[i].modelName ?? "" : "") : "kuma_" + i.ToString("D2");
		return names;
	}

	static void BuildKuma() {
		// directions the bear turns to (used as LookRotation(position) and by angle): front is -z
		GameObject look = Obj("KumaLookAt");
		GameObject front = Obj("LookAtFront", look, 0, 0, -10), back = Obj("LookAtBack", look, 0, 0, 10);
		GameObject right = Obj("LookAtRight", look, 10, 0, 0), left = Obj("LookAtLeft", look, -10, 0, 0);
		GameObject br = Obj("LookAtBR", look, 7, 0, 7), bl = Obj("LookAtBL", look, -7, 0, 7);
		GameObject fl = Obj("LookAtFL", look, -7, 0, -7), fr = Obj("LookAtFR", look, 7, 0, -7);

		// check points: 0 home, 1 back right, 2 front right, 3 front left, 4 back left, 5 front edge, 6 below it (falls, climbs)
		float[,] cp = { { 0, 0, 6 }, { 1.6f, 0, 6.8f }, { 1.6f, 0, 5.4f }, { -1.6f, 0, 5.4f }, { -1.6f, 0, 6.8f }, { 0, 0, 5 }, { 0, -0.8f, 4.9f } };
		Type[] infos = { typeof(CheckPointInfo0), typeof(CheckPointInfo1), typeof(CheckPointInfo2), typeof(CheckPointInfo3),
			typeof(CheckPointInfo4), typeof(CheckPointInfo5), typeof(CheckPointInfo6) };
		GameObject points = Obj("KumaPoints");
		for (int i = 0; i < 7; i++) Obj("CheckPoint" + i, points, cp[i, 0], KumaY + cp[i, 1], cp[i, 2]).AddComponent(infos[i]);
		Obj("DancePoint", points, 0, KumaY, 5.8f);
		Obj("EatPoint", points, 0, KumaY, 5.2f);

		// the bear: tagged body with its clip library; the model (danceObj) is loaded by ModelTest
		GameObject kuma = Obj("Kuma", null, 0, KumaY, 6);
		kuma.tag = "kuma";
		Add<Rigidbody>(kuma);
		Box(kuma, 0.8f, 1.2f, 0.8f).center = new Vector3(0, 0.6f, 0);
		string[] motions = { "00_idle", "01_rest", "02_walk", "03_run", "04_eat", "05_stuffed", "06_hungryAppeal", "07_float",
			"08_tempSnooze", "09_awakeFromSnooze", "10_sleep", "11_awakeFromSleep", "12_trip", "13_getup", "14_pickupCoin",
			"15_walkWithCoin", "16_throwCoin", "17_rideCoin", "18_pain", "19_happy", "20_clap", "21_cry", "22_angry", "23_fall",
			"24_climb", "25_climbLoop", "26_tripGetup", "27_grab" };
		Clips(kuma, 2, motions);
		List<string> dances = new List<string>();
		for (int i = 1; i <= 24; i++) { dances.Add("P" + i.ToString("D2")); dances.Add("L" + i.ToString("D2")); }
		for (int i = 22; i <= 39; i++) dances.Add("dance " + i);
		// a dance round (motion, costume dance, unlocked dances, rest) must outlast the dance time (feverTime[kumaLv] s, 20 s and more):
		// changeToDanceMode restarts the dance clock whenever the round ends
		Clips(kuma, 12, dances.ToArray());
		Clips(kuma, 30, "ALL");
		Add<KumaCheck>(kuma);
		// the skins found by name (kuma_body: KumaActionManager, KumaCameraCtrl; kuma_head: FeelingManager)
		Transform[] bones = Bones(Obj("KumaRig", kuma), 17);
		Add<SkinnedMeshRenderer>(Obj("kuma_body", kuma)).bones = bones;
		Add<SkinnedMeshRenderer>(Obj("kuma_head", kuma)).bones = new Transform[] { bones[0], bones[1], bones[2], bones[3], bones[4], bones[5], bones[6] };
		// a coin or sweet that lands on the bear may anger it
		GameObject hit = Obj("HitKumaCollider", kuma);
		Box(hit, 1, 1.4f, 1, true).center = new Vector3(0, 0.7f, 0);
		Add<HitKumaCollider>(hit);
		// plays until ModelTest puts the first model in (its first Update)
		GameObject anim = Obj("KumaAnimation", kuma);
		Add<Animation>(anim).playAutomatically = false;

		Kuma = Add<KumaActionManager>("KumaAction");
		Kuma.kumaObj = kuma;
		Kuma.danceObj = anim;
		Kuma.baloonObj = Obj("Baloon", kuma, 0, 2, 0);
		Kuma.baloonLead = Obj("BaloonLead", kuma, 0, 1.4f, 0);
		Kuma.shadow = Obj("KumaShadow", null, 0, KumaY + 0.05f, 6);
		Add<Renderer>(Kuma.shadow);
		Kuma.shadowOffset = new Vector3(0, 1, 0);
		Kuma.lookAtFront = front; Kuma.lookAtBack = back; Kuma.lookAtRight = right; Kuma.lookAtLeft = left;
		Kuma.lookAtBR = br; Kuma.lookAtBL = bl; Kuma.lookAtFL = fl; Kuma.lookAtFR = fr;
		// a thrown coin lands on the field (OK) or goes off behind the stage (NG)
		Kuma.throwPointOK = Obj("ThrowPointOK", points, 0, KumaY + 0.3f, 0.5f);
		Kuma.throwPointNG = Obj("ThrowPointNG", points, 2.5f, KumaY + 0.3f, 8.5f);
		GameObject eat = Obj("EatSpawnPoint", points, 0, KumaY + 0.7f, 4.8f);
		EatPointSpawner spawner = Add<EatPointSpawner>(eat);
		spawner.eatParticle = Particle("EatParticle", true);
		spawner.sound = Sound("SoundEat");
		Kuma.eatSpawnPoint = eat;
		Kuma.kumaRespawn = GameObject.Find("CheckPoint0");
		Kuma.kumaRespawnStar = Obj("KumaRespawnStar", points, 0, KumaY + 0.5f, 6);
		Add<ParticleEmitter>(Kuma.kumaRespawnStar).emit = false;
		Kuma.kumaVanishParticle = Particle("KumaVanishParticle", true);
		Kuma.SoundBalloon = Sound("SoundBalloon", 2);

		// costumes: ModelTest swaps the model; one model prefab per ClotheParam.modelName
		string[] models = KumaModelNames();
		foreach (string m in new HashSet<string>(models)) Host.AddResource("kuma/model/" + m, KumaModel(m));
		ModelTest model = Add<ModelTest>(kuma);
		model.KAM = Kuma;
		model.modelNameList = models;

		Game.p_KumaActionManager = Kuma;
		Game.p_ParticleBigHit = Particle("ParticleBigHit", true);
		Game.p_EffFever = Particle("EffFever", true);
		Game.p_EffSlot = Particle("EffSlot", true);
		Game.p_EffMapChange = Particle("EffMapChange", true);
		Game.p_EffClothChange = Particle("EffClothChange", true);
		Game.p_SoundRegister = Sound("SoundRegister");

		// love and anger over the bear's head
		FeelingManager feeling = Add<FeelingManager>("FeelingManager");
		feeling.p_FeelingLoveParticle = Particle("FeelingLove");
		feeling.p_FeelingAngerParticle = Particle("FeelingAnger");
		feeling.m_Compensation = new Vector3(0, 0.5f, 0);

		// the side walls that rise for a while (bonus, fever)
		WallManager wall = Walls = Add<WallManager>("Wall");
		Add<AudioSource>(wall.gameObject);
		wall.clip = new AudioClip[] { new AudioClip("WallUp", 1), new AudioClip("WallAppear", 1) };
		wall.wallLeft = Obj("WallLeft", wall.gameObject, -4.5f, KumaY, 0);
		Clips(wall.wallLeft, 1, "WallLeftAppear", "WallLeftDisappear");
		wall.wallRight = Obj("WallRight", wall.gameObject, 4.5f, KumaY, 0);
		Clips(wall.wallRight, 1, "WallRightAppear", "WallRightDisappear");

		// bonus coins drop from above the field
		GameObject coinPoint = Obj("CoinPoint");
		Add<CoinPoint>(coinPoint);
		for (int i = 0; i < 4; i++) Obj("CoinPoint" + i, coinPoint, -2.4f + 1.6f * i, KumaY + 2, 1);
		Obj("CoinPointBig", coinPoint, 0, KumaY + 2.5f, 1);
		Clips(Obj("ShakeStand", null, 0, KumaY - 0.5f, 0), 1, "Shake");
		// the pusher's dance: HungryState is saved once per loop
		GameObject pusher = Obj("DancePusher", null, 0, KumaY - 0.2f, 3.5f);
		Add<Pusher>(pusher);
		Animation pa = Clips(pusher, 4, "DancePusher");
		pa.wrapMode = WrapMode.Loop;
		pa.playAutomatically = true;

		// fever: speakers (bought items), the hunger timer, the Kuma camera on a screen, lights
		SpeakerCtrl speakers = Add<SpeakerCtrl>("Speakers");
		for (int i = 0; i < 4; i++) {
			speakers.speakers[i] = Obj("Speaker" + i, speakers.gameObject, i % 2 == 0 ? -3.5f : 3.5f, KumaY, i < 2 ? 7 : 4.5f);
			Clips(speakers.speakers[i], 1, "SpeakerBeat");
		}
		speakers.smokePrefab = Particle("SpeakerSmoke", true);
		Add<HungryTimer>("HungryIntervalTimer").SpeakerController = speakers;

		KumaCameraCtrl kcam = Add<KumaCameraCtrl>("KumaCameraCtrl");
		GameObject kc = kcam.gameObject;
		Camera cam = Add<Camera>("KumaCamera", kc, 0, KumaY + 1.5f, 3);
		cam.depth = -1;
		cam.cullingMask = 1 << Default;
		kcam.p_KumaCamera = cam.gameObject;
		Obj("CamFront", kc, 0, KumaY + 1.5f, 3);
		Obj("CamLeftUp", kc, -3, KumaY + 3, 3.5f);
		Obj("CamLeftDown", kc, -3, KumaY + 0.5f, 4);
		Obj("CamRightUp", kc, 3, KumaY + 3, 3.5f);
		Obj("CamRightDown", kc, 3, KumaY + 0.5f, 4);
		kcam.p_Screen = Obj("p_Screen", null, 0, 1, 0);
		Clips(Obj("pPlane816", kcam.p_Screen), 1, "ScreenFilterOpen", "ScreenFilterClose");
		kcam.p_ScreenBlack = Obj("p_ScreenBlack", kcam.p_Screen, 0, 0, 0.1f);
		Add<Renderer>(kcam.p_ScreenBlack).enabled = false;
		kcam.KumaWidth = 480; kcam.KumaHeight = 480;
		kcam.LunchPos = new Vector2(0, 100); kcam.FeverPos = new Vector2(0, 100);
		kcam.FirstScale = Vector3.one;
		kcam.ScreenBackPos = new Vector3(0, 9, 16);
		kcam.ScreenFrontPos = new Vector3(0, 9, 10);
		kcam.KumaCutTime = 1.5f;

		ProductionManager pm = Add<ProductionManager>("ProductionManager");
		GameObject light = Obj("DirectionalLight");
		Add<Light>(light).intensity = 0.24f;
		pm.p_DirectionalLight = Prefab(light);
		GameObject spot = Obj("SpotLight");
		Add<Light>(spot);
		Add<SpotLightCtrl>(spot);
		pm.p_SpotLight = Prefab(spot);
		GameObject line = Obj("SpotLineRender");
		Add<LineRenderer>(line);
		Add<SpotLineRenderCtrl>(line);
		pm.p_SpotLineRender = Prefab(line);
		pm.p_ParticleEruption = Particle("ParticleEruption");
		pm.p_ParticleDragOn = Particle("ParticleDragOn");
		pm.p_BombSound = Sound("SoundBomb");
		pm.m_SpotLightAlphaSpeed = 4;
		pm.m_SpotLightAngle = 30;
		pm.m_AmbientLightSpeed = 0.02f;
		pm.m_LightColor = Color.white;
		pm.m_AmbientNormal = new Color(0.5f, 0.5f, 0.5f, 1);
		pm.m_AmbientFever = new Color(0.1f, 0.1f, 0.2f, 1);
	}
}
