/*
 * Finds components by scene path and wires buttons; GetComponent and AddComponent give null when
 * GameObject.Find finds nothing.
 */
using UnityEngine;

public static class ComponentUtil
{
	public static T GetComponent<T>(string path) where T : Component
	{
		GameObject go = GameObject.Find(path);
		return go ? go.GetComponent<T>() : null;
	}

	public static T AddComponent<T>(string path) where T : Component
	{
		GameObject go = GameObject.Find(path);
		return go ? go.AddComponent<T>() : null;
	}

	// The button named btnName under ui calls method on ui's object when clicked.
	public static GameObject SetButtonClickEvt(MonoBehaviour ui, string btnName, string method)
	{
		GameObject go = GameObjectUtil.FindChildGameObjectByName(ui.gameObject, btnName);
		UIBtnMsg msg = go.GetComponent<UIBtnMsg>();
		// An existing UIBtnMsg is reused, so a second call retargets the button instead of adding
		// another handler.
		if (!msg)
		{
			msg = go.AddComponent<UIBtnMsg>();
		}
		msg.SetOnClickFunction(ui.gameObject, method, 0);
		return go;
	}
}
