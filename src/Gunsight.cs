/*
 * Adds a sight line from the Resources prefab "line" at the gun's first creatPosition, parented to
 * the gun so it moves with it.
 */
using UnityEngine;

public class Gunsight : CarHullAdd {
    public override void AddData()
    {
        if (InGame.single)
        {
            var sightLine = (GameObject)Instantiate(Resources.Load("line"));
            sightLine.transform.position = InGame.single.car.gun.creatPosition[0].position;
            sightLine.transform.parent = InGame.single.car.gun.transform;
        }
    }
    public override void OutData()
    {

    }
}
