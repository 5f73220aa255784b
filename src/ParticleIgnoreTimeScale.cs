/*
 * Keeps this ParticleSystem running at real-time speed whenever Time.timeScale is not 1, by
 * stepping it by hand.
 */
using UnityEngine;

public class ParticleIgnoreTimeScale : MonoBehaviour
{

    ParticleSystem myPS;
    private bool curIsSimulate;
    void Awake()
    {
        myPS = GetComponent<ParticleSystem>();
    }
    void Update()
    {
        if (Time.timeScale == 1)
        {
            if (curIsSimulate)
            {
                // Play is called once, on the frame the time scale is back at 1, to resume normal
                // playback.
                myPS.Play();
                curIsSimulate = false;
            }
        }
        else
        {
            curIsSimulate = true;
            myPS.Simulate(Time.unscaledDeltaTime, true, false);
        }
    }
}
