/*
 * Runs the in-game screen. On load it finds its UI widgets once by path, and each time it is shown
 * it reads the current stage's star thresholds, limit and targets. It also resets the per-round
 * item allowances and decides whether the countdown bar applies. Game code then pushes progress in
 * through SetScoreLabel, UpdateTargetNum, UpdateLimitNum and SetThrowCountSprite. Item buttons go
 * through DoItemFunction, which checks CubeManager state, owned stock and the per-round allowance
 * before it arms or uses an item. Button handlers and the iTween update and complete hooks are
 * bound by method-name strings, so renaming those methods breaks the wiring without a compile
 * error.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using WelbeTec.DesignPattern;

// ゲーム画面起動
public class UI001 : BaseUI
{

		private UILabel mLimitLab;
		private const int MAXLIMITNUM = 3;
		private const int MAXTARGETNUM = 4;
		/// <summary>
		/// One sprite per digit of the limit value, hundreds first, written by UpdateLimitNum.
		/// </summary>
		private UISprite[] mLimitSprAy = new UISprite[MAXLIMITNUM];
		private UISprite[] mTargetSprAy = new UISprite[MAXTARGETNUM];
		private UILabel[] mTargetLabAy = new UILabel[MAXTARGETNUM];
		/// <summary>
		/// Per target slot, the S03 child is shown by SetCompleteTarget once that target's
		/// remaining count reaches 0.
		/// </summary>
		private GameObject[] mHookObjAy = new GameObject[MAXTARGETNUM];
		private GameObject[] mTargetBoxAy = new GameObject[MAXTARGETNUM];
		/// <summary>
		/// Indexes 0..2 match the three entries of mScoreAy, star 2 being the highest threshold.
		/// </summary>
		private UISprite[] mTargetStarAy = new UISprite[3];
		private GameObject[] mTargetStarAniAy = new GameObject [3];
		private UISprite mScoreBar;
		/// <summary>
		/// Score at which the score bar is full, taken from the third threshold.
		/// </summary>
		private uint mMaxScore;
		private uint[] mScoreAy = new uint[3];
	
		private const int MAXSTARPOSNUM = 40;
		/// <summary>
		/// Table that maps a threshold-to-max ratio band to a star's local position, filled once by
		/// InitStarPositionAy.
		/// </summary>
		private sStarPosition[] mStarPositionAy = new sStarPosition[MAXSTARPOSNUM];
		private UISprite mThrowCountSprite;
	
		/// <summary>
		/// Condition kind of the current stage; only 1 and 2 change the widgets, and a stage with
		/// kind 0 leaves the previous value here.
		/// </summary>
		private int mStageMode;
	
		private const int ITEMBTNNUM = 5;
		/// <summary>
		/// Per-round usage allowance, kept apart from the owned stock in GPlayer and restored by
		/// InitItemQuantity on every show.
		/// </summary>
		private Dictionary<eItemType, int> mItemQuantity;
		/// <summary>
		/// Indexed by the int value of eItemType; the same index is stored on each button and read
		/// back in DoItemFunction.
		/// </summary>
		private UIBtnMsg[] mItemBtnAy = new UIBtnMsg[ITEMBTNNUM];
		private UIGrid mItemGrid;
		private GameObject[] mItemBigBubble = new GameObject[ITEMBTNNUM];
		private GameObject[] mItemEffect = new GameObject[ITEMBTNNUM];
		private UILabel[] mItemNumLabelAy = new UILabel[ITEMBTNNUM];
	
		private UISprite mCountDownGroup;
		private UISprite mCountDownBar;
		/// <summary>
		/// Set by DoPauseCountDown; while true, DoStartCountDown and DoStopCountDown return at
		/// once.
		/// </summary>
		private bool mIsPause = false;
	
		private const string DARKSTAR = "icon034";
		private const string SHINESTAR = "icon035";
		private UILabel mScoreLabel;
	
		public override string ResName { get { return "UI001"; } }
	
		// Aloccate menory
		protected override void OnLoadComplete()
		{
				InitData ();
		}
	
		protected override void OnShow( bool isShow )
		{
				if ( isShow )
				{
						InitGame ();
				}
				else
				{
						// Hiding the screen turns off the round countdown and stops any running
						// bar tween, so CountDownComplete cannot fire later.
						MonoSingleton<RoundManager>.Inst.EnableCountDown ( false );
						RemoveCountDownITween ();
				}
		}
	
		// 形成遊戲初始畫面
		private void InitData ()
		{
				mScoreLabel = GameObjectUtil.FindChildGameObjectByName ( gameObject, "L02" ).GetComponent<UILabel> ();
				mScoreLabel.text = "0";
		
				Singleton<GTextConst>.Inst.LabelText ( "UI001/L01", 263 );
				mThrowCountSprite = ComponentUtil.GetComponent<UISprite>( string.Format("{0}/S04", ResName));
				mLimitLab = ComponentUtil.GetComponent<UILabel> ( "UI001/G02/S06/L01" );
				for ( int i=0; i<MAXLIMITNUM; i++ )
				{
						// The format {0:00} gives S01..S03, so MAXLIMITNUM must match the digit
						// sprites under S06.
						mLimitSprAy [i] = ComponentUtil.GetComponent<UISprite> ( string.Format ( "UI001/G02/S06/S{0:00}", i + 1 ) );
				}
			
				for ( int i=0; i<MAXTARGETNUM; i++ )
				{
			
						// S1{0} with i+1 gives slots S11..S14.
						mTargetSprAy [i] = ComponentUtil.GetComponent<UISprite> ( string.Format ( "UI001/G03/S1{0}/S02", i + 1 ) );
						mTargetLabAy [i] = ComponentUtil.GetComponent<UILabel> ( string.Format ( "UI001/G03/S1{0}/L01", i + 1 ) );
						mTargetBoxAy [i] = GameObject.Find ( string.Format ( "UI001/G03/S1{0}", i + 1 ) );
						mHookObjAy [i] = GameObject.Find ( string.Format ( "UI001/G03/S1{0}/S03", i + 1 ) );
				}
			
				for ( int i=0; i<3; i++ )
				{
						mTargetStarAy [ i ] = ComponentUtil.GetComponent<UISprite> ( string.Format ( "UI001/G03/S01/S0{0}", i + 1 ) );
						// Stars start dark; SetScoreLabel lights them as the score rises.
						mTargetStarAy [ i ].spriteName = DARKSTAR;
			            mTargetStarAniAy [ i ] = GameObjectUtil.FindChildGameObjectByName ( mTargetStarAy [ i ].gameObject, "E042" );
				}
		        mScoreBar = ComponentUtil.GetComponent<UISprite> ( "UI001/G03/S01/S04" );
			
				mItemGrid = ComponentUtil.GetComponent<UIGrid>( string.Format ( "{0}/G04", ResName ) );
				for ( int i=0; i<ITEMBTNNUM; i++ )
				{
						// The Index i given here is what DoItemFunction reads back, so the
						// B01..B05 order must follow the eItemType values.
						mItemBtnAy [ i ] = ComponentUtil.AddComponent<UIBtnMsg>( string.Format ( "{0}/G04/B{1:00}", ResName, i+1 ) );
						mItemBtnAy [ i ].SetOnClickFunction( this.gameObject, "DoItemFunction", i );
						mItemBigBubble [ i ] = GameObjectUtil.FindChildGameObjectByName ( mItemBtnAy [ i ].gameObject, "S04" );
						mItemEffect [ i ] = GameObjectUtil.FindChildGameObjectByName ( mItemBtnAy [ i ].gameObject, "E042" );
						// Looked up by the bare names L001..L005, not under the button path.
						mItemNumLabelAy [ i ] = ComponentUtil.GetComponent<UILabel>( string.Format ( "L{0:000}", i+1 ) );
				}
				// Bomb is hidden from the start; ShowTargetData toggles only AddRound, and
				// Reposition closes the gap.
				mItemBtnAy[(int)eItemType.Bomb].gameObject.SetActive ( false );
				mItemGrid.Reposition ();
			
				mCountDownGroup = ComponentUtil.GetComponent<UISprite>( string.Format ( "{0}/S05", ResName ) );
				mCountDownBar = ComponentUtil.GetComponent<UISprite>( string.Format ( "{0}/S05/S01", ResName ) );
				mCountDownBar.fillAmount = 1.0f ;
				
				ComponentUtil.SetButtonClickEvt (this, "B07", "DoOption" );
				ComponentUtil.SetButtonClickEvt (this, "B08", "DoHelp" );
		
				// ResetItemBtnStatus needs the bubble and effect objects found above, and labels
				// are zeroed before player counts are written, so items missing from ItemAy show
				// 0.
				InitStarPositionAy();
				ResetItemBtnStatus();
				InitAllItemNumLabel ();
				SetAllItemNumLabel ();
				InitItemQuantity ();
		}
	
		private void InitItemQuantity ()
		{
				// The dictionary is built once, but the allowances below are set again on every
				// call from InitData and InitGame.
				if ( mItemQuantity == null )
				{
						mItemQuantity = new Dictionary<eItemType, int> ();
						mItemQuantity.Add ( eItemType.Evolution, 0 );
						mItemQuantity.Add ( eItemType.RandomThrow, 0 );
						mItemQuantity.Add ( eItemType.Bomb, 0 );
						mItemQuantity.Add ( eItemType.Lion, 0 );
						mItemQuantity.Add ( eItemType.AddRound, 0 );
				}
				mItemQuantity[eItemType.Evolution] = 3;
				mItemQuantity[eItemType.Lion] = 3;
                mItemQuantity[eItemType.RandomThrow] = 30;
                // -1 never equals 0 in CheckItemCanUseQuantity and only moves further from 0 when
                // decremented, so this allowance never blocks AddRound.
                mItemQuantity[eItemType.AddRound] = -1;
                // With 0, every Bomb press stops at the quantity check.
                mItemQuantity[eItemType.Bomb] = 0;
		}
	
		// 設定星等表現的X軸範圍
		private void InitStarPositionAy ()
		{
				// Each entry covers a 0.025-wide ratio band, Mini exclusive and Max inclusive, so
				// the 40 bands span 0..1; a ratio of exactly 0 falls in none of them.
				mStarPositionAy [0] = new sStarPosition ( -50, 23, 0.0f, 0.025f );
				mStarPositionAy [1] = new sStarPosition ( -57, 25, 0.025f, 0.050f );
				mStarPositionAy [2] = new sStarPosition ( -64, 28, 0.050f, 0.075f );
				mStarPositionAy [3] = new sStarPosition ( -71, 30, 0.075f, 0.100f );
				mStarPositionAy [4] = new sStarPosition ( -77, 32, 0.100f, 0.125f );
				mStarPositionAy [5] = new sStarPosition ( -84, 33, 0.125f, 0.150f );
				mStarPositionAy [6] = new sStarPosition ( -90, 34, 0.150f, 0.175f );
				mStarPositionAy [7] = new sStarPosition ( -97, 36, 0.175f, 0.200f );
				mStarPositionAy [8] = new sStarPosition ( -104, 37, 0.200f, 0.225f );
				mStarPositionAy [9] = new sStarPosition ( -111, 37, 0.225f, 0.250f );
				mStarPositionAy [10] = new sStarPosition ( -118, 38, 0.250f, 0.275f );
				mStarPositionAy [11] = new sStarPosition ( -125, 39, 0.275f, 0.300f );
				mStarPositionAy [12] = new sStarPosition ( -132, 40, 0.300f, 0.325f );
				mStarPositionAy [13] = new sStarPosition ( -139, 41, 0.325f, 0.350f );
				mStarPositionAy [14] = new sStarPosition ( -146, 41, 0.350f, 0.375f );
				mStarPositionAy [15] = new sStarPosition ( -153, 41, 0.375f, 0.400f );
				mStarPositionAy [16] = new sStarPosition ( -160, 41, 0.400f, 0.425f );
				mStarPositionAy [17] = new sStarPosition ( -167, 42, 0.425f, 0.450f );
				mStarPositionAy [18] = new sStarPosition ( -174, 42, 0.450f, 0.475f );
				mStarPositionAy [19] = new sStarPosition ( -181, 42, 0.475f, 0.500f );
				mStarPositionAy [20] = new sStarPosition ( -188, 42, 0.500f, 0.525f );
				mStarPositionAy [21] = new sStarPosition ( -195, 42, 0.525f, 0.550f );
				mStarPositionAy [22] = new sStarPosition ( -202, 42, 0.550f, 0.575f );
				mStarPositionAy [23] = new sStarPosition ( -209, 41, 0.575f, 0.600f );
				mStarPositionAy [24] = new sStarPosition ( -217, 41, 0.600f, 0.625f );
				mStarPositionAy [25] = new sStarPosition ( -225, 41, 0.625f, 0.650f );
				mStarPositionAy [26] = new sStarPosition ( -233, 40, 0.650f, 0.675f );
				mStarPositionAy [27] = new sStarPosition ( -241, 40, 0.675f, 0.700f );
				mStarPositionAy [28] = new sStarPosition ( -248, 39, 0.700f, 0.725f );
				mStarPositionAy [29] = new sStarPosition ( -255, 38, 0.725f, 0.750f );
				mStarPositionAy [30] = new sStarPosition ( -262, 38, 0.750f, 0.775f );
				mStarPositionAy [31] = new sStarPosition ( -269, 37, 0.775f, 0.800f );
				mStarPositionAy [32] = new sStarPosition ( -276, 36, 0.800f, 0.825f );
				mStarPositionAy [33] = new sStarPosition ( -284, 35, 0.825f, 0.850f );
				mStarPositionAy [34] = new sStarPosition ( -291, 34, 0.850f, 0.875f );
				mStarPositionAy [35] = new sStarPosition ( -298, 33, 0.875f, 0.900f );
				mStarPositionAy [36] = new sStarPosition ( -305, 32, 0.900f, 0.925f );
				mStarPositionAy [37] = new sStarPosition ( -312, 31, 0.925f, 0.950f );
				mStarPositionAy [38] = new sStarPosition ( -321, 29, 0.950f, 0.975f );
				mStarPositionAy [39] = new sStarPosition ( -328, 28, 0.975f, 1.000f );
		}
	
		// 將使用者看的到的資料刷新
		private void ShowTargetData ()
		{
				// Reads data for NowStageNo, which InitGame sets through SetStageInfo before
				// calling this.
				var stage = Singleton<GData>.Inst.StageCondition( Singleton<AnimalBoard>.Inst.NowStageNo );
				mScoreAy = stage.ScoreAy;
				mMaxScore = stage.ScoreAy[2];
				SetTargetStar ();
				// Kind 0 returns after the stars are placed, leaving mode, limit digits, AddRound
				// button and target boxes as the previous stage set them.
				if ( stage.Condition.Kind == 0 ) return;
				
				mStageMode = stage.Condition.Kind;
				switch( mStageMode )
				{
				case 1:	// DropLimit
					mLimitLab.text = Singleton<GTextConst>.Inst[136];
					mItemBtnAy[(int)eItemType.AddRound].gameObject.SetActive ( false );
					break;
				case 2:	// ThrowLimit
					mLimitLab.text = Singleton<GTextConst>.Inst[135];
					mItemBtnAy[(int)eItemType.AddRound].gameObject.SetActive ( true );
					break;
				}
		
				// Re-lays out the grid after AddRound was shown or hidden.
				mItemGrid.Reposition ();
		
				UpdateLimitNum ( stage.Condition.Value );
				for ( int i=0; i<MAXTARGETNUM; i++ )
				{
						// Slots with Kind 0 are hidden; active slots have their hook cleared so a
						// completion from an earlier stage does not carry over.
						if ( stage.TargetAy[i].Kind > 0 )
						{
								mTargetBoxAy[i].SetActive ( true );
								mHookObjAy[i].SetActive ( false );
								MonoSingleton<UIManager>.Inst.SetStageTargetGridSprite ( mTargetSprAy [i], stage.TargetAy [ i ].Kind );
								mTargetLabAy [ i ].text = stage.TargetAy [ i ].Value.ToString ();
						}
						else
						{
								mTargetBoxAy[i].SetActive ( false );
						}
				}
		}
	
		private void InitAllItemNumLabel ()
		{
				for ( int i=0; i<mItemNumLabelAy.Length; i++ )
				{
						mItemNumLabelAy [ i ].text = "0";
				}
		}
	
		private void SetAllItemNumLabel ()
		{
				int length = Singleton<GPlayer>.Inst.Data.ItemAy.Length;
				if ( length == 0 )
				{
						return;
				}
				
				for ( int i=0; i<length; i++ )
				{
						// Item IDs are 1-based and labels 0-based; IDs outside 1..5 are dropped by
						// SetItemNumLabel.
						SetItemNumLabel ( Singleton<GPlayer>.Inst.Data.ItemAy[i].ID - 1, Singleton<GPlayer>.Inst.Data.ItemAy[i].Num );
				}
		}
	
		private void SetItemNumLabel ( int index, int num )
		{
				if ( index < 0 || index >= ITEMBTNNUM || mItemNumLabelAy [index] == null )
				{
						return;
				}
				mItemNumLabelAy [index].text = num.ToString ();
		}
		
		private void SetTargetStar ()
		{
				// The third star always goes to the last band, because its own ratio
				// mScoreAy[2]/mScoreAy[2] is 1.
				mTargetStarAy [ 2 ].transform.localPosition = mStarPositionAy [ MAXSTARPOSNUM - 1 ].Position;
				// Example: thresholds 1000, 2000, 4000 give ratios 0.25 and 0.5, which land in
				// bands 9 and 19 at positions (-111,37) and (-181,42).
				float firstStarRatio = ( float )mScoreAy [ 0 ] / mScoreAy [ 2 ];
				float secondStarRatio = ( float )mScoreAy [ 1 ] / mScoreAy [ 2 ];
				// A ratio that falls in no band, such as 0 or above 1, leaves that star where it
				// was.
				for ( int i=0; i<MAXSTARPOSNUM; i++ )
				{
						if ( firstStarRatio > mStarPositionAy [ i ].Mini && firstStarRatio <= mStarPositionAy [ i ].Max )
						{
								mTargetStarAy [ 0 ].transform.localPosition = mStarPositionAy [ i ].Position;
						}
						if ( secondStarRatio > mStarPositionAy [ i ].Mini && secondStarRatio <= mStarPositionAy [ i ].Max )
						{
								mTargetStarAy [ 1 ].transform.localPosition = mStarPositionAy [ i ].Position;
						}
				}
		}
	
		// 使用道具後的行為被包裝中
		private void DoItemFunction ( GameObject button )
		{
				// Item presses are ignored until CubeManager reports IsFullEnd, and during bonus
				// time.
				if ( !MonoSingleton<CubeManager>.Inst.IsFullEnd )	
						return;
			    if ( MonoSingleton<CubeManager>.Inst.IsBonusTime ) 
				        return;
		
				int index = button.GetComponent<UIBtnMsg>().Index;
				// With no owned stock, the countdown is paused and UI013 opens if money is 0;
				// otherwise the UI at eUIID.UI0101 offset by the button index opens.
				if ( Singleton<GPlayer>.Inst.ItemNum ( index + 1 ) <= 0 )
				{
					if ( Singleton<GPlayer>.Inst.Money == 0 )
					{
							DoPauseCountDown ( true );
							MonoSingleton<UIManager>.Inst.OpenUI ( (int) eUIID.UI013 );
							return;
					}
					DoPauseCountDown ( true );
					MonoSingleton<UIManager>.Inst.OpenUI021 ( (int) eUIID.UI0101 + index, null );
					return;
				}
				
				eItemType itemType = EnumUtil.IntToEnum<eItemType> ( index );
				// Captured before UsingItem is overwritten, so the toggle items can tell a repeat
				// press from a switch.
				eItemType lastUsing = MonoSingleton<CubeManager>.Inst.UsingItem;
				// Switching to another item first clears the effect on every button.
				if ( itemType != MonoSingleton<CubeManager>.Inst.UsingItem )
				{
						ResetItemBtnStatus ();
				}
				MonoSingleton<CubeManager>.Inst.UsingItem = itemType;
		        // A zero per-round allowance shows central message 203 and stops here.
		        if ( !CheckItemCanUseQuantity ( itemType )) return;
				switch ( itemType )
				{
				// Evolution, Bomb and Lion only arm or disarm here: a repeat press flips
				// IsUseItem, a switch arms it, and no stock is deducted.
				case eItemType.Evolution:
						if ( MonoSingleton<CubeManager>.Inst.UsingItem == lastUsing )
						{
								MonoSingleton<CubeManager>.Inst.IsUseItem = !MonoSingleton<CubeManager>.Inst.IsUseItem;
						}
						else
						{
								MonoSingleton<CubeManager>.Inst.IsUseItem = true;
						}
						SetItemBtnUsingEffect ( (int)eItemType.Evolution, MonoSingleton<CubeManager>.Inst.IsUseItem );
						break;
				// RandomThrow is used up at once: it calls ResetFirstThrowCube and deducts one
				// through HandleItemUseEnd.
				case eItemType.RandomThrow:
						MonoSingleton<CubeManager>.Inst.IsUseItem = true;
						MonoSingleton<CubeManager>.Inst.ResetFirstThrowCube ();
						HandleItemUseEnd ( index + 1 );
						
						MonoSingleton<SoundManager>.Inst.PlayAudio(24);
						break;
				case eItemType.Bomb:
						if ( MonoSingleton<CubeManager>.Inst.UsingItem == lastUsing )
						{
								MonoSingleton<CubeManager>.Inst.IsUseItem = !MonoSingleton<CubeManager>.Inst.IsUseItem;
						}
						else
						{
								MonoSingleton<CubeManager>.Inst.IsUseItem = true;
						}
						SetItemBtnUsingEffect ( (int)eItemType.Bomb, MonoSingleton<CubeManager>.Inst.IsUseItem );
						break;
				case eItemType.Lion:
						if ( MonoSingleton<CubeManager>.Inst.UsingItem == lastUsing )
						{
								MonoSingleton<CubeManager>.Inst.IsUseItem = !MonoSingleton<CubeManager>.Inst.IsUseItem;
						}
						else
						{
								MonoSingleton<CubeManager>.Inst.IsUseItem = true;
						}
						SetItemBtnUsingEffect ( (int)eItemType.Lion, MonoSingleton<CubeManager>.Inst.IsUseItem );
						break;
				case eItemType.AddRound:
						// Deducted only when RoundManager accepts the extra round.
						if ( MonoSingleton<RoundManager>.Inst.AddRemainValue () )
						{
								HandleItemUseEnd ( index + 1 );
						}
						break;
				}
		}
	
		private bool CheckItemCanUseQuantity (eItemType item)
		{
				if( mItemQuantity[item]==0) {
					Singleton<CentralMsgSys>.Inst.ShowCentralMsg(203, false);
						return false;
				}
				return true;
		}
	
		public void HandleItemUseEnd ( int id )
		{
				// id is the 1-based item ID. The steps run in order: local deduction, save, server
				// notice, label refresh, then the allowance for eItemType id-1. For example, id 2
				// refreshes label 1.
				Singleton<GPlayer>.Inst.DelItem ( id, 1 );
				Singleton<GameDataManager>.Inst.Save ();
				MonoSingleton<Protocol>.Inst.SendDelItem ( id, 1 );
				SetItemNumLabel ( id - 1, Singleton<GPlayer>.Inst.ItemNum ( id ) );
				eItemType itemType = EnumUtil.IntToEnum<eItemType> ( id - 1 );
				mItemQuantity[itemType]--;
		}
	
		public void ResetItemBtnStatus ()
		{
				for ( int i=0; i<ITEMBTNNUM; i++ )
				{
						// Restores the idle look: bubble on and effect off for all five buttons.
						mItemBigBubble [i].SetActive ( true );
						mItemEffect [i].SetActive ( false );
				}
		}
	
		private void SetItemBtnUsingEffect ( int index, bool isUsing )
		{
				if ( isUsing )
				{
						mItemBigBubble [index].SetActive ( false );
						mItemEffect [index].SetActive ( true );
				}
				else
				{
						mItemBigBubble [index].SetActive ( true );
						mItemEffect [index].SetActive ( false );
				}
		}
	
		// 設置設定按鈕事件
		public void DoOption ()
		{
				if ( !MonoSingleton<CubeManager>.Inst.IsFullEnd )	
						return;
			    if ( MonoSingleton<CubeManager>.Inst.IsBonusTime ) 
				        return;
				// Unlike DoHelp, this is also blocked during a NewHand step for the current stage.
				if ( MonoSingleton<NewHandManager>.Inst.InNewHand( Singleton<AnimalBoard>.Inst.NowStageNo ) ) return;
				// The countdown stays paused, and Start and Stop stay blocked, until
				// DoPauseCountDown(false) is called.
				DoPauseCountDown ( true );
				MonoSingleton<UIManager>.Inst.OpenUI ( ( int ) eUIID.UI031 );
		}
	
		// 設置說明按鈕事件
		private void DoHelp ()
		{
				if ( !MonoSingleton<CubeManager>.Inst.IsFullEnd )	
						return;
			    if ( MonoSingleton<CubeManager>.Inst.IsBonusTime ) 
				        return;
				DoPauseCountDown ( true );
				MonoSingleton<UIManager>.Inst.OpenUI ( ( int ) eUIID.UI005 );
		}
	
		public void DoStartCountDown ()
		{
				// Runs only outside mode 1, from stage 5 on, outside a NewHand step and while not
				// paused; InitGame uses the first two of these rules to hide the bar.
				if ( StageMode == 1 || Singleton<AnimalBoard>.Inst.NowStageNo < 5 || MonoSingleton<NewHandManager>.Inst.InNewHand( Singleton<AnimalBoard>.Inst.NowStageNo ) || mIsPause ) return;
				IsCountDownTimeOut = false;
				mCountDownBar.fillAmount = 1.0f;
				// The tween named CountDown moves 1 to 0 over 5 seconds, calling CountDownUpdate
				// on each step and CountDownComplete at the end by name.
				iTween.ValueTo ( this.gameObject, iTween.Hash ( "name", "CountDown", "from", 1, "to", 0, "time", 5, "onupdate", "CountDownUpdate", "oncomplete", "CountDownComplete" ) );
		}
		public void DoStopCountDown ()
		{
				if ( StageMode == 1 || Singleton<AnimalBoard>.Inst.NowStageNo < 5 || MonoSingleton<NewHandManager>.Inst.InNewHand( Singleton<AnimalBoard>.Inst.NowStageNo ) || mIsPause ) return;
				RemoveCountDownITween ();
				mCountDownBar.fillAmount = 1.0f;
				IsCountDownTimeOut = false;
		}
	
		public void DoPauseCountDown ( bool isPause )
		{
				// Pause and Resume act on every iTween on this object, not only CountDown.
				mIsPause = isPause;
				if ( isPause )
				{
						iTween.Pause ( this.gameObject );
				}
				else
				{
						iTween.Resume ( this.gameObject );
				}
		}
	
		/// <summary>
		/// Set true by CountDownComplete and cleared by start, stop and InitGame.
		/// </summary>
		public bool IsCountDownTimeOut{ get;set; }
	
		private void CountDownUpdate ( float value )
		{
				mCountDownBar.fillAmount = value;
		}
		private void CountDownComplete ()
		{
				mCountDownBar.fillAmount = 1.0f;
				IsCountDownTimeOut = true;
				// The throw is finished here only if CubeManager reports IsThrowEnd.
				if ( MonoSingleton<CubeManager>.Inst.IsThrowEnd )
				{
						MonoSingleton<CubeManager>.Inst.DoThrowComplete ();
				}
		}
	
		private void SetCompleteTarget ( int index )
		{
				if ( index >= mHookObjAy.Length )
				{
						return;
				}
				mHookObjAy[index].SetActive ( true );
		}
	
		public void SetThrowCountSprite ( int count )
		{
				if ( count < 0 && count > 2 )
				{
						return;
				}
				// Counts 2, 1 and 0 each pick a sprite; any other value leaves the current one.
				switch ( count )
				{
				case 2:
						mThrowCountSprite.spriteName = "icon157";
						break;
				case 1:
						mThrowCountSprite.spriteName = "icon158";
						break;
				case 0:
		                mThrowCountSprite.spriteName = "icon159";
						break;
				}
		}
	
		public void UpdateLimitNum ( uint value )
		{
				// Example: 123 splits into 1, 2, 3 and gives sprite names icon167, icon168,
				// icon169, that is 66 plus the digit in two-digit form.
				uint[] numAy = new uint[3];
				numAy[ 0 ] = value / 100; // 百位數
				numAy[ 1 ] = (value % 100) / 10; // 十位數
				numAy[ 2 ] = (value % 100) % 10; // 個位數

				for ( int i=0; i<numAy.Length; i++ )
				{
						mLimitSprAy[i].spriteName = string.Format ( "icon1{0:00}", 66 + numAy [i] );
				}
		}
	
		public void UpdateTargetNum ( int index, int value )
		{
				if ( index >= mTargetLabAy.Length )
				{
						return;
				}
				// Zero means the target is met, so its hook is shown and the number cleared.
				if ( value == 0 )
				{
						SetCompleteTarget ( index );
						mTargetLabAy [index].text = string.Empty;
				}
				else
				{
						mTargetLabAy [index].text = value.ToString ();
				}
		}
	
		public void SetScoreLabel ( uint score )
		{
				mScoreLabel.text = score.ToString ();
				// Checked from the highest threshold down, so the first match sets all three
				// stars. With 1000, 2000, 4000 and a score of 2500, stars 0 and 1 shine and star 2
				// stays dark.
				if ( score >= mScoreAy [ 2 ] )
				{
						mTargetStarAy [ 0 ].spriteName = SHINESTAR;
						mTargetStarAy [ 1 ].spriteName = SHINESTAR;
						mTargetStarAy [ 2 ].spriteName = SHINESTAR;
						mTargetStarAniAy [ 0 ].SetActive ( true );
						mTargetStarAniAy [ 1 ].SetActive ( true );
						mTargetStarAniAy [ 2 ].SetActive ( true );
				}
				else if ( score >= mScoreAy [ 1 ] )
				{
						mTargetStarAy [ 0 ].spriteName = SHINESTAR;
						mTargetStarAy [ 1 ].spriteName = SHINESTAR;
						mTargetStarAy [ 2 ].spriteName = DARKSTAR;
			            mTargetStarAniAy [ 0 ].SetActive ( true );
						mTargetStarAniAy [ 1 ].SetActive ( true );
						mTargetStarAniAy [ 2 ].SetActive ( false );
				}
				else if ( score >= mScoreAy [ 0 ] )
				{
						mTargetStarAy [ 0 ].spriteName = SHINESTAR;
						mTargetStarAy [ 1 ].spriteName = DARKSTAR;
						mTargetStarAy [ 2 ].spriteName = DARKSTAR;
						mTargetStarAniAy [ 0 ].SetActive ( true );
						mTargetStarAniAy [ 1 ].SetActive ( false );
						mTargetStarAniAy [ 2 ].SetActive ( false );
				}
				else
				{
						mTargetStarAy [ 0 ].spriteName = DARKSTAR;
						mTargetStarAy [ 1 ].spriteName = DARKSTAR;
						mTargetStarAy [ 2 ].spriteName = DARKSTAR;
						mTargetStarAniAy [ 0 ].SetActive ( false );
						mTargetStarAniAy [ 1 ].SetActive ( false );
						mTargetStarAniAy [ 2 ].SetActive ( false );
				}
		
				// Above mMaxScore the bar is held at full; otherwise 2500 of 4000 fills 0.625.
				if ( score > mMaxScore )
				{
						mScoreBar.fillAmount = 1;
				}
				else
				{
						mScoreBar.fillAmount = ( float ) score / mMaxScore;
				}
		}
	
		public int StageMode
		{
				get
				{
						return mStageMode;
				}
		}
	
		public void InitGame ()
		{
				// Stage info must be set before ShowTargetData reads NowStageNo.
				Singleton<AnimalBoard>.Inst.SetStageInfo ();
				ShowTargetData ();
				SetScoreLabel ( 0 );
				SetThrowCountSprite ( 0 );
				InitItemQuantity ();
				IsCountDownTimeOut = false;
				mIsPause = false;
				// Same rule as the countdown guards: mode 1 or a stage below 5 hides the bar.
				if ( StageMode == 1 || Singleton<AnimalBoard>.Inst.NowStageNo < 5 )
				{
						mCountDownGroup.gameObject.SetActive ( false );
				}
				else
				{
						mCountDownGroup.gameObject.SetActive ( true );
						mCountDownBar.fillAmount = 1.0f;
				}
				// Stops any CountDown tween left over from the previous round.
				RemoveCountDownITween ();
		}
	
		public void RemoveCountDownITween ()
		{
				// Only the first iTween component on the object is checked for the CountDown name.
				iTween tw = gameObject.GetComponent<iTween> ();
				if ( tw != null && tw._name == "CountDown" )
				{
						iTween.StopByName ( "CountDown" );
				}
		}
	
		public override void OnUpdateInfo ()
		{
				// Writes owned counts only, without zeroing the labels first.
				SetAllItemNumLabel ();
		}

		/// <summary>
		/// One band of the star table: ratios above Mini and up to Max map to Position, with z at
		/// 0.
		/// </summary>
		private struct sStarPosition
		{
				public Vector3 Position;
				public float Mini;
				public float Max;

				public sStarPosition ( float x, float y, float mini, float max )
				{
						Position = new Vector3 ( x, y, 0f );
						Mini = mini;
						Max = max;
				}
		}

}
