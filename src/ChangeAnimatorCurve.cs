/*
 * Exposes one inspector-editable AnimationCurve field on its GameObject.
 */
using UnityEngine;

public class ChangeAnimatorCurve : MonoBehaviour
{
    public AnimationCurve animationCurve;//动画速率
}
