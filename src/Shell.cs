using System;
using System.Collections;
using CydaNix;
using Models;
using UnityEngine;

/// <summary>
/// The start of the game scene: it makes the Game, starts the HUD and runs the game each frame.
/// </summary>
public class Shell : MonoBehaviour
{
    private static Shell _instance;
    public static Shell Instance
    {
        get { return _instance; }
    }

    public Game Game;

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        AnalyticsCommon.startSession(string.Empty);
        Game = new Game();
        Game.Setup();
        AnalyticsCommon.GUAEventHit(AnalyticsCommon.GUA_EV_GAME_START);
        AnalyticsCommon.GUACustomDimPlayerAlliance(AnalyticsCommon.GUA_CUST_DIM_PLAYER_ALLIANCE, Game.GetPlayerAlliance().Name);
        AnalyticsCommon.GUACustomMetCPUEnemies(AnalyticsCommon.GUA_CUST_MET_ENEMIES, Game.Alliances.Count - 1);
        HUD.Instance.InitAndStart();
    }

    void Update()
    {
        Game.Update(Time.deltaTime);
    }

    /// <summary>
    /// Calls the action after that many seconds of game time.
    /// </summary>
    public void CallDelayed(Action action, float seconds)
    {
        StartCoroutine(Delayed(action, seconds));
    }

    private IEnumerator Delayed(Action action, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }
}
