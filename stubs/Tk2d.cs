// Replacement for 2D Toolkit's sprite and animator: they remember the sprite shown and the clip
// playing; drawing is the host's business.
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
	public string spriteName;
	public int spriteId = -1;

	public void SetSprite (string name) {
		spriteName = name;
		spriteId = -1;
	}

	public void SetSprite (int id) {
		spriteName = null;
		spriteId = id;
	}
}

public class tk2dSpriteAnimator : MonoBehaviour {
	public string clipName;

	public void Play (string name) {
		clipName = name;
	}
}
