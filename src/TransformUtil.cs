/*
 * Sets only the Y of a local position; Vector3 is a struct, so it is copied, changed and assigned
 * back.
 */
using UnityEngine;

public static class TransformUtil
{
	public static void SetLocalPositionY(Transform t, float y)
	{
		Vector3 pos = t.localPosition;
		pos.y = y;
		t.localPosition = pos;
	}
}
