// Replacement for EasyTouch, the touch and joystick package: the touches, swipes and stick
// positions come from the host (Host.Stick, Host.Swipe).
using UnityEngine;

public class Gesture {
	public EasyTouch.SwipeType swipe;
}

public static class EasyTouch {
	public enum SwipeType { Left, Right }

	public delegate void SwipeEndHandler (Gesture gesture);
	public static event SwipeEndHandler On_SwipeEnd;

	internal static int touchCount;
	static float swipeTolerance;

	public static void SetSwipeTolerance (float tolerance) {
		swipeTolerance = tolerance;
	}

	public static int GetTouchCount () {
		return touchCount;
	}

	internal static void SwipeEnd (Gesture gesture) {
		if (On_SwipeEnd != null) {
			On_SwipeEnd(gesture);
		}
	}

	internal static void Reset () {
		On_SwipeEnd = null;
		touchCount = 0;
	}
}

public class EasyJoystick : MonoBehaviour {
	public enum JoystickAnchor { LowerLeft, LowerRight }

	internal static Vector2 stick;

	public Vector2 speed = Vector2.one;
	public JoystickAnchor JoyAnchor = JoystickAnchor.LowerLeft;
	public Vector2 JoystickPositionOffset;
	public float ZoneRadius = 100f;

	/// <summary>
	/// The stick's position times speed; zero while the joystick is disabled or its object hidden.
	/// </summary>
	public Vector2 JoystickValue {
		get { return enabled && gameObject.activeInHierarchy ? new Vector2(stick.x * speed.x, stick.y * speed.y) : Vector2.zero; }
	}
}
