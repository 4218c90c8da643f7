// The scene's cameras, game managers and the field (spawner, coins, tray).
using System;
using UnityEngine;

static partial class Scene {
	public static Camera MainCamera, UICamera;
	public static GameStateManager Game;

	static void BuildCameras() {
		MainCamera = Add<Camera>("Main Camera", null, 0, 9, -7);
		MainCamera.gameObject.tag = "MainCamera";
		MainCamera.transform.rotation = Quaternion.Euler(45, 0, 0);
		MainCamera.cullingMask = ~(1 << UI | 1 << PrizeDetail);
		UICamera = Add<Camera>("UICamera", null, 0, 0, -100);
		UICamera.orthographic = true;
		UICamera.orthographicSize = 400;
		UICamera.depth = 1;
		UICamera.cullingMask = 1 << UI;
	}

	static void BuildGame() {
		Game = Add<GameStateManager>("GameStateManager");
	}

	static void BuildField() {
	}
}
