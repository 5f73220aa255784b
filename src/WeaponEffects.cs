/*
 * Switches a weapon's effect objects on or off, either the material group alone or both groups
 * together, and hides both groups whenever the component is disabled.
 */
using UnityEngine;

public class WeaponEffects : MonoBehaviour
{
    public Transform[] MaterialEffects;
    public Transform[] ParticleEffects;
    /// <summary>
    /// 显示材质特效
    /// </summary>
    /// <param name="IsShow"></param>
    public void ShowMaterialEffects(bool IsShow)
    {
        // Every array entry must be assigned; a null entry throws here.
        for (int i = 0; i < MaterialEffects.Length; i++)
        {
            MaterialEffects[i].gameObject.SetActive(IsShow);
        }
    }
    /// <summary>
    /// 显示全部的特效
    /// </summary>
    /// <param name="IsShow"></param>
    public void ShowAllEffects(bool IsShow)
    {
        for (int i = 0; i < MaterialEffects.Length; i++)
        {
            MaterialEffects[i].gameObject.SetActive(IsShow);
        }
        for (int i = 0; i < ParticleEffects.Length; i++)
        {
            ParticleEffects[i].gameObject.SetActive(IsShow);
        }
    }

    private void OnDisable()
    {
        // After disabling, both groups stay hidden when the component is enabled again, until a
        // Show call turns them on.
        ShowAllEffects(false);
    }
}
