using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds its scene as the game's scene is built, and steps it with the stand-in's loop.
public class GameTests {
	GameManager game;
	Player player;
	StringWriter speaker = new StringWriter();

	/// <summary>
	/// xUnit makes a new instance for each test, so this runs before every test, and Clear drops
	/// the objects and the started and touching sets left by the previous one.
	/// </summary>
	public GameTests() {
		Engine.Clear();
		Console.SetOut(speaker);
		game = Place("StartPiece", 0, 0).AddComponent<GameManager>();
		game.playerSpeedRatio = 3.6f;
		game.SlotPosition1 = Place("Lane1", -4.5f, 0).transform;
		game.SlotPosition2 = Place("Lane2", -1.5f, 0).transform;
		game.SlotPosition3 = Place("Lane3", 1.5f, 0).transform;
		game.SlotPosition4 = Place("Lane4", 4.5f, 0).transform;
		game.SlotPosition1.position.y = 0.12f;
		var o = Place("Player", -1.5f, 0);
		o.AddComponent<Collider>();
		player = o.AddComponent<Player>();
		player.PlayerSpeed = 20;
	}

	static GameObject Place(string name, float x, float z) {
		var o = new GameObject(name);
		o.transform.position = new Vector3(x, 0, z);
		return o;
	}

	static Types Thing(string name, Types.TypeEntity kind, float x, float z) {
		var o = Place(name, x, z);
		o.AddComponent<Collider>();
		var thing = o.AddComponent<Types>();
		thing.EntityType = kind;
		// Naming the clip after its object lets a test see which thing made a sound in the
		// captured output.
		thing.sound = new AudioClip { name = name + " sound" };
		return thing;
	}

	static void Steps(int count) {
		for (int i = 0; i < count; i++) Engine.Step();
	}

	[Fact]
	public void CoinAddsScorePlaysAndGoes() {
		Thing("Coin", Types.TypeEntity.Coins, -1.5f, 2).catchScore = 10;
		Thing("Far coin", Types.TypeEntity.Coins, 20, 0);
		// The rock touches the far coin but not the player, and the far coin must stay.
		Place("Rock", 20, 0).AddComponent<Collider>();
		Steps(5);
		// At 0.4 units per step the player reaches z 2 after five steps and touches the coin from
		// the third (z 1.2). The score is 10 plus the 2 units driven, compared to three decimals
		// because the float sums drift.
		Assert.Equal(10 + player.transform.position.z, game.playerScore, 3);
		Assert.Contains("Coin sound", speaker.ToString());
		Assert.NotNull(player.GetComponent<AudioSource>());
		Assert.Null(GameObject.Find("Coin"));
		Assert.NotNull(GameObject.Find("Far coin"));
	}

	[Fact]
	public void CrashStopsPlayerDistanceAndClock() {
		Thing("Car", Types.TypeEntity.Cars, -1.5f, 30).carSlot = 2;
		// The player comes within one unit of the car at z 30 on step 73 (z 29.2). The clock has
		// then counted 73 steps, 1.46 s truncated to 1 s, and counts no more.
		Steps(100);
		Assert.False(player.isAlive);
		Assert.Contains("Car sound", speaker.ToString());
		var z = player.transform.position.z;
		var score = game.playerScore;
		Steps(100);
		Assert.Equal(z, player.transform.position.z);
		Assert.Equal(score, game.playerScore);
		Assert.Equal(0, player.PlayerSpeed);
		Assert.Equal("0:0:1", game.sHour + ":" + game.sMin + ":" + game.sSec);
	}

	[Fact]
	public void CarColourIsRandomOnlyWithTheFlag() {
		var painted = Thing("Painted", Types.TypeEntity.Cars, 10, 0);
		painted.canCarRandomChangeColor = true;
		painted.carMaterial = new Material();
		var plain = Thing("Plain", Types.TypeEntity.Cars, 20, 0);
		plain.carMaterial = new Material { color = new Color(1, 1, 1, 1) };
		Steps(1);
		var c = painted.carMaterial.color;
		Assert.InRange(c.r, 0, 0.9f);
		Assert.InRange(c.g, 0.1f, 0.9f);
		Assert.InRange(c.b, 0, 0.9f);
		Assert.Equal(1, c.a);
		Assert.Equal(new Color(1, 1, 1, 1), plain.carMaterial.color);
	}

