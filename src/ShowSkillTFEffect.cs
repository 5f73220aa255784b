/*
 * Activates every transform in TFEffects after delayTm, through Tool.SetCoroutine, once this
 * object is enabled, and deactivates them all at once when it is disabled.
 */
using UnityEngine;

public class ShowSkillTFEffect : MonoBehaviour
{

    public Transform[] TFEffects;
    public float delayTm;
    
    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        Tool.SetCoroutine(this, () =>
        {
            showEffect();
        }, delayTm);
    }

    // Update is called once per frame
    void Update()
    {

    }
    void showEffect()
    {
        for (int i = 0; i < TFEffects.Length; i++)
        {
            TFEffects[i].gameObject.SetActive(true);
        }
    }
    void OnDisable()
    {
        for (int i = 0; i < TFEffects.Length; i++)
        {
            TFEffects[i].gameObject.SetActive(false);
        }
    }

}
