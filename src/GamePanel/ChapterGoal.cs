/*
 * Shows the current main chapter's objective in the HUD and refreshes it every frame. OnEnable
 * caches the chapter from ChapterMgr by curChapterI and hides every marker. CheckGoal then shows
 * the marker for the chapter type and, for counted or timed goals, writes the progress text.
 * FinishCheck hides the whole block.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GamePanel
{
	public class ChapterGoal : MonoBehaviour 
	{
		//章节目标背景all
		public Transform allTF;
		//章节目标
		public Transform killBoss;
		public Transform reachEnd;
		public Transform killEnemy;
		public Transform wave;
		public Transform limitTimeTF;
        //数字
		public Text goal;
		public Text m;
		public Text colon;
		public Text s;
	
		//章节
        private ChapterMgr.Chapter curChapter; 
		
		/// <summary>
		/// The chapter is cached only here, so a new chapter needs the component re-enabled.
		/// </summary>
		void OnEnable()
		{
			//当前章节
			curChapter = ChapterMgr.self.mainChapters[Data.self.curChapterI];
			HideAll();
			allTF.gameObject.SetActive(true);
		}

		//全部隐藏
		private void HideAll()
		{
			killBoss.gameObject.SetActive(false);
			reachEnd.gameObject.SetActive(false);
			killEnemy.gameObject.SetActive(false);
			wave.gameObject.SetActive(false);
			limitTimeTF.gameObject.SetActive(false);
			//数字
			goal.gameObject.SetActive(false);
			m.gameObject.SetActive(false);
			colon.gameObject.SetActive(false);
			s.gameObject.SetActive(false);
		}

		void Update()
		{
			// Runs every frame because kill counts, waves and remaining time change during play.
			CheckGoal();
		}
		
		//检查
		private void CheckGoal()
		{
			//根据章节类型显示
			switch (curChapter.chapterType) 
			{
			case ChapterMgr.ChapterType.Normal:
				//是boss章
				if(curChapter.isBoss)
				{
					killBoss.gameObject.SetActive(true);
				}
				else
				{
                    //到达结束点
                    reachEnd.gameObject.SetActive(true);
				}
                break;
			case ChapterMgr.ChapterType.KillAssignNumEnemy:
				//击杀指定数量敌人
				killEnemy.gameObject.SetActive(true);
				goal.gameObject.SetActive(true);
				// Shows kills against the target, e.g. "(3/10)".
				goal.text = "("+Data.self.curKillEnemyNum+"/"+curChapter.assignNum+")";
				break;
			case ChapterMgr.ChapterType.KillAssignWave:
				//击杀指定波数
				wave.gameObject.SetActive(true);
				goal.gameObject.SetActive(true);
				goal.text = "("+Data.self.curWaveI+"/"+curChapter.assignWave+")";
				break;
			case ChapterMgr.ChapterType.LimitTime:
				//限时
				limitTimeTF.gameObject.SetActive(true);
				//数字
				m.gameObject.SetActive(true);
				colon.gameObject.SetActive(true);
				s.gameObject.SetActive(true);
				// (int) binds before /60, so 125.7 s gives 125, then 2 min and 5 s, shown as "(02"
				// and "05)".
				float sec = UiMgr.Self.curRemainGameTime;
				var _m = (int)sec/60>=10?((int)sec/60).ToString():"0"+((int)sec/60).ToString();
				var _s = (int)sec%60>=10?((int)sec%60).ToString():"0"+((int)sec%60).ToString();
				// Clamps to 00:00, since -3 s would give "00" and "0-3".
				if(sec <= 0)
				{
					_m = "00";
					_s = "00";
				}
				m.text = "("+_m;
				s.text = _s+")";
				break;
			default:
				break;
			}
		}

		//结束上一个任务
		public void FinishCheck()
		{
			// Only allTF is hidden; the child markers keep the states CheckGoal set.
			allTF.gameObject.SetActive(false);
		}
	}
}
