/*
 * Exposes one method that plays a named clip on the attached Animation component.
 */
using UnityEngine;

[System.Serializable]
public class ninja : MonoBehaviour {
	public ninja() //Constructor
	{
	}


	public void PlayAnimationClip (string anim) {
		animation.Play(anim);
	}
}
