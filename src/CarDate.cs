/*
 * Holds catalog entries set in the inspector for car bodies, guns and hulls, each with a price,
 * sprites, an unlock flag saved in PlayerPrefs and a resource name that locates its prefab under
 * Resources. DataList gathers these entries and finds them by name. Each CarDate also carries
 * upgrade rows per part, filled from game data through LevelUp.ReadDateFromGDE, and saves the
 * chosen level of each part under its own PlayerPrefs key. CarHullAdd is the base for hull effects
 * whose AddData and OutData change the running game through InGame.single.
 */
using System;
using UnityEngine;

public class CarDate : MonoBehaviour
{
    /// <summary>
    /// 选择图片
    /// </summary>
    public Sprite choseImage;
    /// <summary>
    /// 不选择图片
    /// </summary>
    public Sprite noChoseImage;


    /// <summary>
    /// Keys both the prefab path under Resources/CarBody and every PlayerPrefs entry for this car,
    /// so renaming it leaves saved levels and unlock state behind under the old keys.
    /// </summary>
    public string resouceName = string.Empty;

    public int money = 100;

    [Header("车子的最大速度:")]
    public float carSpeed = 15;

    [Header("轮胎摩擦力:")]
    public float wheelFriction = 0.3F;

    [Header("旋转的扭矩力:")]
    public float rotatePower = 10;

    [Header("旋转最大速度:")]
    public float rotateMaxSpeed = 500;

    [Header("扭矩的增加速度:")]
    public float motoForceAddSpeed = 10;

    [Header("最高扭矩:")]
    public float motoMaxForce = 50;

    [Header("每次加能量的时间:")]
    public float addBoostSpeed = 0.05F;

    [Header("大加速时间:")]
    public float bigBoostTime = 1.0F;

    [Header("小加速时间:")]
    public float smallBoostTime = 1.0F;

    [Header("大加速度:")]
    public float bigBoostSpeed = 20;

    [Header("小加速度:")]
    public float smallBoostSpeed = 17;

    [Header("重置的时间:")]
    public float resetTime;

    [Header("被撞减速比例:")]
    public float subSpeedScale = 1;

    /// <summary>
    /// Upgrade rows per part; ImportExcelDate refills indices 1 to 4 that are below scenes.Length
    /// and leaves index 0 as set in the inspector.
    /// </summary>
    public LevelUp[] wheelUp;
    public LevelUp[] motoUp;
    public LevelUp[] rotateUp;
    public LevelUp[] nosUp;

    /// <summary>
    /// Inspector defaults that the Get level methods return until a level for that part has been
    /// saved.
    /// </summary>
    public int nowWheelLevel;
    public int nowMotoLevel;
    public int nowRotateLevel;
    public int nowNosLevel;

    /// <summary>
    /// One row per scene; ImportExcelDate refills each index from the data entry named resouceName
    /// + "_scene" + index.
    /// </summary>
    public LevelUp[] scenes;

    public bool isUnlock;


    public UnityEngine.Object GetResouce()
    {
        // Resources.Load returns null when no asset exists at the path, e.g. resouceName "car1"
        // loads "CarBody/car1".
        return Resources.Load("CarBody/" + resouceName);
    }

    public void SetWheelLevel(int level)
    {
        // Each part's level is saved under resouceName plus a part suffix, so "car1" stores its
        // wheel level at "car1Wheel"; the matching Get method reads the same key.
        PlayerPrefs.SetInt(resouceName + "Wheel", level);
    }
    public void SetNosLevel(int level)
    {
        PlayerPrefs.SetInt(resouceName + "Nos", level);
    }
    public void SetMotoLevel(int level)
    {
        PlayerPrefs.SetInt(resouceName + "Moto", level);
    }
    public void SetRotateLevel(int level)
    {
        PlayerPrefs.SetInt(resouceName + "Rotate", level);
    }

    public int GetWheelLevel()
    {
        // Falls back to nowWheelLevel when the key has never been saved, so the inspector value
        // acts as the starting level.
        return PlayerPrefs.GetInt(resouceName + "Wheel", nowWheelLevel);
    }
    public int GetNosLevel()
    {
        return PlayerPrefs.GetInt(resouceName + "Nos", nowNosLevel);
    }
    public int GetMotoLevel()
    {
        return PlayerPrefs.GetInt(resouceName + "Moto", nowMotoLevel);
    }
    public int GetRotateLevel()
    {
        return PlayerPrefs.GetInt(resouceName + "Rotate", nowRotateLevel);
    }

