// Plain stand-in for Everyplay, the gameplay recording service: it keeps the recording state and
// the last clip's metadata, and records and shows nothing.
using System.Collections.Generic;

public static class Everyplay {
	static bool recording;
	static bool paused;
	static Dictionary<string, object> metadata = new Dictionary<string, object>();

	/// <summary>
	/// HOST: the metadata of the clip stopped last.
	/// </summary>
	public static Dictionary<string, object> LastClip { get; private set; }

	public static void StartRecording () {
		recording = true;
		paused = false;
		metadata = new Dictionary<string, object>();
	}

	public static void StopRecording () {
		if (recording) {
			LastClip = metadata;
		}
		recording = paused = false;
	}

	public static void PauseRecording () {
		paused = recording;
	}

	public static void ResumeRecording () {
		paused = false;
	}

	public static bool IsRecording () {
		return recording;
	}

	public static bool IsPaused () {
		return paused;
	}

	public static void SetMetadata (string key, object value) {
		metadata[key] = value;
	}

	public static void TakeThumbnail () {}

	public static void PlayLastRecording () {}

	public static void ShowSharingModal () {}

	public static void Show () {}

	internal static void Reset () {
		recording = paused = false;
		metadata = new Dictionary<string, object>();
		LastClip = null;
	}
}
