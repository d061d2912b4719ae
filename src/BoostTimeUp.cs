/*
 * AddData lengthens both car boosts, adding value to bigBoostTime and half of it to
 * smallBoostTime, e.g. 1 and 0.5.
 */
using UnityEngine;

public class BoostTimeUp : CarHullAdd {
    /// <summary>
    /// The value.
    /// </summary>
	public float value = 1;

	public override void AddData()
	{
	    if (InGame.single)
	    {
	        InGame.single.car.bigBoostTime += value;
			InGame.single.car.smallBoostTime += value/2;
	    }
	}

    public override void OutData()
    {

    }
}
