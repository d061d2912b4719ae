// The Main prefab (Main and its DataList: chassis, body shells, guns, road scenes) and the car parts
// Resources.Load names: CarBody/<chassis>, CarHull/<shell>, Gun/<gun> with its bullet, Pet/saw, Pet/pet3, Pet/pet2.
using System;
using System.Linq;
using UnityEngine;

public static partial class World
{
	/// <summary>The body shells: name, bonus, the chassis it fits, price (0: owned from the start).</summary>
	public static readonly (string name, Type bonus, string fits, int money)[] Shells =
	{
		("hull1", typeof(CarSpeedUp), "car1 car2 car3", 0),
		("hull2", typeof(CoinsAddUp), "car1 car2 car3", 1000),
		("hull3", typeof(Gunsight), "car1", 1000),
		("hull4", typeof(FiringRateDown), "car2 car3", 1500),
		("hull5", typeof(BoostBarUp), "car1 car2", 1500),
		("hull6", typeof(BoostTimeUp), "car2 car3", 2000),
		("hull7", typeof(CarResetTimeDown), "car1 car3", 2000),
		("hull8", typeof(SpeedLossDown), "car1 car2 car3", 2500),
		("hull9", typeof(VehicleRollingUp), "car3", 2500),
		("hull10", typeof(MonsterWormSpeedDow), "car1 car2 car3", 3000),
		("hull11", typeof(BoostChanceUp), "car1 car2", 3000),
		("hull12", typeof(AiguilleChanceU), "car2 car3", 3000),
	};

	public static int Layer(string name) => LayerMask.NameToLayer(name);

	static partial void RegisterMain()
	{
		BuildRoads();
		var main = Obj("Main");
		main.AddComponent<Main>().coins = 500;
		var data = Add<DataList>("DataList", main.transform);
		data.carDateList = new[] { "car1", "car2", "car3" }.Select((n, i) => Add<CarDate>(n, data.transform, set: c =>
		{
			c.resouceName = n;
			c.isUnlock = i == 0;
			c.choseImage = Blank(n + "On");
			c.noChoseImage = Blank(n + "Off");
			c.wheelUp = Levels(i, l => new LevelUp { wheelFriction = 0.05f * l });
			c.rotateUp = Levels(i, l => new LevelUp { rotatePower = l, rotateMaxSpeed = 25 * l });
			c.nosUp = Levels(i, l => new LevelUp { addBoostSpeed = 0.01f * l, bigBoostTime = 0.2f * l, smallBoostTime = 0.1f * l });
			c.motoUp = Levels(i, l => new LevelUp { carSpeed = l, motoMaxForce = 5 * l });
			c.scenes = new[] { new LevelUp { sceneName = "city", level = 3 + i }, new LevelUp { sceneName = "desert", level = 2 + i } };
			Engine.RegisterPrefab("CarBody/" + n, CarBody(n));
		})).ToArray();
		data.hullDateList = Shells.Select(s => Add<HullItemDate>(s.name, data.transform, set: h =>
		{
			h.resouceName = s.name;
			h.canUseCarBodys = s.fits.Split(' ');
			h.money = s.money;
			h.isUnlock = s.money == 0;
			h.info = s.bonus.Name;
			h.choseImage = Blank(s.name + "On");
			h.noChoseImage = Blank(s.name + "Off");
			Engine.RegisterPrefab("CarHull/" + s.name, Shell(s.name, s.bonus));
		})).ToArray();
		data.gunDateList = new[] { ("gun1", 0, 1), ("gun2", 1500, 2) }.Select(g => Add<GunDate>(g.Item1, data.transform, set: d =>
		{
			d.resouceName = g.Item1;
			d.money = g.Item2;
			d.isUnlock = g.Item2 == 0;
			d.info = g.Item3 + " barrel(s)";
			d.choseImage = Blank(g.Item1 + "On");
			d.noChoseImage = Blank(g.Item1 + "Off");
			Engine.RegisterPrefab("Gun/" + g.Item1, GunPrefab(g.Item1, g.Item3));
		})).ToArray();
		data.sceneDateList = new[] { Scene("city", false), Scene("desert", true) };
		// The missions as the Inspector holds them (the data file, when it reads, replaces them): name, goal, reward.
		data.missionList = new (string, float, int)[]
		{
			("游戏时间", 1, 500), ("距离", 2000, 300), ("分数", 5000, 300), ("前空翻", 20, 200), ("后空翻", 20, 200),
			("爆头", 50, 200), ("断头", 50, 200), ("杀僵尸", 200, 300), ("双杀", 20, 200), ("三杀", 10, 300),
			("单场前空翻", 3, 100), ("单场后空翻", 3, 100), ("单场爆头", 5, 100), ("单场杀僵尸", 30, 100),
			("单场双杀", 3, 100), ("单场三杀", 1, 150), ("单场断头", 5, 100),
		}.Select(m => new MissionDate { missionName = m.Item1, value = m.Item2, money = m.Item3 }).ToArray();
		Engine.RegisterPrefab("Main", main);
		// The audio controller's music playlist: the run's tracks.
		AudioController.musicPlaylist = new[] { "bg1", "bg2" };
		RegisterPets();
	}

