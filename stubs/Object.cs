// Stand-in for Unity's engine: Object, the base of scene objects and assets (destroyed ones compare equal to null).
namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool mDestroyed;

		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be cloned here; any other Object throws InvalidCastException,
			// while Unity copies any Object.
			GameObject go = ((GameObject)original).Clone();
			go.name += "(Clone)";
			Engine.mRootList.Add(go);
			go.Wake();
			return go;
		}

		public static void Destroy(Object obj)
		{
			if (obj) obj.Kill();
		}

		internal virtual void Kill()
		{
			mDestroyed = true;
		}

		internal Object Copy()
		{
			return (Object)MemberwiseClone();
		}

		private static bool IsNull(Object o)
		{
			return (object)o == null || o.mDestroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : (object)a == b;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object o)
		{
			return base.Equals(o);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return GetType().Name;
		}
	}
}
