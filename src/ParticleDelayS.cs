/*
 * On Start, records the inspector delay and snapshots the start delay of each ParticleSystem on
 * this object and its active descendants. Zero is stored for transforms without one.
 */
using UnityEngine;

/// <summary>
/// 延迟播放单个粒子
/// </summary>
[ExecuteInEditMode]
public class ParticleDelayS : MonoBehaviour
{
    public float m_delayTime;    //延迟时间
    public bool m_isRecover;    //是否恢复到原状

    /// <summary>
    /// Holds -1 until Start copies m_delayTime into it.
    /// </summary>
    private float m_preDelay = -1;      //上次设置时间
    private Transform[] tran;       //子物体
    private float[] m_originalTime;     //子物体原始延迟时间

    void Start()
    {
        m_preDelay = m_delayTime;
        tran = GetComponentsInChildren<Transform>();
        // Sized to match tran, so each stored delay shares its index with the transform it came
        // from.
        m_originalTime = new float[tran.Length];
        for (int i = 0; i < tran.Length; i++)
        {
            if (tran[i].GetComponent<ParticleSystem>())
            {
                m_originalTime[i] = tran[i].GetComponent<ParticleSystem>().startDelay;
            }
            else
            {
                m_originalTime[i] = 0;
            }
        }
    }

    void Update()
    {
        
    }
}