	// The same rotation: the dot product of two unit quaternions is ±1 only then.
	static void Same(Quaternion a, Quaternion b) {
		// Absolute value, because q and -q give the same rotation.
		Assert.InRange(Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w), 0.99999f, 1.00001f);
	}

	[Fact]
	public void CoinsSpinAndCarsInLanesThreeAndFourTurn() {
		var coin = Thing("Coin", Types.TypeEntity.Coins, 10, 0);
		coin.transform.rotation = Quaternion.Euler(20, 0, 0);
		var turned = Thing("Turned", Types.TypeEntity.Cars, 20, 0);
		turned.carSlot = 3;
		turned.transform.rotation = Quaternion.Euler(10, 30, 0);
		var straight = Thing("Straight", Types.TypeEntity.Cars, 30, 0);
		straight.carSlot = 1;
		Steps(2);
		// Two degrees after two steps is one degree per step for the coin. The lane-three car is
		// turned once by 180 degrees, from 30 to -150, and then stays.
		Same(Quaternion.Euler(20, 2, 0), coin.transform.rotation);
		Same(Quaternion.Euler(10, -150, 0), turned.transform.rotation);
		Steps(1);
		Same(Quaternion.Euler(20, 3, 0), coin.transform.rotation);
		Same(Quaternion.Euler(10, -150, 0), turned.transform.rotation);
		// Exact equality: a lane-one car is not rotated at all.
		Assert.Equal(Quaternion.Euler(0, 0, 0), straight.transform.rotation);
	}

	[Fact]
	public void TrafficMakesOneCarAheadAndRemovesItOncePassed() {
		// At x 20 the player is more than one unit from every lane, so no car can crash it.
		player.transform.position.x = 20;
		var traffic = Place("Traffic", 0, 0).AddComponent<TrafficGenerator>();
		traffic.respawnDistance = 50;
		traffic.playerDistance = 10;
		// Taken out of the scene, the two templates get no calls and Find sees only the numbered
		// cars.
		traffic.carMesh = new[] { Thing("Sedan", Types.TypeEntity.Cars, 0, 0), Thing("Truck", Types.TypeEntity.Cars, 0, 0) }
			.Select(car => { Engine.Prefab(car.gameObject); return car.transform; }).ToArray();
		var lanes = new[] { game.SlotPosition1, game.SlotPosition2, game.SlotPosition3, game.SlotPosition4 };
		var meshes = new Func<Transform>[] { () => game.SlotMesh1, () => game.SlotMesh2, () => game.SlotMesh3, () => game.SlotMesh4 };
		// Enough cars for each lane to come up; a step draws no lane one time in five.
		for (int n = 1; n <= 30; n++) {
			for (int i = 0; i < 50 && GameObject.Find("car" + n) == null; i++) Engine.Step();
			var car = GameObject.Find("car" + n).GetComponent<Types>();
			// The 1-based index of the lane with the car's x, the same numbering as carSlot.
			int lane = Array.FindIndex(lanes, l => l.position.x == car.transform.position.x) + 1;
			Assert.Equal(lane, car.carSlot);
			Assert.NotNull(meshes[lane - 1]());
			Assert.Equal(0, car.transform.position.y);
			Assert.Equal(player.transform.position.z + 50, car.transform.position.z);
			// A car starts 50 ahead and is passed once the player is more than 10 beyond it: 60
			// units, or 150 steps, with no further car in the meantime.
			while (player.transform.position.z <= car.transform.position.z + 10) {
				Assert.Null(GameObject.Find("car" + (n + 1)));
				Engine.Step();
			}
			Assert.Null(GameObject.Find("car" + n));
			Assert.Null(meshes[lane - 1]());
		}
	}

	[Fact]
	public void LabelsShowDistanceClockAndSpeed() {
		var labels = new[] { "Distance", "Timer", "Speed" }.Select(name => {
			var o = Place(name, 0, 0);
			var stats = o.AddComponent<UIStats>();
			stats.isDistance = name == "Distance";
			stats.isTimer = name == "Timer";
			stats.isSpeed = name == "Speed";
			return o.AddComponent<UILabel>();
		}).ToArray();
		// 3050 live steps are 61 s, shown as 0:1:1, and 20 times 3.6 gives 72.
		Steps(3050);
		Assert.Equal(game.playerScore.ToString("0.000") + " M", labels[0].text);
		Assert.Equal("0:1:1", labels[1].text);
		Assert.Equal("72 Kmh", labels[2].text);
	}
}
