// Stand-in for UnityEngine.UI.InputField (engine): keeps the text typed.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : UIBehaviour
    {
        public string text = "";
    }
}
