/*
 * Sets the parent Biont's myTF local rotation step by step from a timed list, each step waiting
 * its nextInterval before the next. A step either applies its own angles or restores the rotation
 * captured at the first step. After the last step's interval, the object deactivates itself;
 * OnEnable rewinds the list so a later enable replays it.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class CtrSkillRotate : MonoBehaviour
{
    public Rotate[] Rotates;
    private int curRotateI;
    private float curRotateInterval;
    private Vector3 initLocalRotateV3;
    protected Biont biont;

    [Serializable]
    public class Rotate
    {
        public Vector3 localRotateV3;
        public bool isToInitRotate;

        public float nextInterval;
    }

    #region 初始化

    private void Awake()
    {
        biont = GetComponentInParent<Biont>();
    }

    private void OnEnable()
    {
        curRotateI = 0;
        curRotateInterval = 0;
    }

    #endregion

    private void SetCheckRotate()
    {
        curRotateInterval -= Tool.deltaTime;
        if (curRotateInterval <= 0)
        {
            if (curRotateI < Rotates.Length)
            {
                if (curRotateI == 0)
                {
                    // The rotation is captured anew at the first step of each enable, so
                    // isToInitRotate returns to the pose from before this run.
                    initLocalRotateV3 = biont.myTF.localEulerAngles;
                }

                if (Rotates[curRotateI].isToInitRotate)
                {
                    biont.myTF.localEulerAngles = initLocalRotateV3;
                }
                else
                {
                    biont.myTF.localEulerAngles = Rotates[curRotateI].localRotateV3;
                }
                curRotateInterval = Rotates[curRotateI].nextInterval;
                curRotateI++;
            }
            else
            {
                // This comes one full nextInterval after the last rotation, not right after it.
                gameObject.SetActive(false);
            }
        }
    }

    private void Update()
    {
        SetCheckRotate();
    }
}
