// Stand-in for the iTween plug-in: a small working replacement written from the game's callers. Each call adds a
// tween to the object that moves its value over `time` seconds of frames; punch and shake swing by the amount,
// fade out and end where they began. Stop halts the object's tweens.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { Scale, Color, PunchPosition, PunchScale, ShakePosition, ShakeRotation, ShakeScale }

	static System.Random s_random = new System.Random();

	Kind m_kind;
	Vector3 m_from;
	Vector3 m_to;
	Color m_fromColor;
	Color m_toColor;
	string m_colorName;
	float m_time;
	float m_elapsed;

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		Add(target, Kind.Scale, target.transform.localScale, scale, time);
	}

	public static void ScaleFrom(GameObject target, Vector3 scale, float time)
	{
		Vector3 end = target.transform.localScale;
		target.transform.localScale = scale;
		Add(target, Kind.Scale, scale, end, time);
	}

	public static void PunchPosition(GameObject target, Vector3 amount, float time)
	{
		Add(target, Kind.PunchPosition, target.transform.localPosition, amount, time);
	}

	public static void PunchScale(GameObject target, Vector3 amount, float time)
	{
		Add(target, Kind.PunchScale, target.transform.localScale, amount, time);
	}

	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		Add(target, Kind.ShakePosition, target.transform.localPosition, amount, time);
	}

	public static void ShakeRotation(GameObject target, Vector3 amount, float time)
	{
		Add(target, Kind.ShakeRotation, target.transform.localEulerAngles, amount, time);
	}

	public static void ShakeScale(GameObject target, Vector3 amount, float time)
	{
		Add(target, Kind.ShakeScale, target.transform.localScale, amount, time);
	}

	/// <summary>
	/// Reads only the time, namedcolorvalue and color entries. iTween's other options, such as
	/// delay and easetype, are ignored here.
	/// </summary>
	public static void ColorTo(GameObject target, Hashtable args)
	{
		iTween tween = Add(target, Kind.Color, Vector3.zero, Vector3.zero, (float)args["time"]);
		tween.m_colorName = (string)args["namedcolorvalue"];
		tween.m_fromColor = target.GetComponent<Renderer>().material.GetColor(tween.m_colorName);
		tween.m_toColor = (Color)args["color"];
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
			Destroy(tween);
	}

	static iTween Add(GameObject target, Kind kind, Vector3 from, Vector3 to, float time)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.m_kind = kind;
		tween.m_from = from;
		tween.m_to = to;
		tween.m_time = time;
		return tween;
	}

	void Update()
	{
		m_elapsed += Time.deltaTime;
		float t = Math.Min(m_elapsed / m_time, 1f);
		float fade = 1f - t;
		Vector3 shake = new Vector3(Swing(m_to.x), Swing(m_to.y), Swing(m_to.z)) * fade;
		Vector3 punch = m_to * ((float)Math.Sin(t * Math.PI * 3) * fade);
		switch (m_kind)
		{
			// Values move linearly, while real iTween applies its default easeOutExpo curve.
			case Kind.Scale: transform.localScale = m_from * fade + m_to * t; break;
			case Kind.Color: GetComponent<Renderer>().material.SetColor(m_colorName, Color.Lerp(m_fromColor, m_toColor, t)); break;
			case Kind.PunchPosition: transform.localPosition = m_from + punch; break;
			case Kind.PunchScale: transform.localScale = m_from + punch; break;
			case Kind.ShakePosition: transform.localPosition = m_from + shake; break;
			case Kind.ShakeRotation: transform.localEulerAngles = m_from + shake; break;
			case Kind.ShakeScale: transform.localScale = m_from + shake; break;
		}
		if (t >= 1f)
			Destroy(this);
	}

	static float Swing(float amount)
	{
		return (float)(s_random.NextDouble() * 2 - 1) * amount;
	}
}
