using UnityEngine;

public class HoloFollow : MonoBehaviour
{
	// Update is called once per frame
	void Update ()
    {

        // Tracks the player sprite transform, not the controller root, every frame.
        transform.position = GameManager.Instance.gravityController.playerSpriteTransform.position;
	}
}
