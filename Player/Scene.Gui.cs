// The scene's GUI: GUIManager with GUIController, the HUD, messages and panels.
using System;
using UnityEngine;

static partial class Scene {
	static void BuildGui() {
	}
}
