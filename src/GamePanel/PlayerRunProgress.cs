using System;
using UnityEngine;

/// <summary>
/// 跑图进度：本章的攻击房间数与地图起点，由 ChapterMgr 开始章节时设置
/// </summary>
public class PlayerRunProgress : MonoBehaviour
{
    [NonSerialized]
    public int attackRoomCount;
    [NonSerialized]
    public Transform MapStartPointTF;
}
