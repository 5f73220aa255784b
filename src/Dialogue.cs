/*
 * Plays the chapter's start, end or boss dialogue as a typewriter sequence while the game is
 * paused, then closes itself. setPlayerDialogue plays only when the chapter has an entry in
 * PlayerDialogues and is beyond savePassChapterI; otherwise it deactivates through a zero-delay
 * coroutine. hideDialogue types each line at one character per 0.05 s of unscaled time, then waits
 * 0.5 s before the next line. OnDisable lifts the pause under the same condition and, after start
 * dialogue, puts the player into the game-start state.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Dialogue : MonoBehaviour 
{
	//对话头像
	public RectTransform[] dialogheHeadIma;
	//要显示遗言的Text
	public Text dialogueText;
	//遗言
	private string dialogueString = null;
	//对话all
	public Transform AllTF;

	//现在是显示那种对话
	private UiMgr.DialogueEnum curDiaEnum;
	/// <summary>
	/// Lines of the dialogue being played, chosen from the chapter entry by dialogue kind.
	/// </summary>
	private UiMgr.WordWithEnum[] dialogueStr;
	//判断读取j章对话
	private int tempDia;
	//对话冷却时间
	private float ClickDelayTm;
	
	void Update()
	{
		setHideDialogueDelayTm();
	}

	//设置章节开始,结束,boss对话
	public void setPlayerDialogue(UiMgr.DialogueEnum diaEnum)
	{
		//激活窗口
		gameObject.SetActive(true);
		// AllTF stays hidden unless the dialogue actually plays.
		AllTF.gameObject.SetActive(false);
		//现在显示那种对话
		curDiaEnum = diaEnum;
		//章节大于对话组,或没到这章节退出
		if(Data.self.curChapterI < UiMgr.Self.PlayerDialogues.Length
			&&Data.self.savePassChapterI < Data.self.curChapterI)
		{
			TimeScale.SetPause(true);
			//遗言清空
			dialogueString = string.Empty;
			AllTF.gameObject.SetActive(true);
			StartCoroutine(hideDialogue(diaEnum));
		}
		else
		{
			Tool.SetCoroutine(this,()=>{gameObject.SetActive(false);},0f);
		}
	}

	//输出对话
	IEnumerator hideDialogue(UiMgr.DialogueEnum diaEnum)
	{
		dialogueStr = UiMgr.Self.PlayerDialogues[Data.self.curChapterI].start;
		switch (diaEnum) 
		{
		case UiMgr.DialogueEnum.StartDia:
			dialogueStr = UiMgr.Self.PlayerDialogues[Data.self.curChapterI].start;
			break;
		case UiMgr.DialogueEnum.EndDia:
			dialogueStr = UiMgr.Self.PlayerDialogues[Data.self.curChapterI].end;
			break;
		case UiMgr.DialogueEnum.BossDia:
			dialogueStr = UiMgr.Self.PlayerDialogues[Data.self.curChapterI].boss;
			break;
		default:
			break;
		}

		tempDia = 0;
		// Each line takes two passes. The first types it until dialogueString matches its length;
		// the second waits 0.5 s, advances tempDia and clears the text. For "Hi" that is two 0.05
		// s steps, then the pause.
		while(tempDia < dialogueStr.Length)
		{
			string diaStr = dialogueStr[tempDia].word;
			//激活遗言头像
			dialogheHeadIma[(int)dialogueStr[tempDia].speaker].gameObject.SetActive(true);
			//当ttile[tempDia]不等于diaStr时进入打字机模式，相反时隐藏遗言头像，tempDia加1清遗言
			if(dialogueString.Length != diaStr.Length)
			{
				foreach(char c in dialogueStr[tempDia].word.ToCharArray())
				{
					dialogueString+=c;
					dialogueText.text = dialogueString;
					// Unscaled time keeps typing moving while TimeScale is paused.
					float tempTime1 = Tool.unscaledTime + 0.05f;
					while(Tool.unscaledTime < tempTime1) yield return null;
				}
			}
			else
			{				
				float tempTime1 = Tool.unscaledTime + 0.5f;
				while(Tool.unscaledTime < tempTime1) yield return null;
				//关闭头像
				if(tempDia < dialogueStr.Length-1)dialogheHeadIma[(int)dialogueStr[tempDia].speaker].gameObject.SetActive(false);
				tempDia+=1;
				dialogueString = string.Empty;
			}
		}
		//隐藏遗言窗口
		if(tempDia>=dialogueStr.Length)
		{
			float tempTime = Tool.unscaledTime + 0.5f;
			while(Tool.unscaledTime < tempTime) yield return null;
			//关闭头像
			for(int i=0; i<dialogheHeadIma.Length;i++) dialogheHeadIma[i].gameObject.SetActive(false);
			gameObject.SetActive(false);
		}
		
	}
	//隐藏对话框
	void HideDialogue()
	{
		//隐藏遗言窗口
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Heads are hidden here because the window can close mid-dialogue through setHideDialogue.
	/// </summary>
	void OnDisable()
	{
		//关闭头像,直接按返回键或正常关闭，都会清空遗言
		for(int i=0; i<dialogheHeadIma.Length;i++) dialogheHeadIma[i].gameObject.SetActive(false);

		// Repeats the check from setPlayerDialogue so the pause is lifted only when it was set
		// there.
		if(Data.self.curChapterI < UiMgr.Self.PlayerDialogues.Length 
		   && (int)Data.self.savePassChapterI < Data.self.curChapterI)
		{
			TimeScale.SetPause(false);
		}
		//开始对话关闭时，进入游戏开始状态
		if(Player.self != null && curDiaEnum == UiMgr.DialogueEnum.StartDia)
		{
			Player.self.SetGameStartState();
		}
	}

	//点击对话
	public void setHideDialogue()
	{
		// The first tap arms a 0.5 s window that Update counts down; a second tap inside it closes
		// the dialogue.
		if(ClickDelayTm > 0)
		{
			HideDialogue();
			ClickDelayTm = 0f;
		}
		else
		{
			ClickDelayTm = 0.5f;
		}
	}
	
	//设置对话
	void setHideDialogueDelayTm()
	{
		if(ClickDelayTm > 0)
		{
			ClickDelayTm -= Tool.deltaTime;
		}
		else
		{
			ClickDelayTm = 0;
		}
	}
}
