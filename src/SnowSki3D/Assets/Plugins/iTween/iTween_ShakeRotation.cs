/*
 * Each time the component is enabled, shakes this object's rotation by up to amount per axis over
 * time seconds.
 */
using UnityEngine;

public class iTween_ShakeRotation : MonoBehaviour
{
	public Vector3 amount = new Vector3(0.25f, 0.25f, 0.25f);
	public float time = 0.5f;

	void OnEnable ()
	{
		iTween.ShakeRotation(gameObject, amount, time);
	}
}
