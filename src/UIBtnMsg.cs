using UnityEngine;

// Sends a button's click to a method on a target object, with the button's object as the value.
public class UIBtnMsg : MonoBehaviour
{
	private GameObject mTarget;
	private string mFunc;
	private int mIndex;

	public int Index { get { return mIndex; } }

	public void SetOnClickFunction(GameObject target, string func, int index)
	{
		mTarget = target;
		mFunc = func;
		mIndex = index;
	}

	void OnClick()
	{
		mTarget.SendMessage(mFunc, gameObject);
	}
}
