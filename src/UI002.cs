/*
 * Runs the title screen: it labels the two login buttons, shows the version string and applies the
 * music flag from PluginMgr. B01 starts the main login and B02 the FB login. The B01 path runs
 * StartLoading as a coroutine. It loads resources and then game data, stopping early on some load
 * results. It then calls DoLogin, which restores the player, applies sound settings, closes this
 * screen and picks the next screen and server requests from the saved name and ID.
 */
using UnityEngine;
using System.Collections;
using WelbeTec.DesignPattern;

public class UI002 : BaseUI
{
		private UIButton mFBBtn;
		private UIGrid mBtnGrid;
		/// <summary>
		/// Read from PluginMgr on load; in DoLogin's firm branch it is copied into the player's
		/// sound settings.
		/// </summary>
		private bool mIsMusicEnabled = true;
		public override string ResName { get { return "UI002"; } }
	
		protected override void OnLoadComplete ()
		{
				UILabel label = ComponentUtil.GetComponent<UILabel> ( "UI002/G01/B01/L01" );
				label.text = Singleton<GTextConst>.Inst [ 1 ];
				label = ComponentUtil.GetComponent<UILabel> ( "UI002/G01/B02/L01" );
				label.text = Singleton<GTextConst>.Inst[2];
				UILabel versionLab = ComponentUtil.GetComponent<UILabel> ( "UI002/L01" );
				versionLab.text = GConst.GAME_VERSION_STRING;
				// Handlers are bound by method name, so renaming Do360Login or DoFBLogin breaks
				// the buttons.
				ComponentUtil.SetButtonClickEvt ( this, "B01", "Do360Login" );
				ComponentUtil.SetButtonClickEvt ( this, "B02", "DoFBLogin" );
				mBtnGrid = ComponentUtil.GetComponent<UIGrid> ( "UI002/G01" );
				mFBBtn = ComponentUtil.GetComponent<UIButton> ( "UI002/G01/B02" );
				// For PeldaTro builds the FB button is hidden and the grid is re-laid out.
				if ( GConst.GAME_FIRM == eFirm.PeldaTro )
				{
						ReSetButton ();
				}
				// One flag turns both BGM and sound effects on or off.
				mIsMusicEnabled = Singleton<PluginMgr>.Inst.IsMusicEnabled();
				MonoSingleton<SoundManager>.Inst.BGMEnable( mIsMusicEnabled );
				MonoSingleton<SoundManager>.Inst.AudioEnable( mIsMusicEnabled );
				if( mIsMusicEnabled ) MonoSingleton<SoundManager>.Inst.PlayAudio( 6 );
		}
	
		public void ReSetButton ()
		{
				mFBBtn.gameObject.SetActive ( false );
				mBtnGrid.Reposition ();
		}
	
		public void Do360Login ()
		{
				Singleton<PluginMgr>.Inst.HideBanner ();
				CoroutineManager.StartCoroutineEx (StartLoading ());
				
		}

