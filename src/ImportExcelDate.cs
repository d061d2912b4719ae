/*
 * Copies balance values from the Game Data Editor file "gde_data" onto the car entries held by
 * Main's DataList and rebuilds its mission list. If the file fails to initialise, nothing is
 * changed. Each car's base stats come from the Car entry named by its resouceName, and its upgrade
 * and scene rows come from LevelUp entries named by suffix and index.
 */
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;

public class ImportExcelDate : MonoBehaviour
{
    public ImportExcelDate()
    {
    }
    private void Start()
    {
    }
    public static void ImportDate()
    {
        if (!GDEDataManager.Init("gde_data"))
        {
            return;
        }

        foreach (var v in Main.Sington().GetData().carDateList)
        {
            GDECarData cd;
            // A car with no Car entry in the data file, keyed by its exact resouceName, keeps its
            // own values.
            if (!GDEDataManager.DataDictionary.TryGetGDECarData(v.resouceName, out cd))
            {
                continue;
            }
            //能项
            v.money = cd.money;

            v.carSpeed = cd.carSpeed;
            v.wheelFriction = cd.wheelFriction;
            v.rotatePower = cd.rotatePower;
            v.rotateMaxSpeed = cd.rotateMaxSpeed;
            v.motoForceAddSpeed = cd.motoForceAddSpeed;
            v.motoMaxForce = cd.motoMaxForce;
            v.addBoostSpeed = cd.addBoostSpeed;
            v.bigBoostTime = cd.bigBoostTime;
            v.smallBoostTime = cd.smallBoostTime;
            v.bigBoostSpeed = cd.bigBoostSpeed;
            v.smallBoostSpeed = cd.smallBoostSpeed;
            v.resetTime = cd.resetTime;
            v.subSpeedScale = cd.subSpeedScale;

            for (int i = 0; i < v.scenes.Length; i++)
            {
                GDELevelUpData lud;
                // Part upgrades are read only for indices 1 to 4 that are also below
                // scenes.Length, so index 0 keeps its inspector values; for car "car1" and i = 2
                // the keys are "car1_wheel2", "car1_rotate2", "car1_nos2" and "car1_moto2".
                if (i > 0 && i < 5)
                {
                    GDEDataManager.DataDictionary.TryGetGDELevelUpData(v.resouceName + "_wheel" + i, out lud);
                    v.wheelUp[i].ReadDateFromGDE(lud);

                    GDEDataManager.DataDictionary.TryGetGDELevelUpData(v.resouceName + "_rotate" + i, out lud);
                    v.rotateUp[i].ReadDateFromGDE(lud);

                    GDEDataManager.DataDictionary.TryGetGDELevelUpData(v.resouceName + "_nos" + i, out lud);
                    v.nosUp[i].ReadDateFromGDE(lud);

                    GDEDataManager.DataDictionary.TryGetGDELevelUpData(v.resouceName + "_moto" + i, out lud);
                    v.motoUp[i].ReadDateFromGDE(lud);
                }

                // Every scene index, 0 included, is refilled from resouceName + "_scene" + index.
                GDEDataManager.DataDictionary.TryGetGDELevelUpData(v.resouceName + "_scene" + i, out lud);
                v.scenes[i].ReadDateFromGDE(lud);
            }

        }

        List<string> strArry;
        GDEDataManager.GetAllDataKeysBySchema("Mission", out strArry);

        // The mission array is replaced outright, so missions set in the inspector are dropped and
        // the order follows the key list from the Mission schema.
        Main.Sington().GetData().missionList = new MissionDate[strArry.Count];
        for (int i = 0; i < strArry.Count; i++)
        {
            GDEMissionData md;
            GDEDataManager.DataDictionary.TryGetGDEMissionData(strArry[i], out md);
            Main.Sington().GetData().missionList[i] = new MissionDate();
            Main.Sington().GetData().missionList[i].missionName = md.missionName;
            Main.Sington().GetData().missionList[i].value = md.value;
            Main.Sington().GetData().missionList[i].money = md.money;
        }
    }
}