	/// <summary>Levels 0 to 4 of one upgrade: price 200, 400, 800, 1600 times the chassis' rank, as in gde_data.</summary>
	static LevelUp[] Levels(int rank, Func<int, LevelUp> make) => Enumerable.Range(0, 5).Select(l =>
	{
		var up = make(l);
		up.level = l;
		up.money = l == 0 ? 0 : 200 * (rank + 1) << (l - 1);
		return up;
	}).ToArray();

	static SceneData Scene(string name, bool moveBg) => new SceneData
	{
		roadName = name, image = Blank(name), paiimage = Blank(name + "Sign"), bgTexture = new Texture2D(4, 4) { name = name },
		moveBg = moveBg, roadSkin = Add<Ferr2DT_TerrainMaterial>(name + "Skin"), groundEffect = dust,
		topView = new[] { Blank(name + "Top1"), Blank(name + "Top2") }, roads = roadPieces, flatRoad = flatPiece,
		bg1 = new[] { Blank(name + "Far") }, bg2 = new[] { Blank(name + "Mid") }, bg3 = new[] { Blank(name + "Near") },
	};

	/// <summary>A chassis: body on layer Car (origin 1 above the road it stands on), two motor wheels as kinematic
	/// children held by WheelJoint2Ds, the boost glows, the hull, gun and saw points, and the dust roots.</summary>
	static GameObject CarBody(string name)
	{
		var car = Obj(name);
		car.layer = Layer("Car");
		car.AddComponent<Rigidbody2D>();
		var box = car.AddComponent<BoxCollider2D>();
		box.size = new Vector2(3, 0.8f);
		box.offset = new Vector2(0, 0.1f);
		car.AddComponent<SpriteRenderer>().sprite = Blank(name);
		var c = car.AddComponent<Car>();
		c.roadHitLayer = LayerMask.GetMask("Road");
		c.groundDistance = 2.5f;
		foreach (var glow in new[] { "boostEffect", "boostEffectBig" })
			Add<SpriteRenderer>(glow, car.transform, -1.8f, 0, s => s.color = new Color(1, 1, 1, 0));
		Obj("HullPoint", car.transform, 0, 0.5f);
		Obj("gunPoint", car.transform, 0.6f, 0.9f);
		Obj("sawPoint", car.transform, 1.9f, 0);
		Obj("center", car.transform, 0, -0.2f);
		for (int i = 0; i < 2; i++)
		{
			float x = i == 0 ? -1.1f : 1.1f;
			var wheel = Obj("wheel" + (i + 1), car.transform, x, -0.5f);
			wheel.layer = car.layer;
			wheel.AddComponent<Rigidbody2D>().isKinematic = true;
			wheel.AddComponent<CircleCollider2D>().radius = 0.5f;
			wheel.AddComponent<SpriteRenderer>();
			var joint = car.AddComponent<WheelJoint2D>();
			joint.connectedBody = wheel.GetComponent<Rigidbody2D>();
			joint.useMotor = true;
			Add<JianRoot>("dust" + (i + 1), car.transform, x, -0.5f, j => { j.layer = LayerMask.GetMask("Road"); j.distance = 1; });
		}
		return car;
	}

