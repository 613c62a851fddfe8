/*
 * Each time the component is enabled, punches this object's position by amount, settling back over
 * time seconds.
 */
using UnityEngine;

public class iTween_PunchPosition : MonoBehaviour
{
	public Vector3 amount = new Vector3(0.25f, 0.25f, 0.25f);
	public float time = 0.5f;

	void OnEnable ()
	{
		iTween.PunchPosition(gameObject, amount, time);
	}
}
