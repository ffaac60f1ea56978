namespace WelbeTec.DesignPattern
{
	/// <summary>
	/// One instance of T, made on first use; Init runs once it is made.
	/// </summary>
	public class Singleton<T> where T : Singleton<T>, new()
	{
		private static T mInst;

		public static T Inst
		{
			get
			{
				if (mInst == null)
				{
					mInst = new T();
					mInst.Init();
				}
				return mInst;
			}
		}

		protected virtual void Init()
		{
		}
	}
}
