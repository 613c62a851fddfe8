/*
 * Each time the component is enabled, animates this object's scale from scale back to its current
 * scale over time seconds.
 */
using UnityEngine;

public class iTween_ScaleFrom : MonoBehaviour
{
	public Vector3 scale = Vector3.zero;
	public float time = 0.5f;

	void OnEnable (){
		iTween.ScaleFrom(gameObject, scale, time);
	}
}
