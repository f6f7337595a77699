/*
 * Loads scene 0 for its nations, fires rockets from a nation's RocketBase, and steps the host
 * clock to check rocket naming, stage separation, interception and the target's resulting state.
 * Rockets and interceptors are counted as components under the graphics manager's IntroRocket.
 */
using System.Linq;
using Models;
using UnityEngine;
using Xunit;

public class WeaponTests
{
    private static NationModel Nation(string name)
    {
        // The scene load and one 0.1 s frame come before the search so that Shell.Instance.Game
        // holds the alliances; First throws if no nation has the name.
        SceneLoader.LoadScene0();
        Host.Frame(0.1f);
        return Shell.Instance.Game.Alliances.SelectMany(a => a.Nations).First(n => n.Name == name);
    }

    private static T[] InFlight<T>()
    {
        return GraphicsManager.Instance.IntroRocket.GetComponentsInChildren<T>();
    }

    [Fact]
    public void FlaggedRocketDropsItsStageHalfwayAndPutsTheTargetOutOfAction()
    {
        NationModel albion = Nation("Albion");
        NationModel borealia = Shell.Instance.Game.Alliances[1].Nations[0];
        // Passing false here gives an object named with the "Rocket_" prefix, while the second
        // test passes true and gets "AdvancedRocket_".
        albion.RocketBase.FireRocket(borealia.Position, false, Weapon.WeaponType.Cruise, albion, borealia);
        NRocket rocket = InFlight<NRocket>().Single();
        Assert.Equal("Rocket_Cruise", rocket.gameObject.name);
        Assert.Same(albion.Alliance, rocket.alliance);
        // Flagged as often as it has lives, it gets no interceptor from the defender.
        rocket.FlagForInterception();
        Assert.True(rocket.IsFlaggedForInterception);

        // At 1.8 s the stage is still a child of the rocket, and by 2.0 s it is unparented, about
        // halfway through the 3.9 s flight checked below.
        Host.Run(1.8f);
        GameObject stage = GameObject.Find("Stage");
        Assert.Same(rocket.transform, stage.transform.parent);
        Host.Run(0.2f);
        Assert.Null(stage.transform.parent);

        // After 3.9 s in total the rocket is gone, no interceptor ever flew, the target is
        // destroyed, and the separated stage still exists, partly faded.
        Host.Run(1.9f);
        Assert.True(rocket == null);
        Assert.Empty(InFlight<Rocket_Intercept>());
        Assert.Equal(NationState.States.destroyed, borealia.CurrentState);
        Assert.True(stage != null);
        Assert.True(stage.GetComponent<Renderer>().material.color.a < 1f);
    }

    [Fact]
    public void AdvancedRocketTakesTwoInterceptorsAndDummyOnlyFlies()
    {
        NationModel albion = Nation("Albion");
        NationModel borealia = Shell.Instance.Game.Alliances[1].Nations[0];
        borealia.RocketBase.FireRocket(albion.Position, true, Weapon.WeaponType.IRBM, borealia, albion);
        NRocket rocket = InFlight<NRocket>().Single();
        Assert.Equal("AdvancedRocket_IRBM", rocket.gameObject.name);
        // Two lives are why two interceptors are needed before the rocket counts as flagged.
        Assert.Equal(2, rocket.Health);

        // One interceptor launches per 0.1 s frame, and the flag is set only when the second is in
        // flight.
        Host.Frame(0.1f);
        Assert.False(rocket.IsFlaggedForInterception);
        Assert.Single(InFlight<Rocket_Intercept>());
        Host.Frame(0.1f);
        Assert.True(rocket.IsFlaggedForInterception);
        Assert.Equal(2, InFlight<Rocket_Intercept>().Length);
        // After 2 s the first hit leaves health 1, and the next frame the second removes the
        // rocket, so the target stays active.
        Host.Run(2f);
        Assert.Equal(1, rocket.Health);
        Host.Frame(0.1f);
        Assert.True(rocket == null);
        Assert.Empty(InFlight<Rocket_Intercept>());
        Assert.Equal(NationState.States.active, albion.CurrentState);

        // The dummy is only checked to fly for about 3 s and disappear without changing the
        // target's state.
        borealia.RocketBase.FireDummyRocket(albion.Position, 0);
        Assert.Single(InFlight<RocketDummy>());
        Host.Run(3.1f);
        Assert.Empty(InFlight<RocketDummy>());
        Assert.Equal(NationState.States.active, albion.CurrentState);
    }
}
