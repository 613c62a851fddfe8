/*
 * Each time the component is enabled, animates this object's scale to scale over time seconds, so
 * the default zero shrinks it away.
 */
using UnityEngine;

public class iTween_ScaleTo : MonoBehaviour
{
	public Vector3 scale = Vector3.zero;
	public float time = 0.5f;

	void OnEnable (){
		iTween.ScaleTo(gameObject, scale, time);
	}
}
