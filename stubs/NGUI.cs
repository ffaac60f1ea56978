// Stand-in for the NGUI UI kit: the widgets the screens use; ToString is what Engine.Screen() shows.
using System.Globalization;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";

	public override string ToString()
	{
		return "UILabel \"" + text + "\"";
	}
}

public class UISprite : MonoBehaviour
{
	public string spriteName = "";
	public float fillAmount = 1;

	// No atlas here: nothing to size.
	public void MakePixelPerfect()
	{
	}

	public override string ToString()
	{
		return "UISprite " + spriteName + " fill=" + fillAmount.ToString("0.##", CultureInfo.InvariantCulture);
	}
}

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;

	public override string ToString()
	{
		return "UITexture " + (mainTexture ? mainTexture.name : "none");
	}
}

public class UIButton : MonoBehaviour
{
}

public class UIToggle : MonoBehaviour
{
	public bool value;

	public void OnClick()
	{
		value = !value;
	}

	public override string ToString()
	{
		return "UIToggle " + (value ? "on" : "off");
	}
}

// Lays the active children out in a row, cellWidth apart.
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 100;

	public void Reposition()
	{
		int n = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf) continue;
			t.localPosition.x = n++ * cellWidth;
		}
	}
}
