// The scene's Slot part.
using System;
using UnityEngine;

static partial class Scene {
	static void BuildSlot() {
	}
}
