/*
 * Turns a trigger volume into a locked combat room. The player's first entry closes the doors and
 * switches the game into Attack mode. Update then spawns each configured wave, either on a
 * countdown or whenever the room is empty, and in a KillBoss room the last wave is replaced by
 * bosses placed near the door farthest from the player. Once spawning is over and no enemies or
 * bosses remain, the doors open and control returns after a delay, or the run is won if this is
 * the end room. While running it also checks the chapter goal and triggers a win or a fail, with
 * all shared progress kept in the Data, Player, UiMgr and CameraMgr singletons.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

public class SceneModePoint : MonoBehaviour
{
    /// <summary>
    /// Cullet is spawned at each Light-style door when it breaks open, and breakAC plays alongside
    /// it.
    /// </summary>
    public GameObject Cullet;
    public AudioClip breakAC;


    /// <summary>
    /// These doors are closed on start and opened at the end, and are also handed to every spawned
    /// enemy. Boss placement reads their positions and uses indices 0 and 1 for the second and
    /// later bosses.
    /// </summary>
    public Transform[] DoorTFs;
    public DoorEnum _doorEnum;

    public float DoorMoveTime = 0.5f;

    public EnemyCreatType enemyCreateType;

    /// <summary>
    /// Move-style doors are raised by this local offset on start and lowered by the same offset
    /// when opened.
    /// </summary>
    public float DoorMoveLocalY;
    public Transform SpawnPointParentTF;

    public TargetEnum _TargetEnum;

    public bool isEndAttackRoom;

    /// <summary>
    /// FormerlySerializedAs keeps inspector data saved under the old field name.
    /// </summary>
    [FormerlySerializedAs("EnemyWaves")] public Wave[] waves;

    private SpawnPoint[] spawnPoints;

    private bool isModeStart;

    /// <summary>
    /// Time-mode countdown to the next wave, set from the NextTime of the wave just spawned.
    /// </summary>
    private float WaitTime;
    /// <summary>
    /// Local index of the next wave to spawn, separate from the global Data.self.curWaveI counter.
    /// </summary>
    private int CurWaveI;
    private bool isSpawnOver;

    /// <summary>
    /// Once set, Update returns at once and the room does nothing more.
    /// </summary>
    private bool isModeOver;
    /// <summary>
    /// isCreatingBoss is set when the boss coroutine starts, so bosses spawn only once. isCreatBoss
    /// is set only after all of them exist, so the room cannot end during the half-second wait
    /// while the boss count is still zero.
    /// </summary>
    private bool isCreatBoss;
    private bool isCreatingBoss;

    private ChapterMgr.Chapter curChapter;
    /// <summary>
    /// Door chosen for the previous boss, read by the next SetFindSpawnBossPoint call.
    /// </summary>
    private int bossDoorI;

    /// <summary>
    /// In Waves mode, the seconds a later wave waits after the room empties; reset to 2 after each
    /// wave.
    /// </summary>
    private float waveDelayTime = 2;
    private bool isCanCreate = true;

    private void Awake()
    {
        // One entry per child, and each child is expected to carry a SpawnPoint.
        spawnPoints = new SpawnPoint[SpawnPointParentTF.childCount];
        for (int i = 0; i < spawnPoints.Length; i++)
        {
            spawnPoints[i] = SpawnPointParentTF.GetChild(i).GetComponent<SpawnPoint>();
        }

        isCreatBoss = false;
        isCreatingBoss = false;
        // Needs the Data and ChapterMgr singletons to be ready before this Awake runs.
        curChapter = ChapterMgr.self.mainChapters[Data.self.curChapterI];
    }

    private void Update()
    {
        // Returning early here also skips the chapter checks at the end of Update.
        if (!isModeStart || isModeOver || Data.self.isGameOver || Data.self.isGameWin ||
            Player.self.curStateType == Player.StateEnum.ChangeBody) return;
        // At the enemy cap, neither spawning nor goal checks run this frame.
        if (Data.self.curAttackModeEnemyNum >= ChapterMgr.self.maxEnemyNum)
        {
            return;
        }

        if (!isSpawnOver)
        {
            if (enemyCreateType == EnemyCreatType.Time)
            {
                creatEnemyWithTime();
            }
            else
            {
                createEnemyWithWaves();
            }
        }
        else
        {
            // Waits for any running skill to end so the room does not close in the middle of it.
            if (Data.self.curAttackModeEnemyNum <= 0 && Data.self.curAttackModeBossEnemyNum <= 0 &&
                Player.self.curStateType != Player.StateEnum.Skill)
            {
                if (isEndAttackRoom)
                {
                    SetEndAttackRoom();
                }
                else
                {
                    // Counts the room's final wave in the global counter.
                    Data.self.curWaveI++;
                    Player.self.IsDisControl = true;
                    StartCoroutine(StartSetPlayerCanControl());
                    isModeOver = true;
                    CameraMgr.self.setAttackCameraDepth(false);
                }
            }
        }

        CheckChapterWithType();
    }

    private void CheckChapterWithType()
    {
        switch (curChapter.chapterType)
        {
            case ChapterMgr.ChapterType.Normal:
                break;
            case ChapterMgr.ChapterType.KillAssignNumEnemy:
                SetCheckKillAssignNumEnemy();
                break;
            case ChapterMgr.ChapterType.KillAssignWave:
                SetCheckKillAssignWave();
                break;
            case ChapterMgr.ChapterType.LimitTime:
                SetCheckLimitTime();
                break;
        }
    }

    void SetCheckKillAssignNumEnemy()
    {
        if (Data.self.curKillEnemyNum >= curChapter.assignNum)
        {
            WinProcess();
        }
    }

    void SetCheckKillAssignWave()
    {
        if (Data.self.curWaveI >= curChapter.assignWave)
        {
            WinProcess();
        }
    }

    private void SetCheckLimitTime()
    {
        if (UiMgr.Self.curRemainGameTime <= 0)
        {
            // Moves the index past the last wave so nothing more spawns.
            CurWaveI = waves.Length;
            isSpawnOver = true;

            UiMgr.Self.gamePanel.taskShow.FinishCheck(false);
            UiMgr.Self.gamePanel.chapterGoal.FinishCheck();
            Data.self.isGameOver = true;
            UiMgr.Self.gamePanel.OpenGameFail();
        }
    }

    void WinProcess()
    {
        Data.self.isGameWin = true;
        // Loops over a copy so the shared list can change as enemies die without disturbing the
        // loop. Bosses are left alive, and every other enemy takes int.MaxValue damage.
        List<Biont> Enemys = new List<Biont>(Data.self.curAttackModeEnemyBionts);
        for (int i = 0; i < Enemys.Count; i++)
        {
            if (Enemys[i].GetComponent<NormalEnemy>() != null && !Enemys[i].GetComponent<NormalEnemy>().isBoss)
                Enemys[i].GetComponent<NormalEnemy>().SetReceiveAttack(int.MaxValue, Vector3.zero);
        }

        if (curChapter.chapterType == ChapterMgr.ChapterType.KillAssignNumEnemy)
        {
            // Only a kill-count win opens the doors from here.
            StartCoroutine(StartSetPlayerCanControl());
        }

        UiMgr.Self.gamePanel.SetStopBtn(false);
        Player.self.SetWinState();
    }

    void creatEnemyWithTime()
    {
        // Example: with NextTime 5, if the last enemy dies after 2 s, WaitTime is set to 0 and the
        // next frame spawns the next wave.
        WaitTime -= Tool.deltaTime;
        if (WaitTime <= 0)
        {
            createEnemy();
        }
        else
        {
            if (Data.self.curAttackModeEnemyNum <= 0)
            {
                WaitTime = 0;
            }
        }
    }

    void createEnemyWithWaves()
    {
        // Waves mode spawns only into an empty room.
        if (Data.self.curAttackModeEnemyNum <= 0)
        {
            createEnemy();
        }
    }

    void createEnemy()
    {
        if (CurWaveI < waves.Length)
        {
            // The first wave, and every wave in Time mode, spawns at once. Later waves in Waves
            // mode wait for waveDelayTime, which counts down only on frames when this runs,
            // meaning while the room is empty.
            if (CurWaveI == 0 || enemyCreateType == EnemyCreatType.Time)
            {
                isCanCreate = true;
            }
            else
            {
                waveDelayTime -= Time.deltaTime;
                if (waveDelayTime <= 0)
                {
                    isCanCreate = true;
                }
                else
                {
                    isCanCreate = false;
                }
            }


            if (isCanCreate)
            {
                // The last wave's bosses stand in for its regular enemies, and isCreatingBoss
                // stops them from being started twice.
                if (_TargetEnum == TargetEnum.KillBoss && !isCreatingBoss && CurWaveI == waves.Length - 1)
                {
                    Data.self.needShowBossNum = waves[CurWaveI].BossEnemys.Length;
                    StartCoroutine(StartSetBoss(waves[CurWaveI].BossEnemys));
                }
                else
                {
                    for (int i = 0; i < waves[CurWaveI].Enemys.Length; i++)
                    {
                        for (int j = 0; j < waves[CurWaveI].Enemys[i].Num; j++)
                        {
                            // Each enemy gets a random point, so several may share one.
                            SpawnPoint sp = SetFindSpawnPoint();

                            NormalEnemy enemy = Data.self.objectPool
                                .SetSpawn(waves[CurWaveI].Enemys[i].Obj, sp.ThisTF.position,
                                    Quaternion.identity, null, true).GetComponent<NormalEnemy>();
                            enemy.setOutDoor(DoorTFs);
                            // VelocityChange applies the push regardless of the enemy's mass.
                            if (sp.ForceV3 != Vector3.zero)
                            {
                                enemy.thisRigidbody.AddForce(sp.ForceV3, ForceMode.VelocityChange);
                            }
                        }
                    }
                }

                // The first wave is not counted. With three waves, the global counter rises after
                // waves 2 and 3 spawn and once more when Update sees the room cleared, for 3 in
                // total.
                if (CurWaveI > 0)
                {
                    Data.self.curWaveI++;
                }

                WaitTime = waves[CurWaveI].NextTime;
                waveDelayTime = 2;
                CurWaveI++;
            }
        }
        else
        {
            //Boss 是就等死boss被杀
            if (_TargetEnum == TargetEnum.KillBoss)
            {
                // Otherwise the index is rewound to the last wave. Because isCreatingBoss is
                // already set, the next spawn pass spawns that wave's regular Enemys again and
                // bumps the global counter, repeating until the bosses are dead.
                if (isCreatBoss && Data.self.curAttackModeBossEnemyNum <= 0)
                {
                    isSpawnOver = true;
                }
                else
                {
                    //假如还存活着
                    CurWaveI = waves.Length - 1;
                }
            }
            else
            {
                //是就等死怪生成完毕才杀
                if (Data.self.curAttackModeEnemyNum <= 0 &&
                    Data.self.curAttackModeBossEnemyNum <= 0)
                {
                    // Rooms without a boss target end only when everything from all waves is dead.
                    isSpawnOver = true;
                }
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Only the first player entry counts, and re-entering does nothing.
        if (isModeStart) return;

        if (other.gameObject.layer == Data.self.playerLayer)
        {
            StartAttackMode();
        }
    }

    void StartAttackMode()
    {
        isModeStart = true;
        Data.self.curGameMode = GameMode.Attack;
        Data.self.needShowBossNum = 0;
        UiMgr.Self.gamePanel.SetChangeGamePanel(GameMode.Attack);
        CameraMgr.self.setAttackCameraDepth(true);

        for (int i = 0; i < DoorTFs.Length; i++)
        {
            if (_doorEnum == DoorEnum.Move)
            {
                // DOTween raises each door in local space over DoorMoveTime seconds.
                DoorTFs[i].DOLocalMoveY(DoorTFs[i].localPosition.y + DoorMoveLocalY, DoorMoveTime);
            }
            else
            {
                DoorTFs[i].gameObject.SetActive(true);
            }
        }

        UiMgr.Self.gamePanel.StartAttack();
        Player.self.SetState(Player.StateEnum.Move);
        Player.self.isRunOrFly = true;
    }

    IEnumerator StartSetBoss(BossClass[] BossEnemys)
    {
        UiMgr.Self.gamePanel.SetShowBossCome();
        isCreatingBoss = true;
        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < BossEnemys.Length; i++)
        {
            Vector3 spawnPoint = SetFindSpawnBossPoint(i);

            // Bosses are spawned with false as the last argument and then activated explicitly.
            NormalEnemy enemy = Data.self.objectPool
                .SetSpawn(BossEnemys[i].Obj, spawnPoint,
                    Quaternion.identity, null, false).GetComponent<NormalEnemy>();

            enemy.isBoss = true;
            enemy.gameObject.SetActive(true);
            enemy.setOutDoor(DoorTFs);
            enemy.SetUiBossHP();
        }

        isCreatBoss = true;
    }

    /// <summary>
    /// The first boss takes the door farthest from the player along z, with ties going to the later
    /// door, and uses that door's height. Later bosses toggle between doors 0 and 1 at 1.3 times
    /// the door's height, so index 0 must come first and two doors are needed. The boss goes at the
    /// player's x, 3 units from the door toward the player. Example: with the player at z 10 and
    /// doors at 0 and 20, door 1 wins the tie and the boss lands at z 17.
    /// </summary>
    public Vector3 SetFindSpawnBossPoint(int BossI)
    {
        float height = 0;
        if (BossI == 0)
        {
            float maxDoorDis = 0;
            bossDoorI = 0;

            for (int i = 0; i < DoorTFs.Length; i++)
            {
                if (Mathf.Abs(Player.self.myTF.position.z - DoorTFs[i].position.z) >= maxDoorDis)
                {
                    maxDoorDis = Mathf.Abs(Player.self.myTF.position.z - DoorTFs[i].position.z);
                    bossDoorI = i;
                }
            }

            height = DoorTFs[bossDoorI].position.y;
        }
        else
        {
            bossDoorI = (bossDoorI == 0 ? 1 : 0);
            height = DoorTFs[bossDoorI].position.y * 1.3f;
        }

        if (Player.self.myTF.position.z - DoorTFs[bossDoorI].position.z >= 0)
        {
            return new Vector3(Player.self.myTF.position.x, height, DoorTFs[bossDoorI].position.z + 3);
        }
        else
        {
            return new Vector3(Player.self.myTF.position.x, height, DoorTFs[bossDoorI].position.z - 3);
        }
    }

    public SpawnPoint SetFindSpawnPoint()
    {
        // The integer Random.Range excludes its upper bound, so at least one spawn point must
        // exist.
        return spawnPoints[Random.Range(0, spawnPoints.Length)];
    }

    IEnumerator StartSetPlayerCanControl()
    {
        yield return new WaitForSeconds(1);
        // Waits 1 s, then polls every 0.5 s until the skill ends, then waits another 0.5 s.
        while (Player.self.curStateType == Player.StateEnum.Skill)
        {
            yield return new WaitForSeconds(0.5f);
        }

        yield return new WaitForSeconds(0.5f);

        // KillAssignWave chapters, and kill-count chapters whose target is already met, skip the
        // switch back to Run. The doors open in every case.
        if (curChapter.chapterType == ChapterMgr.ChapterType.LimitTime ||
            curChapter.chapterType == ChapterMgr.ChapterType.Normal ||
            (curChapter.chapterType == ChapterMgr.ChapterType.KillAssignNumEnemy &&
             Data.self.curKillEnemyNum < curChapter.assignNum))
        {
            UiMgr.Self.gamePanel.SetChangeGamePanel(GameMode.Run);
            UiMgr.Self.gamePanel.showGoNext();
        }

        DestoryDoors();
    }

    void DestoryDoors()
    {
        for (int i = 0; i < DoorTFs.Length; i++)
        {
            if (_doorEnum == DoorEnum.Move)
            {
                DoorTFs[i].DOLocalMoveY(DoorTFs[i].localPosition.y - DoorMoveLocalY, DoorMoveTime);
            }
            else
            {
                // Light-style doors break: an effect and a sound play, then the door is hidden.
                Data.self.objectPool.SetSpawn(Cullet, DoorTFs[i].position, Quaternion.identity, null, true);
                Data.self.SetPlayEffectAC(breakAC);
                DoorTFs[i].gameObject.SetActive(false);
            }
        }
    }

    void SetEndAttackRoom()
    {
        // The win flag alone stops Update, since isModeOver is not set here.
        Data.self.isGameWin = true;
        DestoryDoors();
        if (UiMgr.Self.gamePanel.IsDrop())
        {
            Player.self.IsDisControl = true;
            UiMgr.Self.gamePanel.ShowWinInAttackRoom();
        }
        else
        {
            UiMgr.Self.gamePanel.SetShowKillBoss();
            Player.self.SetWinState();
        }
    }

    [System.Serializable]
    public class Wave
    {
        /// <summary>
        /// BossEnemys is read only for the last wave of a KillBoss room.
        /// </summary>
        public EnemyClass[] Enemys;
        public BossClass[] BossEnemys;
        /// <summary>
        /// Seconds before the next wave, used only in Time mode.
        /// </summary>
        public int NextTime;
    }

    [System.Serializable]
    public class EnemyClass
    {
        public GameObject Obj;
        /// <summary>
        /// Number of copies of Obj spawned in this wave.
        /// </summary>
        public int Num;
    }

    [System.Serializable]
    public class BossClass
    {
        public GameObject Obj;
    }

    /// <summary>
    /// Move tweens the doors, and Light toggles them active or breaks them.
    /// </summary>
    public enum DoorEnum
    {
        Move,
        Light
    }

    public enum EnemyCreatType
    {
        Time,
        /// <summary>
        /// Any value other than Time uses the empty-room wave logic.
        /// </summary>
        Wavs
    }

    public enum TargetEnum
    {
        KillAll,
        KillBoss,
    }
}
