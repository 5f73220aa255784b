/*
 * Plays three independent timed sequences on another transform, TargetTF: local moves tweened with
 * DOTween, instant local rotations, and per-entry wave lists that call CameraMgr's
 * skillCameraOpen. Update ticks all three every frame, each with its own index and countdown. A
 * step fires when its countdown reaches zero, and its NextInterval sets the wait before the next
 * step regardless of any tween duration. OnEnable rewinds every sequence, so re-enabling replays
 * them from the start. Awake takes TargetTF's Rigidbody, if it has one, so gravity can be switched
 * around the moves.
 */
using DG.Tweening;
using KV;
using System;
using UnityEngine;

public class ChangeTarget : MonoBehaviour
{
    public Transform TargetTF;
    Rigidbody TargetRigidbody;

    #region 位移

    public Move[] _Moves;

    Tweener MoveTweener;
    Vector3 LastConfirmLocalV3;
    int CurMoveI;
    float CurMoveInterval;
    bool isMoved;

    [Serializable]
    public class Move
    {
        public Vector3 AddLocalV3;
        public float Duration;
        public bool IsLoopYoyo;

        /// <summary>
        /// Wait, counted from the start of this move, before the next move begins. If it is shorter
        /// than Duration, the next move kills this tween midway; e.g. Duration 1 and NextInterval
        /// 0.5 stop this move halfway.
        /// </summary>
        public float NextInterval;
    }

    #endregion

    #region 旋转

    public Rotate[] _Rotates;

    Vector3 initLocalRotateV3;
    int CurRotateI;
    float CurRotateInterval;
    bool isRotated;

    [Serializable]
    public class Rotate
    {
        public Vector3 LocalRotateV3;
        public bool IsToInitRotate;

        public float NextInterval;
    }

    #endregion

    #region 激活

    public Active[] _Active;

    public enum ActiveEnum
    {
        BlackCamera,
    }

    [Serializable]
    public class Active
    {
        public ActiveEnum _ActiveEnum;
        public ActiveWave[] _ActiveWaves;
        /// <summary>
        /// Runtime progress is kept on each entry but not serialized, so OnEnable has to zero it
        /// for every entry.
        /// </summary>
        [NonSerialized]
        public int CurActiveI;
        [NonSerialized]
        public float CurActiveInterval;
    }

    [Serializable]
    public class ActiveWave
    {
        public bool IsShow;

        public float NextInterval;
    }

    #endregion

    #region 初始化

    private void Awake()
    {
        TargetRigidbody = TargetTF.GetComponent<Rigidbody>();
    }

    private void OnEnable()
    {
        CurMoveInterval = 0;
        CurMoveI = 0;
        isMoved = false;

        CurRotateInterval = 0;
        CurRotateI = 0;
        isRotated = false;

        for (int i = 0; i < _Active.Length; i++)
        {
            _Active[i].CurActiveI = 0;
            _Active[i].CurActiveInterval = 0;
        }
    }

    #endregion

    void Update()
    {
        UpdateCheckMove();
        UpdateCheckRotate();
        UpdateCheckActive();
    }

    void UpdateCheckMove()
    {
        if (isMoved)
        {
            return;
        }

        // The countdown starts at 0, so the first move fires on the first frame after enabling.
        CurMoveInterval -= Tool.deltaTime;
        if (CurMoveInterval <= 0)
        {
            if (CurMoveI < _Moves.Length)
            {
                if (TargetRigidbody)
                {
                    // Gravity is off from the first move and back on at the last, so the target
                    // floats in between; with a single move it is back on at once.
                    if (CurMoveI == 0)
                    {
                        TargetRigidbody.useGravity = false;
                    }
                    if (CurMoveI == _Moves.Length - 1) //最后一个
                    {
                        TargetRigidbody.useGravity = true;
                    }
                }

                // After a yoyo move the base is not refreshed, so the next offset is taken from
                // where that move began rather than from its mid-oscillation position. E.g. base
                // (0,0,0), yoyo move (0,1,0), next move (0,0,2): the target is (0,0,2), not
                // (0,0.5,2).
                if (CurMoveI == 0 || !_Moves[CurMoveI - 1].IsLoopYoyo)
                {
                    LastConfirmLocalV3 = TargetTF.localPosition;
                }

                MoveTweener.Kill(false);
                MoveTweener = TargetTF.DOLocalMove(LastConfirmLocalV3 + _Moves[CurMoveI].AddLocalV3, _Moves[CurMoveI].Duration);
                if (_Moves[CurMoveI].IsLoopYoyo)
                {
                    // A loop count of -1 repeats forever, so a yoyo move keeps oscillating until
                    // the next move's Kill stops it.
                    MoveTweener.SetLoops(-1, LoopType.Yoyo);
                }

                CurMoveInterval = _Moves[CurMoveI].NextInterval;
                CurMoveI++;
            }
            else
            {
                // Only the counting stops here; the last tween, looping or not, keeps running.
                isMoved = true;
            }
        }
    }

    void UpdateCheckRotate()
    {
        if (isRotated)
        {
            return;
        }

        CurRotateInterval -= Tool.deltaTime;
        if (CurRotateInterval <= 0)
        {
            if (CurRotateI < _Rotates.Length)
            {
                if (CurRotateI == 0)
                {
                    // The starting rotation is captured at the first step of each enable, so
                    // IsToInitRotate steps restore the rotation from before this run. Rotations
                    // are set at once, not tweened.
                    initLocalRotateV3 = TargetTF.localEulerAngles;
                }


                if (_Rotates[CurRotateI].IsToInitRotate)
                {
                    TargetTF.localEulerAngles = initLocalRotateV3;
                }
                else
                {
                    TargetTF.localEulerAngles = _Rotates[CurRotateI].LocalRotateV3;
                }
                CurRotateInterval = _Rotates[CurRotateI].NextInterval;
                CurRotateI++;
            }
            else
            {
                isRotated = true;
            }
        }
    }

    void UpdateCheckActive()
    {
        for (int i = 0; i < _Active.Length; i++)
        {
            _Active[i].CurActiveInterval -= Tool.deltaTime;
            // An entry's countdown keeps falling after its waves run out, but the index test stops
            // any further calls.
            if (_Active[i].CurActiveInterval <= 0 && _Active[i].CurActiveI < _Active[i]._ActiveWaves.Length)
            {
                switch (_Active[i]._ActiveEnum)
                {
                    case ActiveEnum.BlackCamera:
                        CameraMgr.self.skillCameraOpen(_Active[i]._ActiveWaves[_Active[i].CurActiveI].IsShow);
                        break;
                }

                _Active[i].CurActiveInterval = _Active[i]._ActiveWaves[_Active[i].CurActiveI].NextInterval;
                _Active[i].CurActiveI++;
            }
        }
    }
}
