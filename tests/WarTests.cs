/*
 * Tests war-scene behaviour: rock vertex offsets, plateau meshes, far-off explosions, a landing
 * shell and the end trigger. Each test builds a scene inside BuildDay or Host.Build, advances time
 * with Host.Frame or Host.Run, then checks what was recorded through Effects, Played and Shakes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WarTests : Day
{
	[Fact]
	public void VertexOffsetsDependOnlyOnTheVertexAndThePlace()
	{
		RockObject rock = null;
		Host.Build(() =>
		{
			var made = Make("Rock", null, 1, 0, 2);
			made.AddComponent<MeshFilter>().mesh = new Mesh { vertices = new[] { new Vector3(0.5f, 0, 0.25f) } };
			rock = made.AddComponent<RockObject>();
		});
		Host.Frame();
		Vector3 vertex = rock.mesh.vertices[0];
		// Two calls with the same vertex and amount must return the same point, so the offset has
		// no hidden randomness between calls.
		Vector3 once = rock.RandomizeVertice(vertex, 1), again = rock.RandomizeVertice(vertex, 1);
		Assert.Equal(once, again);
		Assert.Equal((vertex.x, vertex.z), (once.x, once.z));
		Assert.NotEqual(0f, once.y);
		// Doubling the second argument doubles the height offset, compared to 5 decimal places.
		Assert.Equal(2 * once.y, rock.RandomizeVertice(vertex, 2).y, 5);
		rock.transform.position = new Vector3(7, 0, 3);
		// Moving the rock to (7, 0, 3) changes the offset, so the world position feeds into it.
		Assert.NotEqual(once.y, rock.RandomizeVertice(vertex, 1).y);

		var plateau = Make("Plateau");
		plateau.AddComponent<MeshFilter>().mesh = new Mesh();
		var plateauObject = plateau.AddComponent<PlateauObject>();
		Host.Frame();
		// A mesh assigned after start must still be in place one frame later.
		var shaped = plateauObject.mesh = new Mesh();
		Host.Frame();
		Assert.Same(shaped, plateauObject.mesh);
	}

	[Fact]
	public void ExplosionsGoOffFarFromThePlayerThenWait()
	{
		BuildDay(() =>
		{
			var explosions = Make("Explosions");
			Make("Near", explosions, 10);
			Make("Far", explosions, 100);
			explosions.AddComponent<ExplosionManager>();
		});
		// Waits up to 50 frames and stops as soon as the first explosion appears.
		for (int frame = 0; frame < 50 && Effects("Explosion").Length == 0; frame++)
			Host.Frame();
		var far = new Vector3(100, 0, 0);
		// Only Far at x 100 gets a blast; Near at x 10 gets none.
		Assert.Equal(new[] { far }, Effects("Explosion"));
		var (clip, at) = Assert.Single(Played());
		Assert.Contains(clip, new[] { "Explosion1", "Explosion2" });
		Assert.Equal(far, at);
		Assert.True(Shakes(0.3f));
		// At 2.1 s there is still one explosion; by 6.6 s there is a second at the same point.
		Host.Run(2.1f);
		Assert.Single(Effects("Explosion"));
		Host.Run(4.5f);
		Assert.Equal(new[] { far, far }, Effects("Explosion"));
	}

	[Fact]
	public void ShellLandsOnceHurtsThePlayerAndGoes()
	{
		GameObject shell = null;
		BuildDay(() =>
		{
			Make("Ground", null, 0, -5).AddComponent<Collider>();
			shell = Make("Shell", null, 0, 5);
			shell.AddComponent<Collider>().isTrigger = true;
			shell.AddComponent<WarShake>();
		});
		Host.Frame();
		Assert.Contains(("JumpOutOfSky", Vector3.zero), Played());
		var landed = new Vector3(0, -4.5f, 0);
		shell.transform.position = landed;
		Host.Frame();
		Assert.Contains(("ImpactGround", Vector3.zero), Played());
		Assert.Equal(new[] { landed }, Effects("GroundImpact"));
		Assert.True(player.health == 8 && player.sitting);
		Assert.True(Shakes(0.2f));
		// Lifting the shell and landing it again must leave health at 8.
		shell.transform.position = Vector3.up * 5;
		Host.Frame();
		shell.transform.position = landed;
		Host.Frame();
		Assert.Equal(8f, player.health);
		Host.Run(1);
		Assert.True(shell == null);
	}

	[Fact]
	public void PlayerReachingTheEndBringsTheLastExplosionAndAfterwar()
	{
		// Registers the afterwar level so the load at the end has a target.
		Host.Register("afterwar", () => { });
		GameObject end = null, stranger = null;
		BuildDay(() =>
		{
			end = Make("End", null, 0, 0, 20);
			end.AddComponent<Collider>().isTrigger = true;
			end.AddComponent<WorldWarEndTrigger>();
			stranger = Make("Stranger", null, 0, 10);
			stranger.AddComponent<Collider>();
		});
		Host.Frame();
		// A collider that is not the player does not set off the trigger.
		stranger.transform.position = end.transform.position;
		Host.Run(1);
		Assert.Empty(Effects("Explosion"));
		player.transform.position = end.transform.position;
		// The blast comes between 0.7 s and 0.8 s after the player enters.
		Host.Run(0.7f);
		Assert.Empty(Effects("Explosion"));
		Host.Run(0.1f);
		var blast = new Vector3(0, -1.5f, 20.5f);
		Assert.Equal(new[] { blast }, Effects("Explosion"));
		Assert.Contains(Played(), p => p.Item1.StartsWith("Explosion") && p.Item2 == blast);
		Assert.True(Shakes(0.5f));
		Assert.InRange(sounds.Battle_BG_S.volume, 0.1f, 0.9f);
		Assert.InRange(sounds.Combat_Loop_S.volume, 0.1f, 0.9f);
		// The level load comes between 0.8 s and 1.4 s after entry.
		Assert.Equal("", Application.loadedLevelName);
		Host.Run(0.6f);
		Assert.Equal("afterwar", Application.loadedLevelName);
	}
}
