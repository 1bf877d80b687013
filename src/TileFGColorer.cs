/*
 * Foreground version of the tile burst. It starts from the current hue rather than the hue
 * captured in Start. The given shift is ignored, so the peak is always hue 0 at full saturation.
 */
using UnityEngine;
using System.Collections;

public class TileFGColorer : TileColorer
{
	public override IEnumerator BurstColorChange(float finalShift)
	{
		finalShift = 0f;

		// At goldAmount 3, the second phase lerps from 0 to 0, holding hue 0 for another 0.25
		// seconds before fixing it there.
		if (GameManager.Instance.goldAmount == 3) {
			isChanging = true;
			float curSat = hsv._Saturation;
			float curShift = hsv._HueShift;
			float curTime = 0f;
			float maxTime = 0.25f;
			while (curTime < maxTime) {
				curTime += Time.deltaTime;
				hsv._Saturation = Mathf.Lerp(curSat, 1f, curTime / maxTime);
				hsv._HueShift = Mathf.Lerp(curShift, finalShift, curTime / maxTime);
				yield return new WaitForSeconds(0f);
			}
			curTime = 0f;
			while (curTime < maxTime) {
				curTime += Time.deltaTime;
				hsv._HueShift = Mathf.Lerp(finalShift, 0f, curTime / maxTime);
				yield return new WaitForSeconds(0f);
			}
			hsv._HueShift = 0f;
			isChanging = false;
		} else {
			isChanging = true;
			float curSat = hsv._Saturation;
			float curShift = hsv._HueShift;
			float curTime = 0f;
			float maxTime = 0.25f;
			while (curTime < maxTime) {
				curTime += Time.deltaTime;
				hsv._Saturation = Mathf.Lerp(curSat, 1f, curTime / maxTime);
				hsv._HueShift = Mathf.Lerp(curShift, finalShift, curTime / maxTime);
				yield return new WaitForSeconds(0f);
			}
			curTime = 0f;
			// Otherwise the second phase reverses the first, going back to the saturation and hue
			// read at the start.
			while (curTime < maxTime) {
				curTime += Time.deltaTime;
				hsv._Saturation = Mathf.Lerp(1f, curSat, curTime / maxTime);
				hsv._HueShift = Mathf.Lerp(finalShift, curShift, curTime / maxTime);
				yield return new WaitForSeconds(0f);
			}
			hsv._HueShift = curShift;
			isChanging = false;
		}
	}
}
