/*
 * Vertex effect that colours a UI graphic, such as text, with a vertical gradient from bottomColor
 * at its lowest vertex to topColor at its highest.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

// 此文件用于实现字体的渐变颜色

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseVertexEffect
{
    [SerializeField]
    private Color32 topColor = Color.white;
    [SerializeField]
    private Color32 bottomColor = Color.black;

    public override void ModifyVertices(List<UIVertex> vertexList)
    {
        if (!IsActive())
            return;

        // Each vertex gets its blend factor from its height within the whole graphic, not per
        // glyph. With bottomY 0 and topY 20, a vertex at y 5 gets 0.25, a quarter of the way from
        // bottomColor to topColor.
        int count = vertexList.Count;
        if (count > 0)
        { //计算最上，最下顶点坐标
            float bottomY, topY; int i;
            bottomY = topY = vertexList[0].position.y;
            for (i = 1; i < count; ++i)
            {
                float y = vertexList[i].position.y;
                if (y > topY) { topY = y; }
                else if (y < bottomY) { bottomY = y; }
            }
            // This is 0 when all vertices share one y; every vertex then takes bottomColor.
            float uiElementHeight = topY - bottomY;
            for (i = 0; i < count; i++)
            {
                UIVertex uiVertex = vertexList[i];
                uiVertex.color = Color32.Lerp(bottomColor, topColor, uiElementHeight > 0 ? (uiVertex.position.y - bottomY) / uiElementHeight : 0);
                vertexList[i] = uiVertex;
            }
        }
    }
}
