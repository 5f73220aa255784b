/*
 * Runs the start screen's button bar. The settings button fans the active children of buttonFather
 * out downward and rotates the gear image. The music button switches all three audio volumes
 * between 0 and 1 and saves the choice. The other buttons play a click sound and open the about,
 * help, redeem-code or more-games views. Awake applies the saved music setting; on Android, Start
 * then applies the SDK's setting and shows the more-games button only if Payment allows it.
 * OnDisable folds the bar back up.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
namespace Start
{
	public class ButtonClick : MonoBehaviour
	{
		public RectTransform buttonFather;
		public RectTransform setIma;
		public Image BgAudioToOn;
		public Image BgAudioToOff;
		public GameObject MoreGamebtn;
		public GameObject Musicbtn;
		public GameObject Aboutbtn;
		public GameObject Helpbtn;
		public GameObject Cdkeybtn;
		public GameObject Settingbtn;

		/// <summary>
		/// Tracks whether the bar is fanned out. Setting flips it, and OnDisable clears it.
		/// </summary>
		private bool ishow;
		/// <summary>
		/// Duration in seconds of every rotate and move tween in this class.
		/// </summary>
		public float intervalCreatTime = 0.2f;

		private void Start()
		{
			if (Application.platform == RuntimePlatform.Android) {
				MoreGamebtn.gameObject.SetActive (Payment.self.GetIsMoreGame ());
				// Start runs after Awake, so on Android the SDK's music flag replaces the saved
				// one that Awake applied.
				refreshAudio (PaymentSDK.getInstance.isMusic());
			}

		}

		private void Awake()
		{
			EventTriggerListener.Get (MoreGamebtn).SetEventHandle (EnumTouchEventType.OnClick, SetMoreGame);
			EventTriggerListener.Get (Musicbtn).SetEventHandle (EnumTouchEventType.OnClick, SetBgAudio);
			EventTriggerListener.Get(Aboutbtn).SetEventHandle(EnumTouchEventType.OnClick,showAbout);
			EventTriggerListener.Get(Helpbtn).SetEventHandle(EnumTouchEventType.OnClick,showHelpPanel);
			EventTriggerListener.Get(Cdkeybtn).SetEventHandle(EnumTouchEventType.OnClick,showCdKeyPanel);
			EventTriggerListener.Get(Settingbtn).SetEventHandle(EnumTouchEventType.OnClick,Setting);
			refreshAudio((bool)Data.self.saveIsMusic);
		}

		/// <summary>
		/// 显示更多游戏按钮
		/// </summary>
		/// <param name="_listener">_listener.</param>
		/// <param name="_args">_args.</param>
		/// <param name="_params">_params.</param>
		private void SetMoreGame (GameObject _listener, object _args, params object[] _params)
		{
			Payment.self.SetMoreGame ();
			Data.self.SetPlayEffectAC (UiMgr.Self.uiBtnAudioClip [1]);
		}

		private void showAbout(GameObject _listener, object _args, params object[] _params)
		{
			Data.self.SetPlayEffectAC (UiMgr.Self.uiBtnAudioClip [1]);
			UiMgr.Self.startPanel.AboutPanel.gameObject.SetActive(true);
		}

		private void showHelpPanel(GameObject _listener, object _args, params object[] _params)
		{
			Data.self.SetPlayEffectAC (UiMgr.Self.uiBtnAudioClip [1]);
			UiMgr.Self.startPanel.HelpPanel.gameObject.SetActive(true);
		}

		private void showCdKeyPanel(GameObject _listener, object _args, params object[] _params)
		{
			Data.self.SetPlayEffectAC (UiMgr.Self.uiBtnAudioClip [1]);
			UiMgr.Self.startPanel.CdKeyPanel.gameObject.SetActive(true);
		}

		//活动内容,每个游戏都要调整相应的活动参数
		private void getPublicMessage()
		{
			// Builds the same arguments as Activity.SetActivity, but then calls getAcyivityUI
			// instead of GetActivityPage.
			AldeniaManager.self.setActivityUI(0,(int)Data.self.saveDayPayRmbNum,(int)Data.self.saveAllPayRmbNum,(int)Data.self.savePassChapterI + 1,GetCurPlayerItemID().ToString() + "_1_"+ Data.self._savePlayers[Data.self.curPlayerI].level.ToString() + ",3_" + Data.self.saveBeStrongNum + "_0");
			AldeniaManager.self.getAcyivityUI ();
		}

		int GetCurPlayerItemID()
		{
			int p = Data.self.curPlayerI;
			int playerID = -1;
			switch (p) {
			case 0:
				playerID = 5;	//艾米-5
				break;
			case 1:
				playerID = 6;//贝杰-6
				break;
			case 2:
				playerID = 7;	//小果-7
				break;
			case 3:
				playerID = 35;			//小碎-35
				break;
			default:
				break;
			}
			if (playerID < 0) {
				Debug.Log ("Data.self.curPlayerI is error!");
			}
			return playerID;
		}

		private void Setting(GameObject _listener, object _args, params object[] _params)
		{
			if (!ishow) {
				buttonMove (true);
				ishow = true;
				// Opening turns the gear -90 degrees on z, and closing turns it back to 0.
				setIma.DORotate (new Vector3 (0, 0, -90), intervalCreatTime);
			} else {
				setIma.DORotate (new Vector3 (0, 0, 0), intervalCreatTime);
				buttonMove (false);
				ishow = false;
			}
			Data.self.SetPlayEffectAC (UiMgr.Self.uiBtnAudioClip [1]);
		}

		private void buttonMove(bool isOpen)
		{
			// Only active children are counted, so hidden buttons leave no gap: the first active
			// child goes to y = -75, the second to -150, and so on.
			int buttonSum = 0;
			for (int i = 0; i < buttonFather.childCount; i++) {
				if (buttonFather.GetChild (i).gameObject.activeSelf) {
					buttonSum++;
					if (isOpen) {
						float y  = -buttonSum * 75;
						buttonFather.GetChild (i).GetComponent<RectTransform> ().DOAnchorPos3D (new Vector3 (0, y, 0), intervalCreatTime);
					}else
					{
						// Closing sends every active child back to the parent's anchor origin.
						// Inactive children are not moved.
						buttonFather.GetChild (i).GetComponent<RectTransform> ().DOAnchorPos3D (new Vector3 (0, 0, 0), intervalCreatTime);
					}
				}
			}
		}

		public void refreshAudio(bool open)
		{
			
			// true sets the background, effect and speech volumes to 1 and shows the "on" image;
			// false sets them to 0 and shows the "off" image.
			if(open){
				Data.self.SetBgAudioVolume (1);
				Data.self.SetEffectAudioVolume (1);
                Data.self.SetSpeakAudioVolume(1);
				BgAudioToOn.gameObject.SetActive (true);
				BgAudioToOff.gameObject.SetActive (false);
			}else{
				Data.self.SetBgAudioVolume (0);
				Data.self.SetEffectAudioVolume (0);
                Data.self.SetSpeakAudioVolume(0);
				BgAudioToOn.gameObject.SetActive (false);
				BgAudioToOff.gameObject.SetActive (true);
			}
		}

		private void SetBgAudio(GameObject _listener, object _args, params object[] _params)
		{
			// The current state is read from the background source's volume, not from saveIsMusic.
			// Only an exact 0 counts as off.
			if(Data.self.bgAS.volume == 0)
			{
				refreshAudio (true);
				Data.self.saveIsMusic = true;
			}else{
				refreshAudio (false);
				Data.self.saveIsMusic = false;
			}
			Data.self.SetSaveData();
		}

		private void OnDisable()
		{
			// Folds the bar at once, so the screen starts collapsed the next time it is shown.
			buttonMove (false);
			ishow = false;
			setIma.DORotate (new Vector3 (0, 0, 0), intervalCreatTime);
		}
	}
}
