using UnityEngine;
using System.Collections.Generic;

public static class TransformExtension
{
	/// <summary>
	/// The T of each direct child that has one, in child order.
	/// </summary>
	public static List<T> GetChildrenWithoutGrandchildren<T>(this Transform parent)
	{
		List<T> children = new List<T>();
		for (int i = 0; i < parent.childCount; i++)
		{
			T child = parent.GetChild(i).GetComponent<T>();
			if (child != null)
			{
				children.Add(child);
			}
		}
		return children;
	}
}
