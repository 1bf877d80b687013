// Stand-in for the mobile native dialogs and sharing: they log what they are asked to show or post.
using System;
using UnityEngine;

public enum IOSDialogResult { RATED, REMIND, DECLINED }

public class IOSRateUsPopUp
{
	/// <summary>
	/// Nothing here raises OnComplete, unlike the real popup, which raises it with the player's
	/// answer.
	/// </summary>
	public event Action<IOSDialogResult> OnComplete = delegate { };
	public static IOSRateUsPopUp Create(string title, string message) { Debug.Log("iOS rate dialog: " + title + " " + message); return new IOSRateUsPopUp(); }
}

public class AndroidRateUsPopUp
{
	public static AndroidRateUsPopUp Create(string title, string message, string url) { Debug.Log("Android rate dialog: " + title + " " + message + " " + url); return new AndroidRateUsPopUp(); }
}

public class AndroidMessage
{
	public static AndroidMessage Create(string title, string message) { Debug.Log("Android message: " + title + " " + message); return new AndroidMessage(); }
}

public class IOSSocialManager : SA_Singleton<IOSSocialManager>
{
	public void TwitterPost(string text, Texture2D image) { Debug.Log("Twitter post: " + text + " [" + image.width + "x" + image.height + " screenshot]"); }
	public void FacebookPost(string text, Texture2D image) { Debug.Log("Facebook post: " + text + " [" + image.width + "x" + image.height + " screenshot]"); }
}
