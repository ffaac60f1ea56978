using WelbeTec.DesignPattern;

public class PluginMgr : Singleton<PluginMgr>
{
	public bool IsShowBanner { get; private set; } = true;

	public void Initial()
	{
		CmBillingAndroid.Instance.InitializeApp();
	}

	public void Destroy()
	{
		CmBillingAndroid.Instance.Dispose();
	}

	public void FBInitial()
	{
		Singleton<FBManager>.Inst.Init();
	}

	public bool IsMusicEnabled()
	{
		return CmBillingAndroid.Instance.IsMusicEnabled();
	}

	// The ad plugin is not in this program: only its flag.
	public void HideBanner()
	{
		IsShowBanner = false;
	}
}
