// The scene's Kuma part.
using System;
using UnityEngine;

static partial class Scene {
	static void BuildKuma() {
	}
}
