/*
 * Exercises the HSV colour shifts on particle materials and on HSVSprite, along with the sprite's
 * tween effects, depth, rendering and particle bursts. Shift reads the four HSV material floats in
 * one tuple for comparison.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SpriteTests : World
{
	static (float, float, float, float) Shift(Material m) => (m.GetFloat("_HueShift"), m.GetFloat("_Sat"), m.GetFloat("_Val"), m.GetFloat("_Alpha"));

	[Fact]
	public void ParticleColoursStartShiftToATargetPingPongAndStop()
	{
		HSVParticleColourController controller = null;
		Material material = null;
		Host.Build(() =>
		{
			var particles = Make("Particles");
			var system = particles.AddComponent<ParticleSystem>();
			material = particles.AddComponent<Renderer>().material;
			material.SetFloat("_Sat", 0.3f);
			material.SetFloat("_Val", 0.6f);
			controller = particles.AddComponent<HSVParticleColourController>();
			controller.particleSystems = new[] { system };
			controller.useStart_Hue = true;
			controller.newStart_Hue = 0.25f;
		});
		// The first frame applies only the start hue of 0.25 and keeps the material's saturation
		// and value.
		Host.Frame();
		Assert.Equal((0.25f, 0.3f, 0.6f, 1f), Shift(material));

		// In ping-pong mode the target is reached at half the duration, 0.5 s, and the start
		// values return by about 1 s.
		controller.ShiftParticleStartMaterial(new HSVMaterial(0.75f, 1, 1, 0.5f), 1, G.MathEasing.types.Linear, true);
		Host.Run(0.5f);
		Assert.Equal(0.75f, material.GetFloat("_HueShift"), 2);
		Assert.Equal(1f, material.GetFloat("_Sat"), 2);
		Host.Run(0.1f);
		Assert.InRange(material.GetFloat("_Alpha"), 0.5f, 0.75f);
		Host.Run(0.5f);
		Assert.Equal((0.25f, 0.3f, 0.6f, 1f), Shift(material));

		// Without ping-pong, hue moves linearly from 0.25 toward 1, so stopping at 0.5 s leaves
		// about 0.25 + 0.5·0.75 = 0.625. It stays frozen there afterward.
		controller.ShiftParticleStartMaterial(new HSVMaterial(1, 1, 1), 1, G.MathEasing.types.Linear, false);
		Host.Run(0.5f);
		controller.StopShiftMaterial();
		float stoppedAt = material.GetFloat("_HueShift");
		Host.Run(0.6f);
		Assert.InRange(stoppedAt, 0.5f, 0.8f);
		Assert.Equal(stoppedAt, material.GetFloat("_HueShift"));
	}

	[Fact]
	public void SpriteTweensDepthRenderingShiftsAndParticles()
	{
		HSVSprite sprite = null;
		GameObject graphic = null;
		Host.Build(() =>
		{
			var misc = EffectsManager();
			Make("TweenEffectParent", misc).AddComponent<TweenEffectParent>();
			var effects = Make("ChopsquareEffects", GameObject.Find("Manager"));
			effects.AddComponent<PreCreType>();
			var burst = Make("Burst", effects);
			burst.AddComponent<Effect>();
			burst.AddComponent<Renderer>();
			burst.AddComponent<HSVParticleColourController>().particleSystems = new[] { burst.AddComponent<ParticleSystem>() };
			var body = Make("Sprite", null, 1, 3);
			graphic = Make("graphic", body, 0, 0.5f);
			graphic.AddComponent<SpriteRenderer>().material.SetFloat("_HueShift", 0.4f);
			sprite = body.AddComponent<HSVSprite>();
			sprite.offsetZ = 0.5f;
		});
		// The tween wraps the graphic in a TweenEffectParent placed under the sprite.
		sprite.RunTweenEffect(TweenEffects.Bob_Down_Up, 0.4f, false);
		Transform wrapper = graphic.transform.parent;
		Assert.NotNull(wrapper.GetComponent<TweenEffectParent>());
		Assert.Same(sprite.transform, wrapper.parent);
		Host.Run(0.2f);
		// Halfway through the bob the graphic is 0.18 below its rest y of 3.5.
		Assert.Equal(3.32f, graphic.transform.position.y, 3);
		Host.Run(0.3f);
		// Once the tween ends, the graphic is back under the sprite at its old local position, and
		// the wrapper is destroyed.
		Assert.Same(sprite.transform, graphic.transform.parent);
		Assert.Equal(new Vector3(0, 0.5f, 0), graphic.transform.localPosition);
		Assert.True(wrapper == null);
		sprite.RunTweenEffect(TweenEffects.Shake_Small, 0.2f, false);
		Host.Run(0.1f);
		Assert.NotEqual(new Vector3(1, 3.5f, 0), graphic.transform.position);
		Host.Run(0.2f);
		Assert.Equal(new Vector3(1, 3.5f, 0), graphic.transform.position);

		// SetZ uses offsetZ together with the sprite's own depth, so z comes out as 0.635 rather
		// than 0.1.
		sprite.SetZ(0.1f);
		Assert.Equal(0.635f, graphic.transform.position.z, 4);
		sprite.Render(false);
		Assert.False(graphic.activeSelf || sprite.rendered);
		sprite.Render(true);
		// A zero-length shift applies on the next frame.
		sprite.ShiftMaterial(new HSVMaterial(0.9f, 1, 1), 0, G.MathEasing.types.Linear, false);
		Host.Frame();
		Assert.Equal(0.9f, sprite.graphic.material.GetFloat("_HueShift"));

		var particles = new HSVSpriteBase.SpriteParticleEffect("Burst", 0.1f, true, sprite);
		// A second RunEffect within the 0.1 s gap adds nothing, so one burst lives at 0.06 s and a
		// call after 0.12 s adds a second.
		particles.RunEffect(Vector3.zero);
		particles.RunEffect(Vector3.zero);
		Host.Run(0.06f);
		var bursts = Host.Live<HSVParticleColourController>().ToList();
		Assert.Single(bursts);
		Assert.Equal(0.4f, bursts[0].renderer.material.GetFloat("_HueShift"));
		Host.Run(0.06f);
		particles.RunEffect(Vector3.zero);
		Assert.Equal(2, Host.Live<HSVParticleColourController>().Count());

		graphic.GetComponent<SpriteRenderer>().enabled = false;
		// With its renderer off, the sprite counts as off screen and is destroyed within a frame.
		sprite.CleanOffScreen();
		Host.Frame();
		Assert.True(sprite == null);
	}
}
