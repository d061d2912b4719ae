/*
 * Lowers sceneCtrl.nosItemChance to 0.3 in AddData and sets it to 0.5 in OutData, overwriting any
 * earlier value.
 */
using UnityEngine;

public class AiguilleChanceU : CarHullAdd
{
    public override void AddData()
    {
        if (InGame.single)
        {
            InGame.single.sceneCtrl.nosItemChance = 0.3f;
        }
    }
    public override void OutData()
    {
        if (InGame.single)
        {
            InGame.single.sceneCtrl.nosItemChance = 0.5f;
        }
    }
}
