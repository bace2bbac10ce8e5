/*
 * Hides its object one second after each activation.
 */
using UnityEngine;

public class MaxCoinsTextDisable : MonoBehaviour {

	void OnEnable () {
		// Clears any pending hide, so re-enabling restarts the timer.
		CancelInvoke ();
		Invoke ("Disable", 1f);
	}

	void Disable() {
		gameObject.SetActive (false);
	}
}
