// Stand-in for Unity's engine: the immediate-mode GUI (buttons the host presses, labels and textures it reads).
namespace UnityEngine
{
	public static class GUI
	{
		public static bool Button(Rect position, string text)
		{
			return GUILayout.Button(text);
		}

		public static void Label(Rect position, string text)
		{
			Engine.mGuiList.Add("label: " + text);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Engine.mGuiList.Add("texture: " + image.name);
		}
	}

	public static class GUILayout
	{
		// True in the frame after the host pressed this caption.
		public static bool Button(string text)
		{
			Engine.mGuiList.Add("button: " + text);
			return Engine.mPressList.Contains(text);
		}
	}
}
