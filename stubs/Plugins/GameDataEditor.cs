// Stand-in for the Game Data Editor plug-in (GameDataEditor): GDEDataManager.Init reads a JSON text
// asset from Resources: a top-level object whose keys are record names, each an object with
// "_gdeSchema" ("Car", "LevelUp", "Mission") and that record's fields by name.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    public class GDECarData
    {
        public int money;
        public float carSpeed, wheelFriction, rotatePower, rotateMaxSpeed, motoForceAddSpeed, motoMaxForce,
            addBoostSpeed, bigBoostTime, smallBoostTime, bigBoostSpeed, smallBoostSpeed, resetTime, subSpeedScale;
    }

    public class GDELevelUpData
    {
        public int money, level;
        public string sceneName = "";
        public float carSpeed, wheelFriction, rotatePower, rotateMaxSpeed, motoForceAddSpeed, motoMaxForce,
            addBoostSpeed, bigBoostTime, smallBoostTime, bigBoostSpeed, smallBoostSpeed, resetTime, subSpeedScale;
    }

    public class GDEMissionData
    {
        public string missionName = "";
        public float value;
        public int money;
    }

    /// <summary>The loaded records, in file order.</summary>
    public class GDEDataDictionary
    {
        internal readonly List<KeyValuePair<string, JsonElement>> records = new List<KeyValuePair<string, JsonElement>>();

        internal bool TryGet(string key, string schema, out JsonElement record)
        {
            foreach (var r in records)
            {
                if (r.Key != key) continue;
                record = r.Value;
                return GDEDataManager.SchemaOf(r.Value) == schema;
            }
            record = default(JsonElement);
            return false;
        }

        bool TryGet<T>(string key, string schema, out T data) where T : new()
        {
            JsonElement record;
            data = default(T);
            if (!TryGet(key, schema, out record)) return false;
            data = new T();
            foreach (FieldInfo f in typeof(T).GetFields())
            {
                JsonElement v;
                if (!record.TryGetProperty(f.Name, out v)) continue;
                if (f.FieldType == typeof(string)) f.SetValue(data, v.GetString());
                else if (f.FieldType == typeof(int)) f.SetValue(data, v.GetInt32());
                else f.SetValue(data, v.GetSingle());
            }
            return true;
        }

        /// <summary>False (and null) when there is no Car record of that name.</summary>
        public bool TryGetGDECarData(string key, out GDECarData data) { return TryGet(key, "Car", out data); }
        public bool TryGetGDELevelUpData(string key, out GDELevelUpData data) { return TryGet(key, "LevelUp", out data); }
        public bool TryGetGDEMissionData(string key, out GDEMissionData data) { return TryGet(key, "Mission", out data); }
    }

    public static class GDEDataManager
    {
        public static readonly GDEDataDictionary DataDictionary = new GDEDataDictionary();

        static GDEDataManager()
        {
            Engine.OnReset += () => DataDictionary.records.Clear();
        }

        /// <summary>Loads the named text asset from Resources; false when missing or not valid data.</summary>
        public static bool Init(string dataFilePath)
        {
            DataDictionary.records.Clear();
            TextAsset asset = Resources.Load<TextAsset>(dataFilePath);
            if (asset == null) return false;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(asset.text))
                {
                    if (doc.RootElement.ValueKind != JsonValueKind.Object) return false;
                    foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                    {
                        if (p.Value.ValueKind == JsonValueKind.Object)
                            DataDictionary.records.Add(new KeyValuePair<string, JsonElement>(p.Name, p.Value.Clone()));
                    }
                }
                return true;
            }
            catch (JsonException)
            {
                return false;
            }
        }

        internal static string SchemaOf(JsonElement record)
        {
            JsonElement s;
            return record.TryGetProperty("_gdeSchema", out s) && s.ValueKind == JsonValueKind.String ? s.GetString() : null;
        }

        /// <summary>The names of the records of that schema, in file order.</summary>
        public static bool GetAllDataKeysBySchema(string schema, out List<string> dataKeys)
        {
            dataKeys = new List<string>();
            foreach (var r in DataDictionary.records)
            {
                if (SchemaOf(r.Value) == schema) dataKeys.Add(r.Key);
            }
            return dataKeys.Count > 0;
        }
    }
}
