/*
 * Carries the player by making the player's object a child of this transform on contact, unless
 * gravity is changing, and undoes this when contact ends. Start records the placed position moved
 * back by min along the chosen axis.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour
{
	
	// speed, max, min - 	скорость, крайние левое и правое положение платформы, задаются из инспектора
	public float min = 2f;
    public float max = 2f;
    public float speed = 2f;
	public bool isHorizontal = true;
    private bool dir;
	private Vector3 startPosition;
	private Transform thisTransform;
	// Use this for initialization
	void Start ()
    {
		thisTransform = transform;
		startPosition = thisTransform.position;
		if (isHorizontal)
		{
			// Subtracting min puts startPosition min units before the placed position: an x of 5
			// with min 2 gives 3.
			startPosition.x -= min;
		}
		else
		{
			startPosition.y -= min;
		}
	}

	void OnCollisionEnter2D(Collision2D col)
	{
		if ((col.gameObject.tag == "Player") && (!GameManager.Instance.gravityController.isChangingGravity))
		{
			if (GameManager.Instance.gravityController.gameObject.transform.parent != thisTransform)
			{
				GameManager.Instance.gravityController.gameObject.transform.parent = thisTransform;
			}
		}
	}
	
	void OnCollisionStay2D(Collision2D col)
	{
		// Checked on every contact frame as well, so a player still touching after a gravity
		// change is attached once it ends.
		if ((col.gameObject.tag == "Player") && (!GameManager.Instance.gravityController.isChangingGravity))
		{
			if (GameManager.Instance.gravityController.gameObject.transform.parent != thisTransform)
			{
				GameManager.Instance.gravityController.gameObject.transform.parent = thisTransform;
			}
		}
	}
	
	void OnCollisionExit2D(Collision2D col)
	{
		if (col.gameObject.tag == "Player")
		{
			// Detaches the player to the scene root and resets its local scale to one.
			GameManager.Instance.gravityController.gameObject.transform.parent = null;
			GameManager.Instance.gravityController.transform.localScale = Vector3.one;
		}
	}
}
