/*
 * Background version of the tile burst. Over 0.5 seconds it moves saturation to 1, hue to the
 * given shift and brightness to the brightness field, and then stays there instead of returning.
 * isChanging is true for the whole run.
 */
using UnityEngine;
using System.Collections;

public class TileBGColorer : TileColorer
{
	public override IEnumerator BurstColorChange(float finalShift)
	{
		isChanging = true;
		float curSat = hsv._Saturation;
		float curShift = hsv._HueShift;
		float curBr = hsv._ValueBrightness;
		float curTime = 0f;
		float maxTime = 0.5f;
		while (curTime < maxTime) {
			curTime += Time.deltaTime;
			hsv._Saturation = Mathf.Lerp(curSat, 1f, curTime / maxTime);
			hsv._HueShift = Mathf.Lerp(curShift, finalShift, curTime / maxTime);
			hsv._ValueBrightness = Mathf.Lerp(curBr, brightness, curTime / maxTime);
			yield return new WaitForSeconds(0f);
		}
		hsv._HueShift = finalShift;
		isChanging = false;
	}
}
