using System.Collections.Generic;
using UnityEngine;

public static class ComponentExtensions
{
	/// <summary>
	/// The components of type T, interfaces included, on the component's object and every object
	/// below it.
	/// </summary>
	public static List<T> FindComponentsInDescendents<T>(this Component component)
	{
		List<T> found = new List<T>(component.GetComponents<T>());
		foreach (Transform child in component.transform)
			found.AddRange(child.FindComponentsInDescendents<T>());
		return found;
	}

	/// <summary>
	/// The first object below the transform with this name, searched depth first; null when none.
	/// </summary>
	public static Transform FindInChildren(this Transform transform, string name)
	{
		foreach (Transform child in transform)
		{
			if (child.name == name)
				return child;
			Transform found = child.FindInChildren(name);
			if (found != null)
				return found;
		}
		return null;
	}
}
