// The scene's Data part.
using System;
using UnityEngine;

static partial class Scene {
	static void BuildData() {
	}
}
