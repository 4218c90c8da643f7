// The scene's Collection part.
using System;
using UnityEngine;

static partial class Scene {
	static void BuildCollection() {
	}
}
