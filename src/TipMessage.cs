/*
 * Question box with three buttons, each running the action set by the last show call. Showing
 * activates the box, and OnEnable pushes a back action that acts like the close button. Each
 * button hides the box first, which pops that action in OnDisable, and then runs its own action.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// 询问框：一句问话，确定/取消/关闭三个按钮各执行一个动作
/// </summary>
public class TipMessage : MonoBehaviour
{
    Text msgText;
    Text sureText;
    Action actionSure;
    Action actionNo;
    Action actionClose;

    void Awake()
    {
        // Children named "Text", "sure", "cancel" and "close" must exist, and "sure" needs its own
        // "Text" child.
        msgText = transform.FindChild("Text").GetComponent<Text>();
        Transform sure = transform.FindChild("sure");
        sureText = sure.FindChild("Text").GetComponent<Text>();
        EventTriggerListener.Get(sure.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnSure);
        EventTriggerListener.Get(transform.FindChild("cancel").gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnNo);
        EventTriggerListener.Get(transform.FindChild("close").gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnClose);
    }

    void OnEnable()
    {
        // Pushing here and popping the last entry in OnDisable keeps the back action tied to the
        // box only while it is visible.
        UiMgr.Self.PanelAction.Add(() =>
        {
            OnClose(this.gameObject, null);
        });
    }

    void OnDisable()
    {
        if (UiMgr.Self.PanelAction.Count >= 1)
            UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
    }

    /// <summary>
    /// sureMsg写在确定按钮上；关闭与取消执行同一个动作
    /// </summary>
    public void showTips(string msg, string sureMsg, Action sure, Action no)
    {
        // Runs the general setup first because it resets the confirm label to its default; the
        // custom label is written afterwards so it sticks.
        showDownLoadTips(msg, sure, no, no);
        sureText.text = sureMsg;
    }

    public void showDownLoadTips(string msg, Action sure, Action no, Action close)
    {
        gameObject.SetActive(true);
        msgText.text = msg;
        // Each show call restores the default confirm label, so a custom label from showTips does
        // not carry over.
        sureText.text = "确定";
        actionSure = sure;
        actionNo = no;
        actionClose = close;
    }

    // 先关闭再执行，动作里可以再次打开本框
    void OnSure(GameObject _listener, object _args, params object[] _params)
    {
        gameObject.SetActive(false);
        // Hiding before invoking lets the action reopen the box and set new actions without them
        // being cleared afterwards.
        actionSure();
    }

    void OnNo(GameObject _listener, object _args, params object[] _params)
    {
        gameObject.SetActive(false);
        actionNo();
    }

    void OnClose(GameObject _listener, object _args, params object[] _params)
    {
        gameObject.SetActive(false);
        actionClose();
    }
}
