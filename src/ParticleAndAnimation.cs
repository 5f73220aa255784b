/*
 * Restarts every ParticleSystem and legacy Animation under this object, in either looping or
 * one-shot mode. Start uses one-shot mode, and both modes can also be triggered from the inspector
 * context menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParticleAndAnimation : MonoBehaviour
{

    void Start()
    {
        PlayOnce();
    }

    [ContextMenu("Play Loop")]
    public void PlayLoop()
    {
        // Passing true also collects components on inactive children, so their loop flags are
        // changed as well.
        ParticleSystem[] pars = GetComponentsInChildren<ParticleSystem>(true);
        for (int i = 0; i < pars.Length; ++i)
        {
            pars[i].loop = true;
            pars[i].Play();
        }
        Animation[] anis = GetComponentsInChildren<Animation>(true);
        for (int i = 0; i < anis.Length; ++i)
        {
            // The wrap mode is set before Play, so the restarted animation uses the looping mode.
            anis[i].wrapMode = WrapMode.Loop;
            anis[i].Play();
        }
    }

    [ContextMenu("Play Once")]
    public void PlayOnce()
    {
        ParticleSystem[] pars = GetComponentsInChildren<ParticleSystem>(true);
        for (int i = 0; i < pars.Length; ++i)
        {
            pars[i].loop = false;
            pars[i].Play();
        }
        Animation[] anis = GetComponentsInChildren<Animation>(true);
        for (int i = 0; i < anis.Length; ++i)
        {
            anis[i].wrapMode = WrapMode.Once;
            anis[i].Play();
        }
    }
}
