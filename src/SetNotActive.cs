/*
 * Turns off its own GameObject when NotActive is called or this component is disabled.
 */
using UnityEngine;

public class SetNotActive : MonoBehaviour {
    public void NotActive()
    {
        gameObject.SetActive(false);
	}
    /// <summary>
    /// Disabling just this component also deactivates the whole GameObject.
    /// </summary>
    void OnDisable()
    {
        gameObject.SetActive(false);
    }
}
