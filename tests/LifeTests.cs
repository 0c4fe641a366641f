/*
 * Checks LifeObject, EggsPlate and WorkManager on a full day scene from BuildDay. The tests call
 * OnInteract, OnShot and Reset directly and read the shared counters on G afterward.
 */
using UnityEngine;
using Xunit;

public class LifeTests : Day
{
	/// <summary>
	/// Every thing gets a renderer and a Rigidbody without gravity, so it stays where it was made
	/// until a shot turns gravity on.
	/// </summary>
	static T Thing<T>(string name, float x = 0) where T : LifeObject, new()
	{
		var made = Make(name, null, x);
		made.AddComponent<Renderer>();
		made.AddComponent<Rigidbody>().useGravity = false;
		return made.AddComponent<T>();
	}

	[Fact]
	public void LifeObjectsCountUsesPayRingAndDieWhenShot()
	{
		LifeObject lunch = null, money = null, alarm = null, vase = null, cup = null;
		GameObject flowers = null, wall = null;
		TextMesh speech = null;
		BuildDay(() =>
		{
			lunch = Thing<LifeObject>("Office_Lunch", 3);
			lunch.prompts = new[] { "a", "b", "c" };
			lunch.resetPos = true;
			speech = Make("Speech", lunch.gameObject).AddComponent<TextMesh>();
			speech.color = new Color(1, 1, 1, 0);
			money = Thing<LifeObject>("Money", 5);
			money.onInteractGiveMoney = true;
			money.prompts = new[] { "a", "b" };
			alarm = Thing<LifeObject>("ALARM", 7);
			Make("ALARMButton", alarm.gameObject);
			cup = Thing<LifeObject>("Cup", 9);
			flowers = Make("Flowers");
			vase = Thing<LifeObject>("Vase", 11);
			vase.onShootGetGravity = true;
			vase.letPlayerWalkAtState = 2;
			vase.disableOnShot = new[] { flowers };
			vase.deadOnShot = new[] { cup };
		});
		Host.Frame();
		// The speech bubble shows while nothing stands between the player at the origin and the
		// lunch at x 3.
		Assert.Equal(1f, speech.color.a);
		// A wall at x 1.5, between the player and the lunch, hides the bubble on the next frame.
		wall = Make("Wall", null, 1.5f);
		wall.AddComponent<Collider>();
		Host.Frame();
		Assert.Equal(0f, speech.color.a);

		// One use moves the lunch to state 1, adds 0.05 happiness and spawns one Lovely1 effect.
		// It also freezes time and shakes the camera.
		lunch.OnInteract();
		Assert.Equal(1, lunch.state);
		Assert.Equal(0.05f, G.mackenzie_happinessLevel, 4);
		Assert.Single(Effects("Lovely1"));
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Shakes(0.2f));
		money.OnInteract();
		// The first use pays nothing. The money arrives by the third use, one unit in total.
		Assert.Equal(0, G.money);
		money.OnInteract();
		money.OnInteract();
		Assert.Equal(1, G.money);
		alarm.OnInteract();
		// Using the alarm presses its button down, and the alarm loop stops within 1.1 s.
		Assert.Equal(-0.09731f, alarm.transform.FindChild("ALARMButton").localPosition.y, 5);
		Host.Run(1.1f);
		Assert.False(sounds.Alarm_Loop_S.isPlaying);

		player.sitting = true;
		// The shot comes from one unit to the left, so the vase is pushed toward +x.
		vase.OnShot(vase.transform.position - Vector3.right);
		Assert.True(vase.dead && cup.dead && vase.rigidbody.useGravity);
		Assert.True(vase.rigidbody.velocity.x > 0);
		Assert.Equal("pallet_bw", vase.renderer.material.mainTexture.name);
		Assert.False(flowers.activeSelf || player.sitting);
		Assert.Contains(("StuffHit", vase.transform.position), Played());

