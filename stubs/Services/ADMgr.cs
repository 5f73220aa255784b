// Stand-in for the ad SDK manager ADMgr: no ad is ever available, so videos grant nothing.
using System;

public static class ADMgr
{
    public static void ShowThirdAdView(Enum pos) { }

    public static bool GetCanShowDomobVideo() { return false; }

    public static void ShowVideo(int pos, Action succeedAction, Action loseAction = null) { }
}
