// Stand-in for Unity's engine: GameObject, a named object in the scene with its components and children.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal List<Component> mCompList = new List<Component>();
		private bool mActive = true;
		public Transform transform = new Transform();

		public GameObject(string name) : this(name, true)
		{
		}

		// inScene false: a view loaded by Resources, outside the scene until instantiated.
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform.gameObject = this;
			if (inScene) Engine.mRootList.Add(this);
		}

		public bool activeSelf { get { return mActive; } }

		public bool activeInHierarchy
		{
			get { return mActive && (transform.mParent != null ? transform.mParent.gameObject.activeInHierarchy : Engine.mRootList.Contains(this)); }
		}

		public void SetActive(bool value)
		{
			// Only Awake is sent here, to behaviours not yet awoken, whereas Unity also sends
			// OnEnable when an object is activated and OnDisable when it is deactivated.
			mActive = value;
			Wake();
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in mCompList)
			{
				if (c is T) return (T)c;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)Add(typeof(T));
		}

		internal Component Add(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			mCompList.Add(c);
			Wake();
			return c;
		}

		public void SendMessage(string method, object value = null)
		{
			foreach (Component c in mCompList.ToArray())
			{
				if (c is MonoBehaviour) ((MonoBehaviour)c).Msg(method, value);
			}
		}

		// Active objects only; "A/B/C" starts at a root named A.
		public static GameObject Find(string name)
		{
			if (name.IndexOf('/') < 0) return Engine.Objects(false).Find(g => g.name == name);
			return Walk(Engine.mRootList, name.Split('/'), 0);
		}

		private static GameObject Walk(List<GameObject> list, string[] path, int i)
		{
			foreach (GameObject g in list)
			{
				if (!g.mActive || g.name != path[i]) continue;
				GameObject found = i == path.Length - 1 ? g : Walk(g.transform.mChildList.ConvertAll(t => t.gameObject), path, i + 1);
				if (found != null) return found;
			}
			return null;
		}

		// Awake, once, on the behaviours of this object and its children when they are active in the scene.
		internal void Wake()
		{
			if (!activeInHierarchy) return;
			foreach (Component c in mCompList.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.mAwoken) continue;
				b.mAwoken = true;
				b.Msg("Awake");
			}
			foreach (Transform t in transform.mChildList.ToArray()) t.gameObject.Wake();
		}

		// A copy outside the scene: children and components copied member-wise.
		internal GameObject Clone()
		{
			GameObject go = new GameObject(name, false);
			go.mActive = mActive;
			go.transform.localPosition = transform.localPosition;
			go.transform.localScale = transform.localScale;
			foreach (Component c in mCompList)
			{
				Component copy = (Component)c.Copy();
				copy.gameObject = go;
				MonoBehaviour b = copy as MonoBehaviour;
				if (b != null) b.mAwoken = b.mStarted = false;
				go.mCompList.Add(copy);
			}
			foreach (Transform t in transform.mChildList)
			{
				Transform child = t.gameObject.Clone().transform;
				child.mParent = go.transform;
				go.transform.mChildList.Add(child);
			}
			return go;
		}

		internal override void Kill()
		{
			foreach (Transform t in transform.mChildList.ToArray()) t.gameObject.Kill();
			foreach (Component c in mCompList.ToArray()) c.Kill();
			if (transform.mParent != null) transform.mParent.mChildList.Remove(transform);
			else Engine.mRootList.Remove(this);
			base.Kill();
		}
	}
}
