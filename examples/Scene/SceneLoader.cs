/*
 * Creates the objects of scene_0 one by one and wires their fields before the next script needs
 * them. Singletons come first, then GraphicsManager with placeholder weapon prefabs, the font
 * data, the player object, and the HUD with its buttons. Small generic helpers make each asset
 * through Host.Asset and attach the wanted component. Button builds the child hierarchy that a
 * HUDButton controller points at.
 */
using System;
using System.Collections.Generic;
using AI;
using Controllers;
using UnityEngine;

/// <summary>
/// Builds scene_0 as the engine would load it: each object a script finds by name is made before
/// that script wakes. Prefabs are blank placeholders carrying the weapon scripts.
/// </summary>
public static class SceneLoader
{
    public static void LoadScene0()
    {
        Host.Clear();
        new GameObject("Analytics").AddComponent<Analytics>();
        new GameObject("Shell").AddComponent<Shell>();

        GraphicsManager graphics = new GameObject("GraphicsManager").AddComponent<GraphicsManager>();
        graphics.IntroRocket = new GameObject("IntroRocket").transform;
        // Basic rockets get one life and advanced rockets get two; every other setting is the
        // same.
        graphics.basicRockets = Rockets("Rocket", 1);
        graphics.advancedRockets = Rockets("AdvancedRocket", 2);
        graphics.dummyRockets = new[] { Prefab<RocketDummy>("DummyRocket").gameObject };
        graphics.InterceptRocket = Prefab<Rocket_Intercept>("InterceptRocket").gameObject;
        Rocket_Intercept advancedIntercept = Prefab<Rocket_Intercept>("AdvancedInterceptRocket");
        // Only the advanced interceptor overrides its speed of 40 and its launch delay of 1
        // second; the basic one keeps its component defaults.
        advancedIntercept.speed = 40f;
        advancedIntercept.launchDelay = 1f;
        graphics.AdvancedInterceptRocket = advancedIntercept.gameObject;
        // Aircraft<T> gives all three aircraft a speed of 35 and only accepts types that derive
        // from StealthBomber.
        graphics.stealthBomber = Aircraft<StealthBomber>("StealthBomber");
        graphics.satellite = Aircraft<Satellite>("Satellite");
        graphics.paratrooper = Aircraft<Paratrooper>("Paratrooper");

        FontSwitcher fonts = new GameObject("FontSwitcher").AddComponent<FontSwitcher>();
        fonts.standardWhite = new tk2dFontData { name = "standardWhite" };
        fonts.standardBlue = new tk2dFontData { name = "standardBlue" };
        fonts.ruWhite = new tk2dFontData { name = "ruWhite" };
        fonts.ruBlue = new tk2dFontData { name = "ruBlue" };

        GameObject player = new GameObject("Player1Control");
        player.AddComponent<PlayerView>();
        player.AddComponent<HumanPlayerController>();

        // Index 0 is the idle sprite, followed by a CanBuild and CanUse pair for each type after
        // NONE in enum order. With six types that gives 13 names: TSAR_CanBuild at 1, TSAR_CanUse
        // at 2, COBALT_CanBuild at 3, and so on.
        List<string> superWeaponSprites = new List<string> { "Superweapon_Idle" };
        foreach (SuperWeaponTypes type in Enum.GetValues(typeof(SuperWeaponTypes)))
        {
            // NONE has no build or use state, so it adds no sprites.
            if (type == SuperWeaponTypes.NONE) continue;
            superWeaponSprites.Add(type + "_CanBuild");
            superWeaponSprites.Add(type + "_CanUse");
        }
        GameObject hud = new GameObject("HUD");
        // Both HUD buttons use the standard white font.
        Button<SuperWeaponController>(hud, "Do_NewSuperWeapon_", superWeaponSprites.ToArray(), fonts.standardWhite);
        Button<HighlightController>(hud, "Do_Highlight_", new[] { "Highlight" }, fonts.standardWhite);
        // HUD.Awake collects the buttons under it, so it comes after them.
        hud.AddComponent<HUD>();
    }

    /// <summary>
    /// Makes one prefab per weapon type from 0 through Cobalt and names each after its type. The
    /// index is cast to Weapon.WeaponType, so the order of the speed table below has to match the
    /// enum.
    /// </summary>
    private static GameObject[] Rockets(string name, int lives)
    {
        GameObject[] rockets = new GameObject[(int)Weapon.WeaponType.Cobalt + 1];
        for (int i = 0; i < rockets.Length; i++)
        {
            NRocket rocket = Prefab<NRocket>(name + "_" + (Weapon.WeaponType)i);
            rocket.lives = lives;
            // Cruise, IRBM, ICBM, TSAR, Stealth, Cobalt: faster than 21 units a second gets
            // through before a basic interceptor leaves its pad.
            rocket.speed = new[] { 8f, 12f, 25f, 25f, 15f, 25f }[i];
            // Each rocket gets a Stage child with a renderer and material. Its fade component is
            // given a material to switch to and an empty list of exhausts.
            GameObject stage = Host.Asset("Stage");
            stage.AddComponent<Renderer>().material = new Material();
            Rocket_fadeintoNothingness fade = stage.AddComponent<Rocket_fadeintoNothingness>();
            fade.newMaterial = new Material();
            fade.exhausts = new ParticleSystem[0];
            stage.transform.parent = rocket.transform;
            rockets[i] = rocket.gameObject;
        }
        return rockets;
    }

    private static GameObject Aircraft<T>(string name) where T : StealthBomber, new()
    {
        T aircraft = Prefab<T>(name);
        aircraft.speed = 35f;
        return aircraft.gameObject;
    }

    /// <summary>
    /// Host.Asset makes the object and the requested component is added to it; the component is
    /// returned, not the object.
    /// </summary>
    private static T Prefab<T>(string name) where T : Component, new()
    {
        return Host.Asset(name).AddComponent<T>();
    }

    /// <summary>
    /// Builds a button under the HUD with three children: a Status text mesh, and a Progress bar
    /// whose Back and Front sliced sprites are both 100 by 10. The controller's references are set
    /// only after AddComponent returns.
    /// </summary>
    private static void Button<T>(GameObject hud, string name, string[] sprites, tk2dFontData font) where T : HUDButton, new()
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = hud.transform;
        tk2dSprite sprite = obj.AddComponent<tk2dSprite>();
        sprite.spriteNames = sprites;
        tk2dTextMesh text = new GameObject(name + "Status").AddComponent<tk2dTextMesh>();
        text.font = font;
        text.transform.parent = obj.transform;

        ProgressbarMenu bar = new GameObject(name + "Progress").AddComponent<ProgressbarMenu>();
        bar.transform.parent = obj.transform;
        bar.back = Part<tk2dSlicedSprite>(bar.gameObject, "Back");
        bar.front = Part<tk2dSlicedSprite>(bar.gameObject, "Front");
        bar.back.dimensions = bar.front.dimensions = new Vector2(100f, 10f);

        T controller = obj.AddComponent<T>();
        controller.button = sprite;
        controller.statusText = text;
        controller.progressbar = bar;
    }

    /// <summary>
    /// Adds a Renderer to the child before the component, so the component's object already has
    /// one.
    /// </summary>
    private static T Part<T>(GameObject parent, string name) where T : Component, new()
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent.transform;
        obj.AddComponent<Renderer>();
        return obj.AddComponent<T>();
    }
}
