// Stand-in for DG.Tweening.ShortcutExtensions (DOTween): the DOxxx shortcuts on transforms, UI graphics and the camera.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static float Lerp(float a, float b, float x)
        {
            return a + (b - a) * x;
        }

        public static Tweener DOMove(this Transform t, Vector3 to, float duration)
        {
            return new Tweener(t, duration, () => { Vector3 from = t.position; return x => t.position = Vector3.Lerp(from, to, x); });
        }

        public static Tweener DOMoveY(this Transform t, float to, float duration)
        {
            return new Tweener(t, duration, () =>
            {
                float from = t.position.y;
                return x => { Vector3 p = t.position; p.y = Lerp(from, to, x); t.position = p; };
            });
        }

        public static Tweener DOMoveZ(this Transform t, float to, float duration)
        {
            return new Tweener(t, duration, () =>
            {
                float from = t.position.z;
                return x => { Vector3 p = t.position; p.z = Lerp(from, to, x); t.position = p; };
            });
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 to, float duration)
        {
            return new Tweener(t, duration, () => { Vector3 from = t.localPosition; return x => t.localPosition = Vector3.Lerp(from, to, x); });
        }

        public static Tweener DOLocalMoveX(this Transform t, float to, float duration)
        {
            return new Tweener(t, duration, () =>
            {
                float from = t.localPosition.x;
                return x => { Vector3 p = t.localPosition; p.x = Lerp(from, to, x); t.localPosition = p; };
            });
        }

        public static Tweener DOLocalMoveY(this Transform t, float to, float duration)
        {
            return new Tweener(t, duration, () =>
            {
                float from = t.localPosition.y;
                return x => { Vector3 p = t.localPosition; p.y = Lerp(from, to, x); t.localPosition = p; };
            });
        }

        /// <summary>
        /// snapping is ignored here, unlike DOTween, which rounds the values to whole numbers when
        /// it is true.
        /// </summary>
        public static Tweener DOAnchorPos3D(this RectTransform t, Vector3 to, float duration, bool snapping = false)
        {
            return new Tweener(t, duration, () => { Vector3 from = t.anchoredPosition3D; return x => t.anchoredPosition3D = Vector3.Lerp(from, to, x); });
        }

        public static Tweener DOScale(this Transform t, Vector3 to, float duration)
        {
            return new Tweener(t, duration, () => { Vector3 from = t.localScale; return x => t.localScale = Vector3.Lerp(from, to, x); });
        }

        // 走最短的角度
        public static Tweener DORotate(this Transform t, Vector3 to, float duration)
        {
            return new Tweener(t, duration, () =>
            {
                Vector3 from = t.eulerAngles, d = to - from;
                d = new Vector3(Wrap(d.x), Wrap(d.y), Wrap(d.z));
                return x => t.eulerAngles = from + d * x;
            });
        }

        static float Wrap(float a)
        {
            return a - 360 * System.MathF.Round(a / 360);
        }

        // 从当前位置起，匀速走过各点
        public static Tweener DOLocalPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear)
        {
            return new Tweener(t, duration, () =>
            {
                List<Vector3> pts = new List<Vector3>(path);
                pts.Insert(0, t.localPosition);
                float total = 0;
                for (int i = 1; i < pts.Count; i++) total += Vector3.Distance(pts[i - 1], pts[i]);
                return x =>
                {
                    float s = x * total;
                    for (int i = 1; i < pts.Count; i++)
                    {
                        float len = Vector3.Distance(pts[i - 1], pts[i]);
                        if (s <= len || i == pts.Count - 1)
                        {
                            t.localPosition = Vector3.Lerp(pts[i - 1], pts[i], len > 0 ? s / len : 1);
                            return;
                        }
                        s -= len;
                    }
                };
            });
        }

        public static Tweener DOColor(this Graphic g, Color to, float duration)
        {
            return new Tweener(g, duration, () => { Color from = g.color; return x => g.color = Color.Lerp(from, to, x); });
        }

        // 抖动渐弱，结束时回到原位
        public static Tweener DOShakePosition(this Camera cam, float duration, Vector3 strength, int vibrato = 10, float randomness = 90)
        {
            // vibrato and randomness are ignored here: each frame takes a fresh random offset
            // scaled by strength and the time left, unlike DOTween, where vibrato sets how often
            // it shakes.
            Transform t = cam.transform;
            return new Tweener(cam, duration, () =>
            {
                Vector3 from = t.position;
                return x =>
                {
                    Vector3 r = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
                    t.position = from + Vector3.Scale(r, strength) * (1 - x);
                };
            });
        }

        public static void DOKill(this Component target)
        {
            Tweener.KillTarget(target);
        }
    }
}
