/*
 * Raises InGame.killAddcoin by value in AddData and lowers it by the same amount in OutData, so
 * one pair cancels out.
 */
using UnityEngine;

public class CoinsAddUp : CarHullAdd
{
    /// <summary>
    /// The value.
    /// </summary>
    public int value = 1;

    public override void AddData()
    {
        if (InGame.single)
        {
            InGame.single.killAddcoin += value;
        }
    }
    public override void OutData()
    {
        if (InGame.single)
        {
            InGame.single.killAddcoin -= value;
        }
    }
}
