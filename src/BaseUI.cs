using UnityEngine;

// A screen. UIManager calls LoadComplete once after the view is made, Show on each open and close.
public abstract class BaseUI : MonoBehaviour
{
	public abstract string ResName { get; }

	protected virtual void OnLoadComplete()
	{
	}

	protected virtual void OnShow(bool isShow)
	{
	}

	public virtual void OnUpdateInfo()
	{
	}

	public void LoadComplete()
	{
		OnLoadComplete();
	}

	public void Show(bool isShow)
	{
		OnShow(isShow);
	}
}
