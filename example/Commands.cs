/*
 * Turns each text line into one simulated player action or one report on the live scene, and
 * writes results and errors to the TextWriter given at construction. Run splits the line on spaces
 * and dispatches on the first word. Object names are resolved through Find, which sees only active
 * objects. The show command walks the hierarchy through Show and Describe, and inspect prints
 * component members through Text. Commands that advance time do so in whole steps of Frame through
 * Host.Step.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The text commands that stand for a player's touches: click, press, type, slide, toggle, stick,
/// swipe, key, wait, show and inspect. A wrong command or name gets a one-line error and the run
/// goes on.
/// </summary>
public class Commands {

	/// <summary>
	/// One simulation step of 1/60 s; wait and key move time only in multiples of it.
	/// </summary>
	public const float Frame = 1f / 60f;

	readonly TextWriter output;

	public Commands (TextWriter output) {
		this.output = output;
	}

	public void Run (string line) {
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A blank or all-space line gives no words and is ignored without output.
		if (words.Length == 0) {
			return;
		}
		try {
			switch (words[0]) {
			case "click":
				Click(Find(words[1]), words[2]);
				break;
			case "press":
				foreach (Component c in Host.Components(Find(words[1]))) {
					if (c is MonoBehaviour b) {
						// Every MonoBehaviour on the object receives OnPress, with true only for
						// the exact word down; up or any other word sends false.
						Host.Call(b, "OnPress", words[2] == "down");
					}
				}
				break;
			case "type":
				// RemoveEmptyEntries has already collapsed runs of spaces, so the text is rejoined
				// with single spaces; with no words after the name the input becomes empty.
				Find(words[1]).GetComponent<UIInput>().value = string.Join(" ", words, 2, words.Length - 2);
				break;
			case "slide":
				// Clamped to 0..1, so slide Name 1.5 sets 1 and -2 sets 0.
				Find(words[1]).GetComponent<UISlider>().value = Math.Clamp(Number(words[2]), 0f, 1f);
				break;
			case "toggle":
				// XOR with true flips the toggle on each call.
				Find(words[1]).GetComponent<UIToggle>().value ^= true;
				break;
			case "stick":
				Host.Stick(Number(words[1]), Number(words[2]));
				break;
			case "swipe":
				// Any word other than left swipes right.
				Host.Swipe(words[1] == "left" ? EasyTouch.SwipeType.Left : EasyTouch.SwipeType.Right);
				break;
			case "key":
				// Key names are matched ignoring case, and one frame then runs.
				Host.KeyDown((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
				Host.Step(Frame);
				break;
			case "wait":
				// Seconds become a rounded frame count: wait 0.5 gives 30 steps, wait 0.01 rounds
				// 0.6 to 1 step, and zero or negative values give none.
				for (int i = (int)Math.Round(Number(words[1]) / Frame); i > 0; i--) {
					Host.Step(Frame);
				}
				break;
			case "show":
				output.WriteLine("scene " + Host.Scene);
				foreach (GameObject root in Host.Roots()) {
					Show(root, string.Empty);
				}
				break;
			case "inspect":
				Inspect(Find(words[1]));
				break;
			default:
				output.WriteLine("error: unknown command '" + words[0] + "'");
				break;
			}
		} catch (Exception e) when (!(e is TargetInvocationException)) {
			output.WriteLine("error: " + e.Message);
		}
	}

	static float Number (string word) {
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// GameObject.Find sees only active objects, so a hidden panel is reported as missing.
	/// </summary>
	static GameObject Find (string name) {
		GameObject go = GameObject.Find(name);
		if (go == null) {
			throw new ArgumentException("no active object '" + name + "'");
		}
		return go;
	}

	/// <summary>
	/// Calls the public method on the object's scripts, as an NGUI button's onClick does.
	/// </summary>
	static void Click (GameObject go, string method) {
		foreach (Component c in Host.Components(go)) {
			// The first MonoBehaviour with a public parameterless method of that name is called,
			// and the search stops there.
			if (c is MonoBehaviour b && c.GetType().GetMethod(method, Type.EmptyTypes) != null) {
				Host.Call(b, method);
				return;
			}
		}
		throw new ArgumentException("'" + go.name + "' has no method '" + method + "'");
	}

	void Show (GameObject go, string indent) {
		if (!go.activeInHierarchy) {
			return;
		}
		Transform t = go.transform;
		bool children = false;
		for (int i = 0; i < t.childCount; i++) {
			children |= t.GetChild(i).gameObject.activeInHierarchy;
		}
		// An object with no active child and no Behaviour is left out, and a disabled widget hides
		// its whole subtree.
		if (!children && go.GetComponent<Behaviour>() == null) {
			return;
		}
		UIWidget widget = go.GetComponent<UIWidget>();
		if (widget != null && !widget.enabled) {
			return;
		}
		output.WriteLine(indent + go.name + Describe(go, widget));
		for (int i = 0; i < t.childCount; i++) {
			Show(t.GetChild(i).gameObject, indent + "  ");
		}
	}

	/// <summary>
	/// The checks run in a fixed order and the first match wins, so an object with both UIInput and
	/// UILabel shows only its input.
	/// </summary>
	static string Describe (GameObject go, UIWidget widget) {
		if (go.GetComponent<UIInput>() != null) {
			return " input=\"" + go.GetComponent<UIInput>().value + "\"";
		}
		if (widget is UILabel label) {
			// Line breaks become spaces; alpha is printed only below 1, so 0.5 shows as alpha=0.5.
			return " \"" + label.text.Replace("\n", " ").Trim() + "\"" + (label.alpha < 1 ? " alpha=" + label.alpha.ToString("0.0", CultureInfo.InvariantCulture) : string.Empty);
		}
		if (widget is UISprite sprite) {
			return " [" + sprite.spriteName + "]";
		}
		if (go.GetComponent<UISlider>() != null) {
			return " slider=" + go.GetComponent<UISlider>().value.ToString("0.00", CultureInfo.InvariantCulture);
		}
		if (go.GetComponent<UIToggle>() != null) {
			return " toggle=" + (go.GetComponent<UIToggle>().value ? "on" : "off");
		}
		Vector3 p = go.transform.position;
		// A position is shown when it is off the origin or the object carries a 2D collider or
		// tk2d sprite, but never for an object with a UIButton.
		bool placed = p.x != 0 || p.y != 0 || p.z != 0 || go.GetComponent<Collider2D>() != null || go.GetComponent<tk2dSprite>() != null;
		if (placed && go.GetComponent<UIButton>() == null) {
			return " @ " + p;
		}
		return string.Empty;
	}

	void Inspect (GameObject go) {
		foreach (Component c in Host.Components(go)) {
			output.WriteLine(c.GetType().Name);
			foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Instance | BindingFlags.Public)) {
				// && binds before ||, so members declared in UnityEngine are skipped except on
				// Transform, and members declared by object are always skipped.
				if (m.DeclaringType.Namespace == "UnityEngine" && !(c is Transform) || m.DeclaringType == typeof(object)) {
					continue;
				}
				// Methods, events, indexers and write-only properties map to the member itself,
				// which the next test filters out.
				object value = m is FieldInfo f ? f.GetValue(c) : m is PropertyInfo p && p.GetIndexParameters().Length == 0 && p.CanRead ? p.GetValue(c) : m;
				if (value != (object)m) {
					output.WriteLine("  " + m.Name + " = " + Text(value));
				}
			}
		}
	}

	static string Text (object value) {
		// Strings are tested first so they print whole rather than as characters; null prints as
		// an empty string.
		if (value is string || !(value is IEnumerable list)) {
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}
		string text = string.Empty;
		// Collections recurse, so a list of 1 and 2 prints [1, 2] and nested lists nest their
		// brackets.
		foreach (object item in list) {
			text += (text.Length > 0 ? ", " : string.Empty) + Text(item);
		}
		return "[" + text + "]";
	}
}
