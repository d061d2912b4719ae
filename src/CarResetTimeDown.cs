/*
 * Shortens the car's resetTime by value, 1 by default, each time AddData runs.
 */
using UnityEngine;

public class CarResetTimeDown : CarHullAdd {
    /// <summary>
    /// The value.
    /// </summary>
	public float value = 1.0f;

	public override void AddData() {
	    if (InGame.single){
            InGame.single.car.resetTime -= value;
        }
	}
    public override void OutData()
    {

    }
}
