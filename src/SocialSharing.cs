/*
 * Captures the current screen into a texture and posts it with a score message naming the loaded
 * level. One coroutine posts to the iOS Twitter path and one to the Facebook path. Each coroutine
 * destroys its texture after the post call.
 */
using UnityEngine;
using System.Collections;

public class SocialSharing : MonoBehaviour {
	public void TwitterShare()
	{
		StartCoroutine(PostTwitterScreenshot());
	}

	public void FacebookShare()
	{
		StartCoroutine(PostFBScreenshot());
	}
		
	IEnumerator PostTwitterScreenshot()
	{
		// Waiting for the end of the frame lets ReadPixels copy the fully rendered frame.
		yield return new WaitForEndOfFrame();
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		// Underscores in the level name become spaces, so Level_1 appears as Level 1.
		IOSSocialManager.instance.TwitterPost("Check out my Pills 4 Skills score for level \"" + Application.loadedLevelName.Replace("_", " ") + "\"! #pills4skills", tex);
		Destroy(tex);
	}

	IEnumerator PostFBScreenshot()
	{
		yield return new WaitForEndOfFrame();
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		IOSSocialManager.instance.FacebookPost("Check out my Pills 4 Skills score for level \"" + Application.loadedLevelName.Replace("_", " ") + "\"! #pills4skills", tex);
		Destroy(tex);
	}
}
