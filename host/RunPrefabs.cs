// The run's prefabs: road pieces, zombies and their dead bodies, the pooled effects ("carExplode",
// "rotateEffect 1"), the flying nos and saw pickups with the saw they add, the gun sight's "line".
using System.Linq;
using UnityEngine;

public static partial class World
{
	static Transform[] roadPieces;
	static Transform flatPiece;
	static GameObject dust;
	/// <summary>The run's prefabs the Game scene wires into its pools, BgCtrl and the worm.</summary>
	static GameObject[] zombies, pickups;
	static GameObject carExplode, rotateEffect, wormBlood, stain;

	/// <summary>Road pieces shared by both road scenes (the skin tells them apart): two flat ones and a
	/// hill the car climbs and flies off, and the flat piece scene changes stretch.</summary>
	static void BuildRoads()
	{
		roadPieces = new[] { RoadPiece("road1", 40, 0), RoadPiece("road2", 60, 0), RoadPiece("road3", 40, 10) };
		flatPiece = RoadPiece("flat", 10, 0);
		dust = Obj("dust");
		dust.AddComponent<SpriteRenderer>();
	}

	/// <summary>A road piece: origin at the left end of its surface, "end" at the right end, layer Road, boxes whose
	/// tops are the surface. A hill climbs from the start in steps a wheel takes (0.5 up every 0.75) to its height
	/// and drops off at 0.6 of the piece.</summary>
	public static Transform RoadPiece(string name, float length, float hill, Transform parent = null, float x = 0)
	{
		var road = Obj(name, parent, x);
		road.layer = Layer("Road");
		road.AddComponent<Ferr2DT_PathTerrain>();
		RoadBox(road, 0, length, 0);
		for (int i = 1; i <= hill / 0.5f; i++) RoadBox(road, (i - 1) * 0.75f, length * 0.6f, i * 0.5f);
		Obj("end", road.transform, length);
		return road.transform;
	}

	/// <summary>A box of the road from one x to another, its top at that height, 20 deep.</summary>
	static void RoadBox(GameObject road, float from, float to, float top)
	{
		var box = road.AddComponent<BoxCollider2D>();
		box.size = new Vector2(to - from, 20);
		box.offset = new Vector2((from + to) / 2, top - 10);
	}

