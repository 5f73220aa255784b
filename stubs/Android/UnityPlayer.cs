// Stand-in for Java com.unity3d.player.UnityPlayer: only the current activity, which nothing calls into.
using UnityEngine;

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        public static readonly AndroidJavaObject currentActivity = new AndroidJavaObject();
    }
}
