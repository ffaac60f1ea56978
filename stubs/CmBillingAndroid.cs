// Stand-in for the carrier billing plugin (CmBillingAndroid).
using UnityEngine;

public class CmBillingAndroid
{
	public static CmBillingAndroid Instance { get; } = new CmBillingAndroid();

	public void InitializeApp() { }

	public void Dispose() { }

	// The carrier's sound setting.
	public bool IsMusicEnabled() { return true; }

	// Opens the carrier's exit dialog; it answers nothing.
	public void ExitWithUI() { Debug.Log("CmBillingAndroid: the carrier's exit dialog opened"); }
}
