/*
 * SetCheckBlackCamera walks a timed list, passing each entry's isShow to CameraMgr's
 * skillCameraOpen and then waiting that entry's nextInterval. It deactivates the object one
 * interval after the last entry. OnEnable rewinds the list.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class CtrSkillBlackCamera : MonoBehaviour
{
    public BlackCamera[] blackCameras;
    private int curBlackCameraI;
    private float curBlackCameraInterval;

    #region 初始化

    private void Start()
    {
    }

    private void OnEnable()
    {
        curBlackCameraI = 0;
        curBlackCameraInterval = 0;
    }

    #endregion

    private void SetCheckBlackCamera()
    {
        curBlackCameraInterval -= Tool.deltaTime;
        // The interval starts at 0, so the first entry fires on the first call after enabling.
        if (curBlackCameraInterval <= 0)
        {
            if (curBlackCameraI < blackCameras.Length)
            {
                CameraMgr.self.skillCameraOpen(blackCameras[curBlackCameraI].isShow);
                curBlackCameraInterval = blackCameras[curBlackCameraI].nextInterval;
                curBlackCameraI++;
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }

    private void Update()
    {
    }

    [Serializable]
    public class BlackCamera
    {
        public bool isShow;

        public float nextInterval;
    }
}
