// Stand-in for UnityEngine.CanvasGroup (engine): keeps its alpha.
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }
}
