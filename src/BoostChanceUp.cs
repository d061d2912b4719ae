/*
 * Sets sceneCtrl.nosItemChance to 0.7 in AddData and to 0.5 in OutData, whatever it held before.
 */
using UnityEngine;

public class BoostChanceUp : CarHullAdd {
	public override void AddData() {
	    if(InGame.single){
			InGame.single.sceneCtrl.nosItemChance = 0.7F;
		}
	}
    public override void OutData()
    {
        if(InGame.single){
			InGame.single.sceneCtrl.nosItemChance = 0.5F;
		}
    }
}
