/*
 * Raises the car's addBoostSpeed by value, 0.02 by default, each time AddData runs while
 * InGame.single exists.
 */
using UnityEngine;

public class BoostBarUp : CarHullAdd {
    /// <summary>
    /// The value.
    /// </summary>
	public float value = 0.02F;

	public override void AddData()
	{
	    if (InGame.single)
	    {
	        InGame.single.car.addBoostSpeed += value;
	    }
	}
    public override void OutData()
    {

    }
	
}
