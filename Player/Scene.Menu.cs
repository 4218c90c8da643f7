// The scene's Menu part.
using System;
using UnityEngine;

static partial class Scene {
	static void BuildMenu() {
	}
}
