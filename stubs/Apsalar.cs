// Stand-in for the Apsalar analytics plug-in (not rebuilt): an event is logged.
using UnityEngine;

public static class Apsalar
{
	public static void ApsalarEventWithArg(string name, params string[] args)
	{
		Debug.Log("Apsalar " + name + " " + string.Join(" ", args));
	}
}
