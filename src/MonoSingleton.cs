using UnityEngine;

namespace WelbeTec.DesignPattern
{
	/// <summary>
	/// One T in the scene, on a GameObject named after T; made again when it was destroyed.
	/// </summary>
	public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
	{
		private static T mInst;

		public static T Inst
		{
			get
			{
				if (mInst == null)
				{
					mInst = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				return mInst;
			}
		}
	}
}
