/*
 * Base class that animates a tile's EasySprite_HSV colour through coroutines. isChanging is true
 * while an animation runs, and wasActivated is set once PlayerPosChecker has started.
 * PlayerPosChecker runs three 0.25-second phases: two random hues, then a settle at hue 0 with the
 * final brightness. BurstColorChange flashes to hue 0 and back unless goldAmount is 3.
 */
using UnityEngine;
using System.Collections;

public class TileColorer : MonoBehaviour
{
	public float brightness = 3f;
	public float transitionBrightness = 2f;
	public bool isChanging;
	public bool isBgTile;
	public bool wasActivated;

	protected EasySprite_HSV hsv;
	protected Transform myTransform;
	private float curStartShift;

	void Start()
	{
		hsv = GetComponent<EasySprite_HSV>();
		myTransform = transform;
		// The starting hue is captured once here, and the base BurstColorChange always animates
		// from it. hsv is also assigned here, so the coroutines need Start to have run first.
		curStartShift = hsv._HueShift;
	}

	public virtual IEnumerator PlayerPosChecker()
	{
		wasActivated = true;
		isChanging = true;
		float curSat = hsv._Saturation;
		float curShift = hsv._HueShift;
		float curTime = 0f;
		float maxTime = 0.25f;
		// Random.Range with int arguments gives a whole-number hue from 0 to 359.
		float finalShift = Random.Range(0, 360);
		float finalSat = 1f;
		// Each phase lasts 0.25 seconds. The ratio curTime / maxTime can pass 1 on the last frame,
		// but Mathf.Lerp clamps it.
		while (curTime < maxTime) {
			curTime += Time.deltaTime;
			hsv._Saturation = Mathf.Lerp(curSat, finalSat, curTime / maxTime);
			hsv._HueShift = Mathf.Lerp(curShift, finalShift, curTime / maxTime);
			hsv._ValueBrightness = Mathf.Lerp(1f, transitionBrightness, curTime / maxTime);
			yield return new WaitForSeconds(0f);
		}
		curSat = hsv._Saturation;
		curShift = hsv._HueShift;
		curTime = 0f;
		finalShift = Random.Range(0, 360);
		finalSat = 1f;
		while (curTime < maxTime) {
			curTime += Time.deltaTime;
			hsv._Saturation = Mathf.Lerp(curSat, finalSat, curTime / maxTime);
			hsv._HueShift = Mathf.Lerp(curShift, finalShift, curTime / maxTime);
			yield return new WaitForSeconds(0f);
		}
		curSat = hsv._Saturation;
		curShift = hsv._HueShift;
		curTime = 0f;
		// The last phase settles at hue 0 while brightness rises from transitionBrightness to
		// brightness.
		finalShift = 0;
		finalSat = 1f;
		while (curTime < maxTime) {
			curTime += Time.deltaTime;
			hsv._Saturation = Mathf.Lerp(curSat, finalSat, curTime / maxTime);
			hsv._ValueBrightness = Mathf.Lerp(transitionBrightness, brightness, curTime / maxTime);
			hsv._HueShift = Mathf.Lerp(curShift, finalShift, curTime / maxTime);
			yield return new WaitForSeconds(0f);
		}
		hsv._Saturation = 1f;
		hsv._HueShift = finalShift;
		isChanging = false;
	}

	public virtual IEnumerator BurstColorChange(float finalShift)
	{
		// The argument is overwritten, so this burst always peaks at hue 0.
		finalShift = 0f;
		isChanging = true;
		float curSat = hsv._Saturation;
		float curShift = curStartShift;
		float curTime = 0f;
		float maxTime = 0.25f;
		while (curTime < maxTime) {
			curTime += Time.deltaTime;
			hsv._Saturation = Mathf.Lerp(curSat, 1f, curTime / maxTime);
			hsv._HueShift = Mathf.Lerp(curShift, finalShift, curTime / maxTime);
			yield return new WaitForSeconds(0f);
		}
		curTime = 0f;
		// With goldAmount at 3, the tile stays at full saturation and hue 0. Otherwise a second
		// 0.25-second phase returns it to the saved saturation and the starting hue.
		if (GameManager.Instance.goldAmount != 3) {
			while (curTime < maxTime) {
				curTime += Time.deltaTime;
				hsv._Saturation = Mathf.Lerp(1f, curSat, curTime / maxTime);
				hsv._HueShift = Mathf.Lerp(finalShift, curShift, curTime / maxTime);
				yield return new WaitForSeconds(0f);
			}
			hsv._HueShift = curShift;
		}
		isChanging = false;
	}
}