	static partial void RegisterRunPrefabs()
	{
		stain = Obj("bloodStain");
		stain.AddComponent<SpriteRenderer>();
		stain.AddComponent<DestroyByTime>().destroyTime = 10;
		zombies = new[] { ZombiePrefab("zombie1", 1, 1.5f, Zombie.ZombieType.walk), ZombiePrefab("zombie2", 2, 2.5f, Zombie.ZombieType.walk), ZombiePrefab("zombie3", 3, 4, Zombie.ZombieType.fly) };

		carExplode = Obj("carExplode");
		var explorer = carExplode.AddComponent<CarExplorer>();
		explorer.pieces = Enumerable.Range(1, 4).Select(i =>
		{
			var piece = Obj("piece" + i, carExplode.transform);
			piece.AddComponent<SpriteRenderer>();
			var body = piece.AddComponent<Rigidbody2D>();
			body.mass = 0.1f;
			return body;
		}).ToArray();
		carExplode.AddComponent<CarExpoEffect>().bodys = explorer.pieces.Select(p => p.gameObject).ToArray();

		rotateEffect = Obj("rotateEffect 1");
		rotateEffect.AddComponent<ParticleSystem>();
		rotateEffect.AddComponent<DestroyByTime>().destroyTime = 1;

		wormBlood = Obj("wormBlood");
		wormBlood.AddComponent<SpriteRenderer>();
		wormBlood.AddComponent<DestroyByTime>().destroyTime = 1;

		var line = Obj("line");
		line.AddComponent<LineRenderer>();
		Engine.RegisterPrefab("line", line);

		var saw = Obj("saw");
		saw.layer = Layer("CarBody");
		saw.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 1.2f);
		saw.AddComponent<Saw>().showout = BloodOn(saw.transform);
		pickups = new[] { Pickup("nosItem", "nos", null), Pickup("sawItem", "saw", saw) };
	}

	/// <summary>A zombie standing on the road (origin at its feet), its head between headDown and headUp, and its
	/// dead body: a ragdoll whose parts break off and go back to the pool.</summary>
	static GameObject ZombiePrefab(string name, int coin, float walkSpeed, Zombie.ZombieType type)
	{
		var z = Obj(name);
		z.tag = "Zombie";
		z.layer = Layer("Zombie");
		// A flying zombie holds its height.
		z.AddComponent<Rigidbody2D>().gravityScale = type == Zombie.ZombieType.fly ? 0 : 1;
		var box = z.AddComponent<BoxCollider2D>();
		box.size = new Vector2(0.8f, 2);
		box.offset = new Vector2(0, 1);
		z.AddComponent<SpriteRenderer>().sprite = Blank(name);
		var zombie = z.AddComponent<Zombie>();
		zombie.type = type;
		zombie.coin = coin;
		zombie.walkSpeed = walkSpeed;
		zombie.roadLayer = LayerMask.GetMask("Road");
		zombie.headHitLayer = LayerMask.GetMask("Car");
		zombie.headUp = Obj("headUp", z.transform, 0, 2).transform;
		zombie.headDown = Obj("headDown", z.transform, 0, 1.5f).transform;

		var doll = Obj(name + "Dead");
		var d = doll.AddComponent<ZombieDoll>();
		var shotBlood = Obj("shotBlood");
		shotBlood.AddComponent<SpriteRenderer>();
		shotBlood.AddComponent<DestroyByTime>().destroyTime = 0.5f;
		d.shotBlood = shotBlood;
		d.bodylist = new[] { ("body", 0.8f), ("arm", 1.2f), ("leg", 0.3f) }.Select(p =>
		{
			var part = Obj(p.Item1, doll.transform, 0, p.Item2);
			part.AddComponent<SpriteRenderer>();
			part.AddComponent<Rigidbody2D>();
			part.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
			part.AddComponent<BloodMaker>().blood = stain;
			part.AddComponent<ZombieBodyReset>();
			if (p.Item1 != "body") part.AddComponent<HingeJoint2D>();
			return part;
		}).ToArray();
		d.breakJointList = d.bodylist.Select(p => p.GetComponent<HingeJoint2D>()).Where(j => j != null).ToArray();
		var head = d.head = Add<ZombieHead>("head", doll.transform, 0, 1.75f);
		head.gameObject.AddComponent<SpriteRenderer>();
		head.breakEffect = Obj("headBreak", doll.transform, 0, 1.75f);
		head.breakEffect.AddComponent<ParticleSystem>();
		head.breakEffect.SetActive(false);
		head.headChips = Enumerable.Range(1, 2).Select(i =>
		{
			var chip = Obj("chip" + i, doll.transform, 0, 1.75f);
			chip.AddComponent<SpriteRenderer>();
			chip.AddComponent<Rigidbody2D>();
			chip.AddComponent<ZombieBodyReset>().isActiveFrist = false;
			return chip;
		}).ToArray();
		head.gameObject.AddComponent<ZombieBodyReset>();
		Obj("spray", doll.transform, 0, 1).AddComponent<ParticleSystem>();
		zombie.deadBody = doll;
		return z;
	}

	/// <summary>A flying pickup carrying its item (nos, or the saw that rides on the car) until something hits it.</summary>
	static GameObject Pickup(string name, string itemName, GameObject add)
	{
		var fly = Obj(name);
		fly.AddComponent<Rigidbody2D>().gravityScale = 0;
		fly.AddComponent<BoxCollider2D>();
		var f = fly.AddComponent<FlyItem>();
		f.lightimage = Add<SpriteRenderer>("light", fly.transform).gameObject;
		f.itemimage = Add<SpriteRenderer>("image", fly.transform).gameObject;
		f.effect = Add<ParticleSystem>("hitEffect", fly.transform);
		var item = Add<Item>(itemName, fly.transform, 0, 0, i => { i.itemName = itemName; i.add = add; });
		item.gameObject.AddComponent<Rigidbody2D>();
		item.gameObject.AddComponent<BoxCollider2D>();
		item.gameObject.AddComponent<SpriteRenderer>();
		item.gameObject.SetActive(false);
		f.item = item.gameObject;
		return fly;
	}
}