    public void SetIsUnLock()
    {
        // The unlock flag uses the bare resouceName as its key, the same form GunDate and
        // HullItemDate use, so entries of different kinds with equal names share one flag.
        PlayerPrefs.SetInt(resouceName, 1);
    }
    public bool GetIsUnLock()
    {
        // An inspector isUnlock of true wins over saved data; otherwise any saved value other than
        // 0 counts as unlocked.
        if (isUnlock)
        {
            return true;
        }
        if (PlayerPrefs.GetInt(resouceName, 0) == 0)
        {
            return false;
        }
        return true;
    }
}





/// <summary>
/// 选择不同的车体,将要增加不同的属性
/// </summary>
public class CarHullAdd : MonoBehaviour
{
    /// <summary>
    /// Subclasses override AddData to apply their change to the running game and OutData to undo or
    /// reset it; the base versions do nothing.
    /// </summary>
    public virtual void AddData()
    {

    }
    public virtual void OutData()
    {

    }
}

public class DataList : MonoBehaviour
{
    public HullItemDate[] hullDateList;

    public CarDate[] carDateList;

    public GunDate[] gunDateList;

    public SceneData[] sceneDateList;

    public MissionDate[] missionList;


    /// <summary>
    /// Linear search on roadName that returns the first match, or null when no scene has that name.
    /// </summary>
    public SceneData GetSceneDateByName(string sname)
    {
        for (int i = 0; i < sceneDateList.Length; i++)
        {
            if (sname == sceneDateList[i].roadName)
            {
                return sceneDateList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Picks uniformly among scenes whose roadName differs from sname; with three scenes and sname
    /// naming one, each of the other two comes back half the time. Random.Range with int bounds
    /// excludes the upper bound, so the index stays below Count, but at least one other scene must
    /// exist or the list lookup throws.
    /// </summary>
    public SceneData ReturnSceneDateExceptName(string sname)
    {
        var otherScenes = new System.Collections.Generic.List<SceneData>();
        for (int i = 0; i < sceneDateList.Length; i++)
        {
            if (sname != sceneDateList[i].roadName)
            {
                otherScenes.Add(sceneDateList[i]);
            }
        }
        return otherScenes[UnityEngine.Random.Range(0, otherScenes.Count)];

    }

    /// <summary>
    /// Same first-match-or-null search keyed by resouceName, which the car and gun lookups below
    /// repeat.
    /// </summary>
    public HullItemDate GetHullDateByName(string tname)
    {
        for (int i = 0; i < hullDateList.Length; i++)
        {
            if (tname == hullDateList[i].resouceName)
            {
                return hullDateList[i];
            }
        }
        return null;
    }

    public CarDate GetCarDateByName(string tname)
    {
        for (int i = 0; i < carDateList.Length; i++)
        {
            if (tname == carDateList[i].resouceName)
            {
                return carDateList[i];
            }
        }
        return null;
    }

    public GunDate GetGunDateByName(string tname)
    {
        for (int i = 0; i < gunDateList.Length; i++)
        {
            if (tname == gunDateList[i].resouceName)
            {
                return gunDateList[i];
            }
        }
        return null;
    }
}

public class FiringRateDown : CarHullAdd
{
    /// <summary>
    /// AddData subtracts this from the car gun's shotTime each time it runs.
    /// </summary>
    public float value = 0.05F;
    public override void AddData()
    {
        if (InGame.single)
        {
            InGame.single.car.gun.shotTime -= value;
        }
    }
    public override void OutData()
    {

    }
}

public class GunDate : MonoBehaviour
{
    /// <summary>
    /// 选择图片
    /// </summary>
    public Sprite choseImage;
    /// <summary>
    /// 不选择图片
    /// </summary>
    public Sprite noChoseImage;

    public string info;


    public string resouceName = string.Empty;

    public int money = 100;
    public bool isUnlock;

    /// <summary>
    /// Loads the prefab from Resources/Gun; unlocking works as in CarDate, with isUnlock overriding
    /// the saved flag.
    /// </summary>
    public UnityEngine.Object GetResouce()
    {
        return Resources.Load("Gun/" + resouceName);
    }

    public void SetIsUnLock()
    {
        PlayerPrefs.SetInt(resouceName, 1);
    }
    public bool GetIsUnLock()
    {
        if (isUnlock)
        {
            return true;
        }
        if (PlayerPrefs.GetInt(resouceName, 0) == 0)
        {
            return false;
        }
        return true;
    }
}

public class HullDate : MonoBehaviour
{

}


public class HullItemDate : MonoBehaviour
{
    /// <summary>
    /// 选择图片
    /// </summary>
    public Sprite choseImage;
    /// <summary>
    /// 不选择图片
    /// </summary>
    public Sprite noChoseImage;

    /// <summary>
    /// Resource names of the car bodies this hull fits; isCanUse needs an exact, case-sensitive
    /// match, and an empty array allows none.
    /// </summary>
    public string[] canUseCarBodys;

    public string info;

    public string resouceName = string.Empty;

    public int money = 1000;

    public bool isUnlock;

    public UnityEngine.Object GetResouce()
    {
        return Resources.Load("CarHull/" + resouceName);
    }

    public void SetIsUnLock()
    {
        PlayerPrefs.SetInt(resouceName, 1);
    }
    public bool GetIsUnLock()
    {
        if (isUnlock)
        {
            return true;
        }
        if (PlayerPrefs.GetInt(resouceName, 0) == 0)
        {
            return false;
        }
        return true;
    }

    public bool isCanUse(string carResouceName)
    {
        for (int i = 0; i < canUseCarBodys.Length; i++)
        {
            if (canUseCarBodys[i] == carResouceName)
            {
                return true;
            }
        }
        return false;
    }
}


[Serializable]
public class LevelUp
{
    [Header("车子的最大速度:")]
    public float carSpeed;

    [Header("轮胎摩擦力:")]
    public float wheelFriction;

    [Header("旋转的扭矩力:")]
    public float rotatePower;

    [Header("旋转最大速度:")]
    public float rotateMaxSpeed;

    [Header("扭矩的增加速度:")]
    public float motoForceAddSpeed;

    [Header("最高扭矩:")]
    public float motoMaxForce;

    [Header("每次加能量的时间:")]
    public float addBoostSpeed;

    [Header("大加速时间:")]
    public float bigBoostTime;

    [Header("小加速时间:")]
    public float smallBoostTime;

    [Header("大加速度:")]
    public float bigBoostSpeed;

    [Header("小加速度:")]
    public float smallBoostSpeed;

    [Header("重置的时间:")]
    public float resetTime;

    [Header("被撞减速比例:")]
    public float subSpeedScale;

    public string sceneName = string.Empty;

    public int level;

    public int money = 100;


    /// <summary>
    /// Copies every stat, the price, scene name and level from one data row, overwriting inspector
    /// values; gdeDate must be non-null because its fields are read directly.
    /// </summary>
    public void ReadDateFromGDE(GameDataEditor.GDELevelUpData gdeDate)
    {
        money = gdeDate.money;
        //能项
        carSpeed = gdeDate.carSpeed;
        wheelFriction = gdeDate.wheelFriction;
        rotatePower = gdeDate.rotatePower;
        rotateMaxSpeed = gdeDate.rotateMaxSpeed;
        motoForceAddSpeed = gdeDate.motoForceAddSpeed;
        motoMaxForce = gdeDate.motoMaxForce;
        addBoostSpeed = gdeDate.addBoostSpeed;
        bigBoostTime = gdeDate.bigBoostTime;
        smallBoostTime = gdeDate.smallBoostTime;
        bigBoostSpeed = gdeDate.bigBoostSpeed;
        smallBoostSpeed = gdeDate.smallBoostSpeed;
        resetTime = gdeDate.resetTime;
        subSpeedScale = gdeDate.subSpeedScale;

        sceneName = gdeDate.sceneName;
        level = gdeDate.level;
    }
}

[Serializable]
public class MissionDate
{
    public string missionName = string.Empty;

    public float value = 10;

    public int money = 100;
}
