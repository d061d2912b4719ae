using UnityEngine;

/// <summary>
/// Adds value, 100 by default, to the car's rotatePower each time AddData runs.
/// </summary>
public class VehicleRollingUp : CarHullAdd {
    /// <summary>
    /// The value.
    /// </summary>
	public float value = 100;

	public override void AddData() {
	    if (InGame.single)
	    {
	        InGame.single.car.rotatePower += value;
	    }
	}
    public override void OutData()
    {

    }
}
