/*
 * Subtracts value, 0.5 by default, from the car's subSpeedScale each time AddData runs.
 */
using UnityEngine;

public class SpeedLossDown : CarHullAdd {
    /// <summary>
    /// The value.
    /// </summary>
	public float value = 0.5F;

	public override void AddData() {
	    if (InGame.single){
            InGame.single.car.subSpeedScale -= value;
        }
	}
    public override void OutData()
    {

    }
}
