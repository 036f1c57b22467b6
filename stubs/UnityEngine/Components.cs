// Stand-in for the Unity engine's built-in components the scripts use: camera, audio (plays
// nothing: there is no sound device), renderers (draw nothing: there is no renderer) and colliders.
namespace UnityEngine {

	public class Camera : Behaviour {
		public float aspect = 1.6f;
		public float orthographicSize = 5f;

		/// <summary>
		/// The camera on the active object tagged "MainCamera".
		/// </summary>
		public static Camera main {
			get {
				foreach (GameObject go in Host.objects) {
					if (go.activeInHierarchy && go.CompareTag("MainCamera") && go.GetComponent<Camera>() != null) {
						return go.GetComponent<Camera>();
					}
				}
				return null;
			}
		}
	}

	public class AudioClip : Object {}

	public class AudioSource : Behaviour {
		public float volume = 1f;

		public void Play () {}

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position, float volume) {}
	}

	public class Sprite : Object {}

	public class SpriteRenderer : Behaviour {
		public Sprite sprite;
	}

	public class TrailRenderer : Behaviour {
		public float startWidth;
		public float endWidth;
	}

	/// <summary>
	/// A 3D collider; the scripts only switch it on and off.
	/// </summary>
	public class BoxCollider : Behaviour {}

	public abstract class Collider2D : Behaviour {
		/// <summary>
		/// Half the extent on x and y, scale applied; z is ignored.
		/// </summary>
		internal abstract Vector2 HalfSize ();

		internal bool Overlaps (Collider2D other) {
			Vector3 a = transform.position;
			Vector3 b = other.transform.position;
			float dx = Mathf.Abs(a.x - b.x);
			float dy = Mathf.Abs(a.y - b.y);
			Vector2 ha = HalfSize();
			Vector2 hb = other.HalfSize();
			bool circleA = this is CircleCollider2D;
			bool circleB = other is CircleCollider2D;
			if (circleA && circleB) {
				return dx * dx + dy * dy < (ha.x + hb.x) * (ha.x + hb.x);
			}
			if (circleA || circleB) {
				Vector2 box = circleA ? hb : ha;
				float r = circleA ? ha.x : hb.x;
				float px = System.Math.Max(dx - box.x, 0);
				float py = System.Math.Max(dy - box.y, 0);
				return px * px + py * py < r * r;
			}
			return dx < ha.x + hb.x && dy < ha.y + hb.y;
		}
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = Vector2.one;

		internal override Vector2 HalfSize () {
			Vector3 scale = transform.lossyScale;
			return new Vector2(Mathf.Abs(size.x * scale.x) / 2, Mathf.Abs(size.y * scale.y) / 2);
		}
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;

		internal override Vector2 HalfSize () {
			Vector3 scale = transform.lossyScale;
			float r = radius * System.Math.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y));
			return new Vector2(r, r);
		}
	}
}
