/*
 * Opens the activity page. On click it passes the daily and total payment counts, the chapter
 * number and a player descriptor to AldeniaManager, then asks it for the page.
 */
using UnityEngine;

namespace Start{
	public class Activity : MonoBehaviour {

		public GameObject activityBtn;
		private void Awake()
		{
			EventTriggerListener.Get (activityBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, SetActivity);
		}

		private void SetActivity(GameObject _listener, object _args, params object [] _params )
		{
			// The chapter is the saved index plus 1. Example descriptor: player slot 2 at level 3
			// with saveBeStrongNum 5 gives "7_1_3,3_5_0".
			AldeniaManager.self.setActivityUI(0,(int)Data.self.saveDayPayRmbNum,(int)Data.self.saveAllPayRmbNum,(int)Data.self.savePassChapterI + 1,GetCurPlayerItemID().ToString() + "_1_"+ Data.self._savePlayers[Data.self.curPlayerI].level.ToString() + ",3_" + Data.self.saveBeStrongNum + "_0");
			AldeniaManager.self.GetActivityPage ();

		}

		/// <summary>
		/// Maps player slots 0 to 3 onto item ids 5, 6, 7 and 35. Any other slot logs a message and
		/// returns -1.
		/// </summary>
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
	}
}
