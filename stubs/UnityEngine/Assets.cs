// Stand-in for the engine's assets (engine): Sprite, Texture, Material, AudioClip, AnimationCurve; they only carry values.
namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public struct Keyframe
    {
        public float time, value;
    }

    public class AnimationCurve
    {
        public Keyframe[] keys = new Keyframe[0];

        // straight lines between the keys
        public float Evaluate(float t)
        {
            if (keys.Length == 0) return 0;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (t <= keys[i].time)
                    return Mathf.Lerp(keys[i - 1].value, keys[i].value, (t - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
            return keys[keys.Length - 1].value;
        }
    }
}
