using UnityEngine;
using System.Collections;

// This script is used for automatically destructing your particle GameObject.
// Supports hiding or destroying the GameObject via the "OnlyDeactivate" setting.
[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	//Flag - If tick this, then this GameObject will be deactivated, not destroyed
	public bool OnlyDeactivate;

	//Start the check coroutine on enable
	void OnEnable()
	{
		StartCoroutine("CheckIfAlive");
	}

	//Destruct/Deactivate thread
	IEnumerator CheckIfAlive ()
	{	
		while(true) 
		{
			yield return new WaitForSeconds(0.5f);
			if(!GetComponent<ParticleSystem>().IsAlive(true))
			{
				if(OnlyDeactivate)
				{
					#if UNITY_3_5
						gameObject.SetActiveRecursively(false);
					#else
						gameObject.SetActive(false);
					#endif
				}
				else
					GameObject.Destroy(gameObject);
					
				break;
			}
		}		
	}
}
