// The engine's part of the game: builds in code the scene that the engine would load, then runs the
// engine's loop for up to 60 s of game time and prints what the labels show and the cars on the road.
using System;
using System.Linq;
using UnityEngine;

static class Program {
	static GameObject Place(string name, float x, float y, float z) {
		var o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	static Types Thing(GameObject o, Types.TypeEntity kind, string sound) {
		o.AddComponent<Collider>();
		var thing = o.AddComponent<Types>();
		thing.EntityType = kind;
		thing.sound = new AudioClip { name = sound };
		return thing;
	}

	static void Main() {
		var game = Place("StartPiece", 0, 0, 0).AddComponent<GameManager>();
		game.playerSpeedRatio = 3.6f;
		game.SlotPosition1 = Place("Lane1", -4.5f, 0.12f, 0).transform;
		game.SlotPosition2 = Place("Lane2", -1.5f, 0.12f, 0).transform;
		game.SlotPosition3 = Place("Lane3", 1.5f, 0.12f, 0).transform;
		game.SlotPosition4 = Place("Lane4", 4.5f, 0.12f, 0).transform;

		var playerObject = Place("Player", -1.5f, 0, 0);
		playerObject.AddComponent<Collider>();
		var player = playerObject.AddComponent<Player>();
		player.PlayerSpeed = 20;

		var traffic = Place("Traffic", 0, 0, 0).AddComponent<TrafficGenerator>();
		traffic.respawnDistance = 50;
		traffic.playerDistance = 10;
		traffic.carMesh = new[] { "Sedan", "Truck" }.Select(name => {
			var car = Thing(new GameObject(name), Types.TypeEntity.Cars, "crash");
			car.canCarRandomChangeColor = true;
			car.carMaterial = new Material();
			Engine.Prefab(car.gameObject);
			return car.transform;
		}).ToArray();

		for (int z = 10; z <= 40; z += 10) Thing(Place("Coin", -1.5f, 0, z), Types.TypeEntity.Coins, "coin").catchScore = 10;

		var labels = new[] { "Distance", "Timer", "Speed" }.Select(name => {
			var o = new GameObject(name);
			var stats = o.AddComponent<UIStats>();
			stats.isDistance = name == "Distance";
			stats.isTimer = name == "Timer";
			stats.isSpeed = name == "Speed";
			return o.AddComponent<UILabel>();
		}).ToArray();

		// After a crash the run goes on for two seconds, to show that everything stands still.
		for (int step = 1, end = 3000; step <= end; step++) {
			Engine.Step();
			if (!player.isAlive && end > step + 100) end = step + 100;
			if (step % 50 == 0 || step == end) {
				var cars = GameObject.FindObjectsOfType(typeof(Types)).Cast<Types>().Where(t => t.EntityType == Types.TypeEntity.Cars);
				Console.WriteLine(string.Join(" | ", labels.Select(l => l.text)) + " | cars: "
					+ string.Join(", ", cars.Select(c => c.name + " (" + c.transform.position.x + ", " + c.transform.position.z + ")")));
			}
		}
	}
}
