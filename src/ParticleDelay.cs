/*
 * Copies the inspector delay into a private field on Start, in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
/// <summary>
/// 延迟播放粒子.
/// </summary>
public class ParticleDelay : MonoBehaviour
{
    public float m_delayTime;
    private float m_preDelay = -1;

    void Start()
    {
        m_preDelay = m_delayTime;
    }

    void Update()
    {
        
    }
}
