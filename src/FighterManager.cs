/*
 * Drives a fighter's animation through AnimatorHelper triggers and places it before a fight.
 * PreFightSetup activates the object, moves it opposite the given transform, and plays a
 * three-second walk; disabling the object stops that walk.
 */
using UnityEngine;
using System.Collections;

public class FighterManager : MonoBehaviour
{
	Animator anim;

	void Awake()
	{
		anim = GetComponent<Animator> ();
	}
	
	void OnEnable()
	{
	}
	
	void OnDisable()
	{
		StopAllCoroutines();
		CancelInvoke();
	}

	public void Die()
	{
		AnimatorHelper.SetDieTrigger (anim);
	}
	
	public void PreFightSetup(Transform newTransform)
	{
		gameObject.SetActive(true);
		// The object is activated first because a coroutine cannot start on an inactive object.
		StartCoroutine(setup(newTransform));
	}
	
	public void Fight()
	{
		AnimatorHelper.SetFightTrigger (anim);
	}
	
	public void WonFight()
	{
		AnimatorHelper.SetIdleTrigger (anim);
	}
	
	public void LostFight()
	{
		gameObject.SetActive(false);
	}
	
	public void Idle()
	{
		AnimatorHelper.SetIdleTrigger (anim);
	}
	
	/// <summary>
	/// Setup a new fight with a given transform
	/// </summary>
	/// <param name="newTransform"> New transform of the object</param>
	IEnumerator setup(Transform newTransform)
	{
		transform.position = newTransform.position;
		transform.rotation = newTransform.rotation;
		// The fighter ends 6 units ahead of newTransform along its forward, turned to face it.
		transform.eulerAngles += new Vector3 (0, 180, 0);
		transform.position += transform.forward * -6;
		
		// Speed 0.2 for three seconds, then 0 returns the Animator to standing.
		anim.SetFloat("Speed_f", 0.2f);
		yield return new WaitForSeconds(3);
		anim.SetFloat("Speed_f", 0);
	}
}
