/*
 * Each time it is enabled, the object drifts upward while briefly popping in scale, then hides
 * itself half a second later.
 */
using UnityEngine;

public class IdleTextTween : MonoBehaviour 
{
	Vector3 moveAmount = new Vector3(0, 80);
	Vector3 scaleAmount = new Vector3(1f,1f,1f);
	Vector3 rescaleAmount = new Vector3(0.8f,0.8f,0.8f);

	void Awake () 
	{

	}
	
	void OnEnable () 
	{
		gameObject.MoveBy(moveAmount, 1f, 0f, EaseType.linear);
		gameObject.ScaleTo(rescaleAmount, 0f, 0f, EaseType.easeOutSine);
		gameObject.ScaleTo(scaleAmount, 0.1f, 0f, EaseType.easeOutSine);
		gameObject.ScaleTo(rescaleAmount, 0.1f, 0.1f, EaseType.easeInOutSine);

		// This fires before the one-second move completes, so the move is cut short when OnDisable
		// stops the tweens.
		Invoke("Deactivate", 0.5f);
	}

	void OnDisable()
	{
		// Clearing leftover tweens here means the next enable starts its sequence fresh.
		iTween.Stop(gameObject);
	}

	void Deactivate()
	{
		gameObject.SetActive(false);
	}
}
