using System.Collections.Generic;
using UnityEngine;

public static class GameObjectUtil
{
	// Breadth-first over all children, inactive ones too: the nearest one of that name.
	public static GameObject FindChildGameObjectByName(GameObject go, string name)
	{
		Queue<Transform> queue = new Queue<Transform>();
		queue.Enqueue(go.transform);
		while (queue.Count > 0)
		{
			Transform t = queue.Dequeue();
			for (int i = 0; i < t.childCount; i++)
			{
				Transform child = t.GetChild(i);
				if (child.gameObject.name == name)
				{
					return child.gameObject;
				}
				queue.Enqueue(child);
			}
		}
		return null;
	}
}
