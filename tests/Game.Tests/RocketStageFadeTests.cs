/*
 * Steps one Rocket_fadeintoNothingness with the host clock and checks that the stage does not move
 * before StartDetach, then drifts at the given velocity, takes newMaterial's color with alpha
 * falling over fadetime, and is destroyed once fadetime has passed.
 */
using UnityEngine;
using Xunit;

public class RocketStageFadeTests
{
    [Fact]
    public void StageDriftsFadesAndGoesAfterStartDetach()
    {
        Host.Clear();
        GameObject stage = new GameObject("Stage");
        stage.AddComponent<Renderer>().material = new Material();
        Rocket_fadeintoNothingness fade = stage.AddComponent<Rocket_fadeintoNothingness>();
        fade.fadetime = 2f;
        fade.newMaterial = new Material { color = new Color(1f, 0f, 0f, 1f) };
        fade.exhausts = new[] { new GameObject("Exhaust").AddComponent<ParticleSystem>() };
        fade.detachsound = stage.AddComponent<AudioSource>();

        Host.Run(1f);
        Assert.Equal(0f, stage.transform.position.sqrMagnitude);

        fade.StartDetach(new Vector3(2f, 0f, 0f));
        Assert.False(fade.exhausts[0].isPlaying);
        Assert.True(fade.detachsound.isPlaying);
        Host.Run(1f);
        Color color = stage.GetComponent<Renderer>().material.color;
        // At the passed velocity of 2 units per second, one simulated second should put the stage
        // near x = 2.
        Assert.InRange(stage.transform.position.x, 1.9f, 2.1f);
        Assert.Equal(1f, color.r);
        Assert.Equal(0f, color.g);
        // Alpha near 0.5 means 1 s of the 2 s fadetime has gone; newMaterial itself must stay
        // opaque.
        Assert.InRange(color.a, 0.45f, 0.55f);
        Assert.Equal(1f, fade.newMaterial.color.a);

        Host.Run(1.2f);
        // Another 1.2 s brings the total to 2.2 s, past fadetime; the Unity null comparison is
        // true for a destroyed object.
        Assert.True(stage == null);
        Assert.Null(GameObject.Find("Stage"));
    }
}
