/*
 * Lowers the worm's Worm.addSpeed by value in AddData and adds the same amount back in OutData.
 */
using UnityEngine;

public class MonsterWormSpeedDow : CarHullAdd {
    /// <summary>
    /// The value.
    /// </summary>
	public float value = 0.001f;

	public override void AddData() {
	    if (InGame.single){
            InGame.single.worm.GetComponent<Worm>().addSpeed -= value;
        }
	}
    public override void OutData()
    {
        if(InGame.single){
            InGame.single.worm.GetComponent<Worm>().addSpeed += value;
        }
    }
}
