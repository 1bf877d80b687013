// Stand-in for EasyTouch (on-screen buttons and joystick): the host sets a button's state and
// sends the messages that EasyTouch would send.
using UnityEngine;

public class EasyButton : MonoBehaviour
{
	public enum ButtonState { Down, Press, Up, None }
	public ButtonState buttonState = ButtonState.None;
}

public class MovingJoystick
{
	public Vector2 joystickAxis;
}
