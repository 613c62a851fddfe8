/*
 * Clones a component's object and parents the copy under the given transform, then returns the
 * cloned component.
 */
using UnityEngine;

public static class TransformUtils
{
	public static T Instantiate<T>(T prefab, Transform parent) where T : Component
	{
		T instance = Object.Instantiate(prefab);
		instance.transform.parent = parent;
		return instance;
	}
}
