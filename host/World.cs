// The engine's part that Unity's editor data would hold: the scenes and prefabs of the game, built in
// code with just the objects, components and values the scripts look up or use, and blank sprites.
using System;
using UnityEngine;

public static partial class World
{
	/// <summary>A fresh engine with the game's prefabs and scenes registered.</summary>
	public static void Setup()
	{
		Engine.Reset();
		Engine.BuildAsset(() => { RegisterMain(); RegisterRunPrefabs(); RegisterWindows(); return null; });
		RegisterCover();
		RegisterGarage();
		RegisterGame();
		RegisterDemo();
	}

	// Each is written in its own file: the Main prefab and the car parts (MainPrefab.cs), the run's
	// prefabs (RunPrefabs.cs), the windows (Windows.cs), and each scene (CoverScene.cs, ...).
	static partial void RegisterMain();
	static partial void RegisterRunPrefabs();
	static partial void RegisterWindows();
	static partial void RegisterCover();
	static partial void RegisterGarage();
	static partial void RegisterGame();
	static partial void RegisterDemo();

	/// <summary>A named object under a parent at a local position.</summary>
	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent, false);
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	/// <summary>A component added to a new object, with its fields set before the scene wakes it.</summary>
	public static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0, Action<T> set = null) where T : Component
	{
		var c = Obj(name, parent, x, y).AddComponent<T>();
		set?.Invoke(c);
		return c;
	}

	/// <summary>Missing art: a blank sprite.</summary>
	public static Sprite Blank(string name) => Sprite.Create(new Texture2D(4, 4) { name = name }, new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
}
