// Stand-in for the ex2D plug-in (ex-dev): sprites, fonts, planes, sprite animations and viewport positions keep what
// they are given (text, colours, atlas and index, size, scale, clip name); nothing is drawn, so soft clipping has
// nothing to do, and the collision helper only fits its object's box collider to the plane's width and height.
using UnityEngine;

public class exAtlas {
}

public class exPlane : MonoBehaviour {
	public float width;
	public float height;
}

public class exSpriteBase : exPlane {
	public Vector2 scale = new Vector2(1f, 1f);
}

public class exSprite : exSpriteBase {
	public exAtlas atlas;
	public int index;
	public Color color = Color.white;

	public exSpriteAnimation spanim {
		get { return GetComponent<exSpriteAnimation>(); }
	}

	public void SetSprite(exAtlas atlas, int index, bool useTextureOffset) {
		this.atlas = atlas;
		this.index = index;
	}
}

public class exSpriteAnimation : MonoBehaviour {
	public string playing;

	public void Play(string clipName) { playing = clipName; }
}

public class exSpriteFont : exSpriteBase {
	public string text = "";
	public Color topColor = Color.white;
	public Color botColor = Color.white;
}

public class exSpriteBorder : exSpriteBase {
}

public class exSoftClip : exPlane {
	public void UpdateClipInfo() { }
	public void UpdateClipList() { }
}

public class exViewportPosition : MonoBehaviour {
	public float x;
	public float y;
}

public class exCollisionHelper : MonoBehaviour {
	public void UpdateCollider() {
		exPlane plane = GetComponent<exPlane>();
		BoxCollider box = GetComponent<BoxCollider>();
		if (plane == null || box == null || plane.width <= 0f || plane.height <= 0f) {
			return;
		}
		box.size = new Vector3(plane.width, plane.height, box.size.z);
	}
}
