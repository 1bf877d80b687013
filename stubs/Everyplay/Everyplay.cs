// Stand-in for Everyplay (the video recording service): it keeps the recording state and the
// metadata, and logs the sharing modal.
using System.Collections.Generic;
using UnityEngine;

public static class Everyplay
{
	static bool recording;
	public static readonly Dictionary<string, object> metadata = new Dictionary<string, object>();
	public static void StartRecording() { recording = true; Debug.Log("Everyplay: recording"); }
	public static void StopRecording() { recording = false; Debug.Log("Everyplay: recording stopped"); }
	public static bool IsRecording() { return recording; }
	public static void SetMetadata(string key, object value) { metadata[key] = value; }
	public static void ShowSharingModal() { Debug.Log("Everyplay: sharing modal shown"); }
}
