// Stand-in for NGUI (the UI plugin): widgets, buttons, toggles, popup lists, scroll bars, key
// navigation and tweens. A scene wires the onClick / onChange lists, as NGUI's inspector does.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();
	readonly Callback call;
	public EventDelegate(Callback call) { this.call = call; }
	public static void Execute(List<EventDelegate> list) { foreach (var d in list.ToArray()) d.call(); }
}

public class UIWidget : MonoBehaviour { public float alpha = 1f; }
public class UILabel : UIWidget { public string text; }
public class UISprite : UIWidget { }
public class UISlider : MonoBehaviour { public float value; }
public class UIScrollBar : MonoBehaviour { public float value; }
public class UIKeyNavigation : MonoBehaviour { }
public class UICamera : MonoBehaviour { public static GameObject selectedObject; }

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	/// <summary>
	/// Every click runs onClick here; NGUI's button also has an isEnabled state and skips onClick
	/// while it is disabled.
	/// </summary>
	void OnClick() { EventDelegate.Execute(onClick); }
}

public class UIToggle : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mValue;
	public bool value { get { return mValue; } set { if (mValue != value) { mValue = value; EventDelegate.Execute(onChange); } } }
	void OnClick() { value = !value; }
}

/// <summary>A click picks the next of its items (the stand-in opens no menu).</summary>
public class UIPopupList : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public List<string> items = new List<string>();
	string mValue;
	public string value { get { return mValue; } set { if (mValue != value) { mValue = value; EventDelegate.Execute(onChange); } } }
	void OnClick() { value = items[(items.IndexOf(value) + 1) % items.Count]; }
}

public static class NGUITools
{
	public static int RandomRange(int min, int max) { return Random.Range(min, max + 1); }
}

/// <summary>A tween moves its factor from 0 to 1 (forward) or back over duration seconds, after
/// delay, and applies the value it gives each frame.</summary>
public abstract class UITweener : MonoBehaviour
{
	public float delay, duration = 1f, tweenFactor;
	public bool ignoreTimeScale = true;
	int direction = 1;
	float delayLeft;
	bool playing;

	public void PlayForward() { Play(1); }
	public void PlayReverse() { Play(-1); }
	void Play(int dir) { direction = dir; delayLeft = delay; playing = true; }

	public void ResetToBeginning()
	{
		tweenFactor = direction > 0 ? 0f : 1f;
		OnUpdate(tweenFactor);
	}

	void Update()
	{
		if (!playing) return;
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (delayLeft > 0f) { delayLeft -= dt; return; }
		tweenFactor = duration > 0f ? Mathf.Clamp01(tweenFactor + direction * dt / duration) : (direction > 0 ? 1f : 0f);
		OnUpdate(tweenFactor);
		// The tween simply stops at its end. It does not loop or ping-pong, and it runs no
		// finished callback; NGUI's tweens offer these through their style setting and their
		// onFinished list.
		playing = tweenFactor != (direction > 0 ? 1f : 0f);
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	protected override void OnUpdate(float f) { foreach (var w in gameObject.GetComponents<UIWidget>()) w.alpha = Mathf.Lerp(from, to, f); }
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float f) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f)); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void OnUpdate(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenTransform : UITweener
{
	public Transform from, to;
	protected override void OnUpdate(float f)
	{
		if (from == null || to == null) return;
		transform.position = Vector3.Lerp(from.position, to.position, f);
		transform.rotation = Quaternion.Slerp(from.rotation, to.rotation, f);
	}
}
