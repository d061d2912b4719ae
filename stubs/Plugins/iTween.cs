// Stand-in for the iTween animation plug-in: the camera fade (nothing is drawn) and ShakePosition of
// an object, which StopByName stops, putting the object back where it was.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween
{
    class Shake
    {
        public GameObject target;
        public string name;
        public Vector3 amount, origin;
        public bool isLocal;
        public float time, elapsed;
    }

    static readonly List<Shake> shakes = new List<Shake>();
    static bool fadeAdded;

    static iTween()
    {
        Engine.OnFrame += Update;
        Engine.OnReset += () =>
        {
            shakes.Clear();
            fadeAdded = false;
        };
    }

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void CameraFadeAdd()
    {
        fadeAdded = true;
    }

    /// <summary>Draws nothing (there is no screen to cover); only reports a fade asked for before CameraFadeAdd.</summary>
    public static void CameraFadeFrom(float amount, float time)
    {
        if (!fadeAdded)
        {
            Debug.LogError("iTween Error: You must call CameraFadeAdd before fading");
        }
    }

    /// <summary>Args: x, y, z (or amount), time (default 1), islocal, name.</summary>
    public static void ShakePosition(GameObject target, Hashtable args)
    {
        var s = new Shake { target = target, time = 1f };
        if (args.ContainsKey("amount")) s.amount = (Vector3)args["amount"];
        if (args.ContainsKey("x")) s.amount.x = System.Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) s.amount.y = System.Convert.ToSingle(args["y"]);
        if (args.ContainsKey("z")) s.amount.z = System.Convert.ToSingle(args["z"]);
        if (args.ContainsKey("time")) s.time = System.Convert.ToSingle(args["time"]);
        if (args.ContainsKey("islocal")) s.isLocal = (bool)args["islocal"];
        if (args.ContainsKey("name")) s.name = (string)args["name"];
        s.origin = s.isLocal ? target.transform.localPosition : target.transform.position;
        shakes.Add(s);
    }

    /// <summary>Stops the shakes of that name and puts their objects back.</summary>
    public static void StopByName(string name)
    {
        foreach (Shake s in shakes.ToArray())
        {
            if (s.name != name) continue;
            shakes.Remove(s);
            Place(s, s.origin);
        }
    }

    static void Place(Shake s, Vector3 position)
    {
        if (s.target == null) return;
        if (s.isLocal) s.target.transform.localPosition = position;
        else s.target.transform.position = position;
    }

    static void Update()
    {
        foreach (Shake s in shakes.ToArray())
        {
            if (s.target == null)
            {
                shakes.Remove(s);
                continue;
            }
            s.elapsed += Time.deltaTime;
            if (s.elapsed >= s.time)
            {
                shakes.Remove(s);
                Place(s, s.origin);
                continue;
            }
            // The shake dies down over its time.
            float left = 1f - s.elapsed / s.time;
            Vector3 a = s.amount * left;
            Place(s, s.origin + new Vector3(Random.Range(-a.x, a.x), Random.Range(-a.y, a.y), Random.Range(-a.z, a.z)));
        }
    }
}
