// Stand-in for Unity's engine: Component and Behaviour, the parts a GameObject carries.
namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal override void Kill()
		{
			gameObject.mCompList.Remove(this);
			base.Kill();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}
}
