/*
 * Boots the game and handles app-level events. Awake sets the server path by publisher and
 * initializes plugins, and Start loads constant data, starts sound, opens the loading UI and runs
 * FBInitial. Backgrounding freezes scaled time, and the Android back key opens options or an exit
 * prompt.
 */
using UnityEngine;
using WelbeTec.DesignPattern;
using WelbeTec;

public class Main : MonoBehaviour
{
    private bool mIsGameStart = false;
    private bool mIsShowedExitMessage = false;
	
    /// <summary>
    /// Until this is set true, resuming skips the power adjustment and the UI time update.
    /// </summary>
    public bool IsGameStart{get{return mIsGameStart;}set{mIsGameStart = value;}}

	private void Awake()
	{
        MainInit();
    }

    //进入背景时会进行处理
    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            // A time scale of 0 halts scaled-time work such as coroutine waits while the app is in
            // the background, and resuming restores 1.
            Time.timeScale = 0.0f;
            pauseGame();
        }
        else
        {
            Time.timeScale = 1.0f;
            resumeGame();
        }
    }

    // Android 返回键 
    void OnGUI()
    {
        if ((Application.platform == RuntimePlatform.Android) && (Input.GetKey(KeyCode.Escape)))
        {
            if (MonoSingleton<NewHandManager>.Inst.InNewHand(1)) return;

            // On the Live screen, the back key opens that screen's options instead of the exit
            // prompt.
            if (MonoSingleton<UIManager>.Inst.IsUIVisible((int)eUIID.Live))
            {
                UI001 ui = MonoSingleton<UIManager>.Inst.GetUIComponent((int)eUIID.Live) as UI001;
                ui.DoOption();
            }
            // 如果在其他介面, 跳出離開訊息.
            else if (!mIsShowedExitMessage)
            {
                // OnGUI runs many times while the key is held, so this flag keeps the exit prompt
                // from opening repeatedly.
                mIsShowedExitMessage = true;
                CmBillingAndroid.Instance.ExitWithUI();
                // The first call comes after one second and CancelQuit cancels itself, so it
                // clears the flag once.
                InvokeRepeating("CancelQuit", 1, 1f);
            }
            return;
        }
    }

    void QuitGame(object data)
    {
        Application.Quit();
    }
    void CancelQuitGame(object data)
    {
        mIsShowedExitMessage = false;
    }
    void CancelQuit()
    {
        mIsShowedExitMessage = false;
        CancelInvoke("CancelQuit");
    }

    private void pauseGame()
    {
        if (!mIsGameStart) return;
    }
    private void resumeGame()
    {
        if (!mIsGameStart) return;
        
            // Refreshes power and time-based UI after returning from the background.
            GPlayer.Inst.AdjPower();
            MonoSingleton<UIManager>.Inst.HandleTimeUpdate();
        
    }
    private void MainInit()
    {
        // PeldaTro keeps whatever server path RMSGlobal already holds; the other publishers point
        // at their own host.
        switch (GConst.GAME_FIRM)
        {
            case eFirm.PeldaTro:
                break;
            case eFirm.DorveLia:
                RMSGlobal.SetServerPath("http://203.0.113.10/");
                break;
            case eFirm.Tw:
                RMSGlobal.SetServerPath("http://203.0.113.11/");
                break;
        }
        // Awake runs before Start, so plugins are ready before Start calls FBInitial.
        PluginMgr.Inst.Initial();
    }

	// Use this for initialization
	void Start ()
	{
        GData.Inst.LoadConstData();
        MonoSingleton<SoundManager>.Inst.OnStart();
        MonoSingleton<UIManager>.Inst.OpenUI((int)eUIID.Loading);        
        PluginMgr.Inst.FBInitial();
    }
	void OnDestroy()
	{
	    PluginMgr.Inst.Destroy();
	}
}
