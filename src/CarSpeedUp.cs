/*
 * Adds value, 1 by default, to the car's carSpeed each time AddData runs.
 */
using UnityEngine;

public class CarSpeedUp : CarHullAdd {
    /// <summary>
    /// The value.
    /// </summary>
	public float value = 1.0F;

	public override void AddData() {
	    if (InGame.single)
	    {
	        InGame.single.car.carSpeed += value;
	    }
	}
    public override void OutData()
    {

    }
}
