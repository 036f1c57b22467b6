// Replacement for NGUI, the UI toolkit: the widgets are plain MonoBehaviours holding the values
// the scripts read and write (drawing is the host's business), plus the NGUITools helpers called.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : Object {}

public class UIWidget : MonoBehaviour {
	public float alpha = 1f;
}

public class UILabel : UIWidget {
	public string text = string.Empty;
}

public class UISprite : UIWidget {
	public string spriteName;
	public UIAtlas atlas;
}

public class UISlider : MonoBehaviour {
	public float value;
}

public class UIToggle : MonoBehaviour {
	public bool value;
}

public class UIInput : MonoBehaviour {
	public string value = string.Empty;
}

public class EventDelegate {
	public string methodName;

	public EventDelegate (string methodName) {
		this.methodName = methodName;
	}
}

public class UIButton : MonoBehaviour {
	public List<EventDelegate> onClick = new List<EventDelegate>();
}

public static class NGUITools {

	/// <summary>
	/// The four world corners of an orthographic camera's view, bottom-left first, clockwise.
	/// </summary>
	public static Vector3[] GetWorldCorners (Camera cam) {
		Vector3 c = cam.transform.position;
		float h = cam.orthographicSize;
		float w = h * cam.aspect;
		return new Vector3[] {
			new Vector3(c.x - w, c.y - h, c.z),
			new Vector3(c.x - w, c.y + h, c.z),
			new Vector3(c.x + w, c.y + h, c.z),
			new Vector3(c.x + w, c.y - h, c.z)
		};
	}

	public static void SetActive (GameObject go, bool state) {
		go.SetActive(state);
	}

	/// <summary>
	/// Both ends included.
	/// </summary>
	public static int RandomRange (int min, int max) {
		return Random.Range(min, max + 1);
	}
}
