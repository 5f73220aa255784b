/*
 * The last instance to wake is kept in self; SetChangeRendersDepth gives every renderer the
 * panel's sibling index plus one as its sorting order, e.g. index 2 gives 3.
 */
using UnityEngine;

/// <summary>
/// 让UI上的模型、特效显示在所属界面上：界面在兄弟中越靠后，渲染顺序越大
/// </summary>
public class UiDepth : MonoBehaviour
{
    public static UiDepth self;

    void Awake()
    {
        self = this;
    }

    public void SetChangeRendersDepth(RectTransform panelRTF, Renderer[] renders)
    {
        int order = panelRTF.GetSiblingIndex() + 1;
        for (int i = 0; i < renders.Length; i++)
        {
            renders[i].sortingOrder = order;
        }
    }
}