		public void DoLogin()
		{
				Singleton<GameDataManager>.Inst.Load ();
				Singleton<GPlayer>.Inst.AdjPower ();
				if( GConst.GAME_FIRM == eFirm.PeldaTro )
				{
						// In this firm branch, the plugin flag overwrites the saved player flags;
						// in other builds, the saved BGM and audio flags are applied to
						// SoundManager.
						Singleton<GPlayer>.Inst.IsBGMEnable = mIsMusicEnabled;
						Singleton<GPlayer>.Inst.IsAudioEnable = mIsMusicEnabled;
				}
				else
				{
						MonoSingleton<SoundManager>.Inst.BGMEnable ( Singleton<GPlayer>.Inst.IsBGMEnable );
						MonoSingleton<SoundManager>.Inst.AudioEnable ( Singleton<GPlayer>.Inst.IsAudioEnable );
				}
				
				// On a data error outside that firm, the player is reset with InitData(false),
				// this screen closes and login is re-sent, skipping everything below.
				if ( GConst.GAME_FIRM != eFirm.PeldaTro && Singleton<GPlayer>.Inst.IsDataError )
				{
						Singleton<GPlayer>.Inst.InitData ( false );
						MonoSingleton<UIManager>.Inst.DestroyUI ( ( int ) eUIID.UI002 );
						MonoSingleton<Protocol>.Inst.SendLogin ();
						return;
				}
				else
				{
			        MonoSingleton<NewHandManager>.Inst.Step = Singleton<GPlayer>.Inst.Data.NewHandStep;
					MonoSingleton<UIManager>.Inst.DestroyUI ( ( int )eUIID.UI002 );
					// With an empty name, login is sent, and UI033 opens if SendLogin returns
					// false.
					if ( Singleton<GPlayer>.Inst.Name == string.Empty )
					{
							if ( !MonoSingleton<Protocol>.Inst.SendLogin () )
							{
									MonoSingleton<UIManager>.Inst.OpenUI ( ( int )eUIID.UI033 );
							}
					}
					else
					{
							MonoSingleton<UIManager>.Inst.OpenUI ( ( int ) eUIID.UI008 );
							// A NewHand step for stage 1 resumes at the saved Step; only when
							// there is none does the Tw firm open UI030.
							if ( MonoSingleton<NewHandManager>.Inst.InNewHand ( 1 ) )
							{	
								MonoSingleton<NewHandManager>.Inst.StartStep( MonoSingleton<NewHandManager>.Inst.Step );
					
							}
							else if( GConst.GAME_FIRM == eFirm.Tw )
							{
									MonoSingleton<UIManager>.Inst.OpenUI ( ( int )eUIID.UI030);
							}
							// An empty ID sends a create request; otherwise friends list, polling
							// and account requests go out.
							if ( Singleton<GPlayer>.Inst.ID == string.Empty )
							{
									MonoSingleton<Protocol>.Inst.SendCreate ();
							}
							else
							{
								MonoSingleton<Protocol>.Inst.SendFriendsList();
								MonoSingleton<Protocol>.Inst.SendPolling ();
								MonoSingleton<Protocol>.Inst.SendSetAccount ();
							}
					}
				}
		}

		private IEnumerator StartLoading ()
		{
				Singleton<RMS>.Inst.RD.IsUseLocalData = true;

				yield return CoroutineManager.StartCoroutineEx ( Singleton<RMS>.Inst.RD.StartLoad () ).coroutine;
				// DownloadNewGame and LoadDataError end the coroutine; VersionCheckError is
				// reported, but loading goes on.
				switch ( Singleton<RMS>.Inst.RD.LoadKind )
				{
				case ( int ) eRMSLoadKind.DownloadNewGame:// 重新下載遊戲
						Singleton<RMS>.Inst.RD.VersionDownloadNewGame ();
						yield break;
				case ( int ) eRMSLoadKind.VersionCheckError: // 無法檢查版本
					Singleton<RMS>.Inst.RD.VersionCheckError();
						break;
				case ( int ) eRMSLoadKind.LoadDataError: // 下載失敗
                    Singleton<RMS>.Inst.RD.VersionLoadDataError();
                    yield break;
				}
				yield return CoroutineManager.StartCoroutineEx ( Singleton<GData>.Inst.LoadData() ).coroutine;
				DoLogin ();
				Main main = ComponentUtil.GetComponent<Main> ( "Main Camera" );
				// IsGameStart is set only if Main Camera carries a Main component.
				if ( main )
				{
						main.IsGameStart = true;
				}
                System.GC.Collect();
		}
	
		private void DoFBLogin ()
		{
				mFBBtn.gameObject.SetActive ( false );
				mBtnGrid.Reposition ();
				Singleton<FBManager>.Inst.DoFBLogin ();
				GameDataManager.SetFBData ( true );
		}
}
