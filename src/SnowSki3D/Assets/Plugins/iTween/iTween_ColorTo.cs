/*
 * Each time the component is enabled, tweens this object's color property named by colorName
 * toward color over time seconds.
 */
using UnityEngine;
using System.Collections;

public class iTween_ColorTo : MonoBehaviour
{
	public Color color = Color.black;
	public string colorName = "_Color";
	public float time = 0.5f;

	void OnEnable (){
		Hashtable options = new Hashtable();
		options.Add("namedcolorvalue", colorName);
		options.Add("color", color);
		options.Add("time", time);
		iTween.ColorTo(gameObject, options);
	}
}