		// Only the lunch has resetPos, so Reset returns it to x 3 from where it was moved.
		lunch.transform.position = Vector3.up;
		lunch.Reset();
		vase.Reset();
		Assert.Equal(new Vector3(3, 0, 0), lunch.transform.position);
		Assert.Equal(new Vector3(5.9696f, -60.0000f, -2.3835f), vase.transform.position);
	}

	[Fact]
	public void EggsFollowHappinessAndAShotPlateSaddensAndRevives()
	{
		EggsPlate plate = null;
		LifeObject mackenzie = null;
		GameObject steam = null, normal = null, love = null;
		BuildDay(() =>
		{
			mackenzie = Thing<LifeObject>("Mackenzie", 5);
			Make("Life").AddComponent<LifeManager>().mackenzie = mackenzie;
			plate = Thing<EggsPlate>("Kitchen_Plate");
			plate.Eggs_Normal = normal = Make("Normal", plate.gameObject);
			plate.Eggs_Love = love = Make("Love", plate.gameObject);
			for (int egg = 0; egg < 3; egg++)
			{
				Make("Egg", normal);
				Make("Egg", love);
			}
			plate.disableOnShot = new[] { steam = Make("Steam") };
		});
		Host.Frame();
		// A happiness of 2 shows the love eggs, while 1.95 shows the normal ones, so the switch
		// lies between those values.
		G.mackenzie_happinessLevel = 2;
		plate.Reset();
		Assert.True(love.activeSelf && !normal.activeSelf);
		// A use hides the first egg and leaves the second visible.
		plate.OnInteract();
		Assert.False(love.transform.GetChild(0).gameObject.activeSelf);
		Assert.True(love.transform.GetChild(1).gameObject.activeSelf);

		G.mackenzie_happinessLevel = 1.95f;
		plate.Reset();
		Assert.True(normal.activeSelf && !love.activeSelf);
		// Shooting the plate takes one whole point of happiness, 1.95 down to 0.95. It also spawns
		// a SadExplode effect and plays PlateBreak at the plate.
		plate.OnShot(plate.transform.position - Vector3.right);
		Assert.True(plate.dead);
		Assert.Equal(0.95f, G.mackenzie_happinessLevel, 4);
		Assert.Single(Effects("SadExplode"));
		Assert.Contains(("PlateBreak", plate.transform.position), Played());

		plate.Reset();
		Assert.False(plate.dead);
		Assert.True(steam.activeSelf && normal.activeSelf);
		Assert.Equal("pallet", plate.renderer.material.mainTexture.name);
		plate.OnShot(plate.transform.position);
		mackenzie.dead = true;
		player.sitting = true;
		// With Mackenzie dead, Reset leaves the plate dead in state 3 and stands the player up.
		plate.Reset();
		Assert.True(plate.dead && !player.sitting);
		Assert.Equal(3, plate.state);
	}

	[Fact]
	public void WorkDoneStandsThePlayerUpAndCashShowsTheMoney()
	{
		WorkManager desk = null;
		LifeObject paper = null, phone = null;
		GameObject[] cash = null;
		GameObject empty = null;
		BuildDay(() =>
		{
			paper = Thing<LifeObject>("Paper", 2);
			phone = Thing<LifeObject>("Phone", 4);
			desk = Thing<WorkManager>("Desk", 6);
			desk.work = new[] { paper, phone };
			desk.cash = cash = new[] { Make("Cash1"), Make("Cash2"), Make("Cash3") };
			desk.nocash = new[] { empty = Make("NoCash") };
		});
		// With money at 2, the first two of the three cash objects show and the no-cash object is
		// hidden.
		G.money = 2;
		sounds.Office_BG_S.volume = 0;
		Host.Frame();
		Assert.Same(desk, G.workManager);
		Assert.False(empty.activeSelf);
		Assert.Equal(new[] { true, true, false }, System.Array.ConvertAll(cash, c => c.activeSelf));

		player.sitting = true;
		// Reset while sitting brings the office music back up from 0 over the following half
		// second.
		desk.Reset();
		Host.Run(0.5f);
		Assert.InRange(sounds.Office_BG_S.volume, 0.2f, 0.9f);
		paper.OnInteract();
		Host.Run(0.2f);
		Assert.True(player.sitting);
		// A work item counts as done when it is used or shot. Once both are done, the player
		// stands.
		phone.OnShot(phone.transform.position);
		Host.Run(0.2f);
		Assert.False(player.sitting);
	}
}
