// The scene's Extra part.
using System;
using UnityEngine;

static partial class Scene {
	static void BuildExtra() {
	}
}
