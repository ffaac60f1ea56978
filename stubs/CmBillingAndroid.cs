// Stand-in for the carrier billing plugin (CmBillingAndroid). Its exit dialog is an OnGUI object with the
// buttons "Exit" and "Cancel" (`press Exit` / `press Cancel`), which answer "Main Camera".
using UnityEngine;

public class CmBillingAndroid
{
	public static CmBillingAndroid Instance { get; } = new CmBillingAndroid();

	public void InitializeApp() { }

	public void Dispose() { }

	// The carrier's sound setting.
	public bool IsMusicEnabled() { return true; }

	// Opens the carrier's exit dialog.
	public void ExitWithUI()
	{
		Debug.Log("CmBillingAndroid: the carrier's exit dialog opened");
		new GameObject("CmExitDialog").AddComponent<ExitDialog>();
	}

	// A press sends QuitGame or CancelQuitGame to "Main Camera" and removes the dialog.
	private class ExitDialog : MonoBehaviour
	{
		void OnGUI()
		{
			bool isExit = GUILayout.Button("Exit");
			bool isCancel = GUILayout.Button("Cancel");
			if (!isExit && !isCancel) return;
			GameObject.Find("Main Camera").SendMessage(isExit ? "QuitGame" : "CancelQuitGame", null);
			Destroy(gameObject);
		}
	}
}
