/*
 * Holds the main chapter table and starts a chapter as a coroutine. It clears the previous map,
 * hero and pet, waits one frame, then sets the run data on Data. Next it builds the map, counts
 * its attack rooms, spawns the hero and points the camera at it. It may lend a free pet, spawns
 * the current pet, and finally starts the UI timer.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 章节管理：主线章节数据，开始章节
/// </summary>
public class ChapterMgr : MonoBehaviour
{
    public enum ChapterType
    {
        Normal,             //到达终点或击杀boss
        KillAssignNumEnemy, //击杀指定数量敌人
        KillAssignWave,     //击杀指定波数
        LimitTime,          //限时
    }

    [Serializable]
    public class Chapter
    {
        public enum ThingType
        {
            Coin,
            Diamond,
            PetFood,
        }

        [Serializable]
        public class WinGain
        {
            public int minNum;
            public int maxNum;
            public ThingType thingType;
        }

        public ChapterType chapterType;
        public int assignNum;
        public int assignWave;
        public int enemyLevelI;
        public float limitTime;
        public bool isBoss;
        public AudioClip bossLockClip;  //boss章节解锁语音
        public AudioClip bgAC;          //关卡背景音乐
        public GameObject mapObj;       //关卡地图，原点为起点；为空时是空章节
        public WinGain[] winGains;
    }

    public static ChapterMgr self;
    public Chapter[] mainChapters;
    public int maxEnemyNum = 10;        //同时存在的敌人上限
    private Transform curMapTF;

    void Awake()
    {
        self = this;
    }

    /// <summary>
    /// 开始主线章节：设置本局数据，放入地图、主角与宠物。调用者等它结束后打开游戏界面
    /// </summary>
    public IEnumerator SetLoadMainChapter(int chapterI)
    {
        //重新开始时先清除上一局（上一局的房间销毁前还会运行一帧，本局数据在它之后设置）
        if (curMapTF)
        {
            Destroy(curMapTF.gameObject);
        }
        if (Player.self)
        {
            Destroy(Player.self.gameObject);
        }
        if (Pet.self)
        {
            Destroy(Pet.self.gameObject);
        }
        // Waits one frame so the destroyed objects of the previous run are gone before this run's
        // data is set, as noted above.
        yield return null;

        Chapter chapter = mainChapters[chapterI];
        Data.self.curChapterI = chapterI;
        Data.self.curChapterMode = ChapterMode.Main;
        Data.self.curGameMode = GameMode.Run;
        Data.self.curEnemyLevelI = chapter.enemyLevelI;
        Data.self.isBossChapter = chapter.isBoss;
        Data.self.SetInitData();
        UiMgr.Self.gameBgAudioClip = chapter.bgAC;

        // With no mapObj, an empty object is named with the 1-based chapter number: chapterI 4
        // gives "Chapter5".
        curMapTF = chapter.mapObj ? (Instantiate(chapter.mapObj) as GameObject).transform : new GameObject("Chapter" + (chapterI + 1)).transform;
        PlayerRunProgress progress = UiMgr.Self.gamePanel.playerRunProgress;
        progress.MapStartPointTF = curMapTF;
        progress.attackRoomCount = 0;
        // Includes inactive rooms, but leaves out the end room. A map with four rooms, one of them
        // the end room, gives attackRoomCount 3.
        foreach (SceneModePoint room in curMapTF.GetComponentsInChildren<SceneModePoint>(true))
        {
            if (!room.isEndAttackRoom)
            {
                progress.attackRoomCount++;
            }
        }

        // The hero is a copy of the selected hero prefab, placed at the map's origin, which is the
        // start point.
        GameObject hero = Instantiate(Data.self.players[Data.self.curPlayerI].gameObject, curMapTF.position, Quaternion.identity) as GameObject;
        CameraMgr.self.setTarget(hero.transform, false);
        CameraMgr.self.setAttackCameraDepth(false);

        //第二章首次进入且没有宠物时，免费试用满级召唤兽（GamePanel 退出时收回）
        Data.self.curPetI = Data.self.savePetI;
        // The trial needs no saved pet, the second chapter (index 1), and a saved pass index below
        // 1. It then picks the last pet (index 4 with five pets) and writes that pet's maxLevel
        // into savePetLevels.
        if (Data.self.savePetI < 0 && chapterI == 1 && Data.self.savePassChapterI < 1)
        {
            Data.self.curPetI = Data.self.savePetLevels.Length - 1;
            Data.self.savePetLevels[Data.self.curPetI] = UiMgr.Self.upPetCost[Data.self.curPetI].maxLevel;
        }
        // A negative curPetI means no pet, so none is spawned.
        if (Data.self.curPetI >= 0)
        {
            (Instantiate(Data.self.pets[Data.self.curPetI].gameObject) as GameObject).GetComponent<Pet>().SetShowBody(true);
        }

        UiMgr.Self.StartCheckTime();
    }
}
