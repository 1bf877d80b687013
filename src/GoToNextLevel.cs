/*
 * When the player enters this trigger, it plays the attached sound and runs the level-finish
 * coroutine.
 */
using UnityEngine;

public class GoToNextLevel : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            GetComponent<AudioSource>().Play();
            StartCoroutine(GameManager.Instance.FinishLevel());
        }
    }

}
