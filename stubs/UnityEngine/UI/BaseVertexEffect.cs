// Stand-in for UnityEngine.UI.BaseVertexEffect (old engine name) and UnityEngine.UIVertex: nothing is drawn, so nothing calls ModifyVertices.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }
}

namespace UnityEngine.UI
{
    public abstract class BaseVertexEffect : UIBehaviour
    {
        public abstract void ModifyVertices(List<UIVertex> verts);
    }
}
