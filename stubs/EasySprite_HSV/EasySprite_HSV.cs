// Stand-in for the EasySprite HSV sprite shader: its four values, which nothing renders.
using UnityEngine;

public class EasySprite_HSV : MonoBehaviour
{
	public float _HueShift = 0f, _Saturation = 1f, _ValueBrightness = 1f, _Alpha = 1f;
}
