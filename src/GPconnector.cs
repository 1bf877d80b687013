using UnityEngine;
using System.Collections;

public class GPconnector : MonoBehaviour {

	public static GPconnector instance;

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// Connects to Google Play and remembers a successful connection, so that the menu reconnects
	/// on its next start.
	/// </summary>
	public IEnumerator ConncetButtonPress () {
		SA_Singleton<GooglePlayConnection>.instance.connect();
		while (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTING) {
			yield return null;
		}
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			PlayerPrefs.SetInt("WasConnectedToGP", 1);
			PlayerPrefs.Save();
		}
	}
}
