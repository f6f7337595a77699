/*
 * Checks that the static AnalyticsCommon helpers record one payload per hit in Analytics.gua.sent
 * once a session is started on a scene that holds an Analytics component. It also checks that
 * nothing is recorded, and nothing throws, when analytics is disabled or the component is absent.
 * Each test starts with Host.Clear so hits and components from earlier tests don't carry over.
 */
using CydaNix;
using UnityEngine;
using Xunit;

public class AnalyticsCommonTests
{
    [Fact]
    public void HitsCarryTheirPayloads()
    {
        Host.Clear();
        new GameObject("Analytics").AddComponent<Analytics>();
        // startSession is called after the Analytics component exists; the second test shows that
        // without one, Analytics.gua stays null.
        AnalyticsCommon.startSession("key");

        AnalyticsCommon.GUAEventHit(AnalyticsCommon.GUA_EV_GAME_START);
        AnalyticsCommon.GUAEventHit(AnalyticsCommon.GUA_EV_GAME_OVER_WON);
        AnalyticsCommon.GUAScreenHit(AnalyticsCommon.GUA_SCREEN_GAME);
        AnalyticsCommon.GUASocialHit(AnalyticsCommon.GUA_SMI_TWITTER_STATUS, "hi");
        // With no text given, the payload's st value is "%target%" percent-encoded, the same
        // placeholder the Twitter constant holds at index 2.
        AnalyticsCommon.GUASocialHit(AnalyticsCommon.GUA_SMI_FB_STATUS);
        AnalyticsCommon.GUACustomDimPlayerAlliance(AnalyticsCommon.GUA_CUST_DIM_PLAYER_ALLIANCE, "East");
        AnalyticsCommon.GUACustomMetCPUEnemies(AnalyticsCommon.GUA_CUST_MET_ENEMIES, 2);

        Assert.Equal(new[]
        {
            "v=1&t=event&ec=Game&ea=Start&ev=-1",
            "v=1&t=event&ec=Game&ea=GameOver&el=Won&ev=-1",
            "v=1&t=screenview&cd=Game_2a",
            "v=1&t=social&sn=Twitter&sa=Tweet&st=hi",
            "v=1&t=social&sn=Facebook&sa=Share&st=%25target%25",
            "v=1&t=screenview&cd1=East&cd=fakeScreenCustDim",
            "v=1&t=screenview&cm1=2&cd=fakeScreenCustMet"
        }, Analytics.gua.sent);
        // GUA_EV_GAME_START holds just two entries, so its payload has ec and ea but no el field,
        // unlike the GameOver event.
        Assert.Equal(2, AnalyticsCommon.GUA_EV_GAME_START.Length);
        Assert.Equal("%target%", AnalyticsCommon.GUA_SMI_TWITTER_STATUS[2]);
    }

    [Fact]
    public void DisabledOrMissingAnalyticsSendsNothing()
    {
        Host.Clear();
        new GameObject("Analytics").AddComponent<Analytics>();
        AnalyticsCommon.startSession("key");
        // Disabling after startSession suppresses the hits sent afterwards, the custom dimension
        // and metric ones included.
        Analytics.gua.analyticsDisabled = true;
        AnalyticsCommon.GUACustomDimPlayerAlliance(AnalyticsCommon.GUA_CUST_DIM_PLAYER_ALLIANCE, "East");
        AnalyticsCommon.GUACustomMetCPUEnemies(AnalyticsCommon.GUA_CUST_MET_ENEMIES, 2);
        Assert.Empty(Analytics.gua.sent);

        Host.Clear();
        AnalyticsCommon.startSession("key");
        // With no Analytics component in the cleared scene, startSession leaves gua null, and the
        // calls below must return without throwing.
        Assert.Null(Analytics.gua);
        AnalyticsCommon.GUAEventHit(AnalyticsCommon.GUA_EV_GAME_START);
        AnalyticsCommon.GUACustomDimPlayerAlliance(AnalyticsCommon.GUA_CUST_DIM_PLAYER_ALLIANCE, "East");
    }
}
