using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartButtonOpensHeroSelect()
    {
        Game.Start();
        Game.Click("UiMgr/Canvas/startPanel/StartBtn/0");
        EngineHost.Wait(1);
        Assert.True(UiMgr.Self.roleSelectPanel.gameObject.activeSelf);
        Assert.False(UiMgr.Self.startPanel.gameObject.activeSelf);
    }
}
