using UnityEngine;

//Destroys this GameObject once it has no children left.
public class CFX_AutodestructWhenNoChildren : MonoBehaviour {	

	void Update () {		
		// An object that starts with no children is destroyed on its first Update.
		if(transform.childCount == 0)
			GameObject.Destroy(gameObject);
	}
}