	/// <summary>A body shell: CarHull with its blood, its bonus, and the "carTop" collider whose touch of the road is a crash.</summary>
	static GameObject Shell(string name, Type bonus)
	{
		var hull = Obj(name);
		hull.AddComponent<SpriteRenderer>().sprite = Blank(name);
		hull.AddComponent<CarHull>().blood = BloodOn(hull.transform);
		hull.AddComponent(bonus);
		var top = Obj("carTop", hull.transform, 0, 0.6f);
		top.layer = Layer("CarBody");
		top.AddComponent<BoxCollider2D>().size = new Vector2(2, 0.3f);
		return hull;
	}

	static BloodShowOut BloodOn(Transform parent)
	{
		var g = Obj("blood", parent);
		g.AddComponent<SpriteRenderer>();
		return g.AddComponent<BloodShowOut>();
	}

	/// <summary>A gun with one spawn point per barrel, aimed 5 degrees down so its bullets meet the road.</summary>
	static GameObject GunPrefab(string name, int barrels)
	{
		var gun = Obj(name);
		var g = gun.AddComponent<Gun>();
		g.shotSoundName = name;
		g.shotTimes = barrels + 1;
		g.shotTime = 1.2f - 0.2f * barrels;
		g.gunbody = Add<SpriteRenderer>("gunbody", gun.transform).transform;
		g.shotEffext = Add<SpriteRenderer>("shotEffect", gun.transform, 0.6f).transform;
		g.creatPosition = Enumerable.Range(0, barrels).Select(i =>
		{
			var p = Obj("shotPoint" + (i + 1), gun.transform, 0.7f, 0.15f * i);
			p.transform.localEulerAngles = new Vector3(0, 0, -5);
			return p.transform;
		}).ToArray();
		var bullet = Obj(name + "bullet");
		bullet.tag = "Bullet";
		bullet.layer = Layer("Car");
		bullet.AddComponent<Rigidbody2D>().isKinematic = true;
		bullet.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.1f);
		var b = bullet.AddComponent<Bullet>();
		b.speed = 30;
		b.lifeTime = 1.5f;
		b.randomAngle = 2;
		var spark = Obj("spark");
		spark.AddComponent<SpriteRenderer>();
		spark.AddComponent<DestroyByTime>().destroyTime = 0.3f;
		b.hitRoadEffect = spark;
		g.bullet = bullet;
		return gun;
	}

	/// <summary>The pets: the saw kills what it touches, pet3 keeps the car company, pet2 goes for flying pickups.</summary>
	static void RegisterPets()
	{
		var saw = Obj("saw");
		saw.tag = "Pet";
		saw.layer = Layer("CarBody");
		saw.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 1.2f);
		saw.AddComponent<Pet1>().bloodshow = BloodOn(saw.transform);
		Engine.RegisterPrefab("Pet/saw", saw);
		foreach (var name in new[] { "pet3", "pet2" })
		{
			var pet = Obj(name);
			pet.tag = "Pet";
			pet.layer = Layer("CarBody");
			pet.AddComponent<SpriteRenderer>();
			pet.AddComponent<BoxCollider2D>();
			pet.AddComponent<Pet2>().offset = new Vector3(name == "pet3" ? -2.5f : -1.5f, name == "pet3" ? 2 : 3, 0);
			Engine.RegisterPrefab("Pet/" + name, pet);
		}
	}
}

