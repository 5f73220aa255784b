using UnityEngine;

/// <summary>
/// Rescales child particle systems when the world scale changes, using only the x axis.
/// </summary>
public class ParticleAutoScaler : MonoBehaviour
{
    private Transform thisTF;
    private Vector3 lastLossyScale;

    void Awake()
    {
        thisTF = transform;
        lastLossyScale = thisTF.lossyScale;
    }
    

    void Update()
    {
        if (lastLossyScale != thisTF.lossyScale && thisTF.lossyScale.x != 0)
        {
            // The factor is relative to the previous scale, so changes compound. Going from 1 to 2
            // gives a factor of 2, then going from 2 to 1 gives 0.5. A zero x scale is skipped, so
            // the next factor is taken from the last scale before it.
            SetScaleParticleSystems(thisTF.lossyScale.x / lastLossyScale.x);
            lastLossyScale = thisTF.lossyScale;
        }
    }
    private void SetScaleParticleSystems(float scaleFactor)
    {
        // Passing true includes inactive children.
        ParticleSystem[] particleSystems = GetComponentsInChildren<ParticleSystem>(true);
        for (int i = 0; i < particleSystems.Length; i++)
        {
            particleSystems[i].startSpeed *= scaleFactor;
            particleSystems[i].startSize *= scaleFactor;
            particleSystems[i].gravityModifier *= scaleFactor;
        }
    }

}
