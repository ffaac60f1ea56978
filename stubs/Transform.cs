// Stand-in for Unity's engine: Transform, an object's place in the hierarchy and its local position and scale.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform mParent;
		internal List<Transform> mChildList = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		// Set: re-parents the object; null makes it a root of the scene.
		public Transform parent
		{
			get { return mParent; }
			set
			{
				if (mParent != null) mParent.mChildList.Remove(this);
				else Engine.mRootList.Remove(gameObject);
				mParent = value;
				if (value != null) value.mChildList.Add(this);
				else Engine.mRootList.Add(gameObject);
				gameObject.Wake();
			}
		}

		public int childCount { get { return mChildList.Count; } }

		public Transform GetChild(int index)
		{
			return mChildList[index];
		}
	}
}
