/*
 * Shows one queued CentralMsgSys message per opening: each Show(true) takes the next message, and
 * closing runs that message's action and then asks for the next.
 */
using WelbeTec.DesignPattern;

// The message box: shows CentralMsgSys's messages one at a time.
public class CentralMsgUI : BaseUI
{
	private const string HAPPYFACE = "face01";
	private const string SADFACE = "face02";
	private UILabel mMsgLabel;
	private UISprite mFaceSprite;
	private sCentralMsgContent mMsg;

	public override string ResName { get { return "UI010"; } }

	protected override void OnLoadComplete()
	{
		mMsgLabel = ComponentUtil.GetComponent<UILabel>("UI010/L01");
		mFaceSprite = ComponentUtil.GetComponent<UISprite>("UI010/S01");
		ComponentUtil.SetButtonClickEvt(this, "B01", "DoClose");
	}

	protected override void OnShow(bool isShow)
	{
		if (!isShow) return;
		// Taken on each open, not on load, so a reopened box shows a new message.
		Singleton<CentralMsgSys>.Inst.PopCurrentMsg(out mMsg);
		mMsgLabel.text = Singleton<GTextConst>.Inst[mMsg.TextNo];
		mFaceSprite.spriteName = mMsg.IsHappy ? HAPPYFACE : SADFACE;
	}

	private void DoClose()
	{
		MonoSingleton<UIManager>.Inst.CloseUI((int)eUIID.CentralMsgUI);
		// Act runs after the box is closed and before ShowNext, so the next message opens the box
		// again and takes its own content.
		if (mMsg.Act != null) mMsg.Act();
		Singleton<CentralMsgSys>.Inst.ShowNext();
	}
}
