using UnityEngine;

public class Gunsight : CarHullAdd {
    /// <summary>
    /// Needs at least one creatPosition. The line is parented to the gun, so it moves with it.
    /// </summary>
    public override void AddData()
    {
        if (InGame.single)
        {
            var guns = ((GameObject)Instantiate(Resources.Load("line")));
            guns.transform.position = InGame.single.car.gun.creatPosition[0].position;
            guns.transform.parent = InGame.single.car.gun.transform;
        }
    }
    public override void OutData()
    {

    }
}
