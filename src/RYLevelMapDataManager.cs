/*
 * Persists level-map progress (the last unlocked level, per-city lock flags and per-level star
 * counts) to a binary file under Unity's persistent data path. A scene MonoBehaviour registers
 * itself as the static shared instance in Awake and loads at once. Loading either deserializes the
 * saved GameData wrapper or builds a default map of 2 cities with 34 levels each. Save serializes
 * the current in-memory data back to the same file, and a binder limits deserialization to the six
 * types declared here.
 */
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System;

[Serializable]
public class LevelMapData
{
    public int lastUnlockLevel;

    public int totalCities;
    public City[] city;
}

[Serializable]
public class City
{
    public bool cityLockStatus;

    public int totalLevels;
    public LevelInfo[] levelInfo;
}

[Serializable]
public class LevelInfo {
    public int stars;
}

[Serializable]
internal class GameData
{
    public LevelMapData levelMapData;
}

internal sealed class LevelDataBinder : SerializationBinder
{
    public override Type BindToType(string assemblyName, string typeName)
    {
        // Matches by full type name only, and assemblyName is ignored. Any type not listed here,
        // including other collection types, makes deserialization throw.
        if (typeName == typeof(GameData).FullName) return typeof(GameData);
        if (typeName == typeof(LevelMapData).FullName) return typeof(LevelMapData);
        if (typeName == typeof(City).FullName) return typeof(City);
        if (typeName == typeof(LevelInfo).FullName) return typeof(LevelInfo);
        if (typeName == typeof(City[]).FullName) return typeof(City[]);
        if (typeName == typeof(LevelInfo[]).FullName) return typeof(LevelInfo[]);
        throw new SerializationException("Unexpected type in level data: " + typeName);
    }
}

public class RYLevelMapDataManager : MonoBehaviour
{
    public LevelMapData levelMapData;
    /// <summary>
    /// Set in Awake, so it stays null until this component's Awake has run, and a later Awake on
    /// another instance replaces it.
    /// </summary>
    private static RYLevelMapDataManager m_globalManger;

    public static RYLevelMapDataManager SharedInstance()
    {
        if (m_globalManger == null)
            RYUtilities.LogText("LevelMapDataManager is null ");

        return m_globalManger;
    }

    void Awake()
    {
        m_globalManger = this;
        RYUtilities.LogText("LevelMapDataManager is not null ");

        // Kept only when no save file exists; a successful Load replaces this object with the
        // deserialized one.
        levelMapData = new LevelMapData();
        Load();
    }

    public void Save()
    {
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create overwrites any earlier save at this path.
        FileStream file = File.Create(Application.persistentDataPath + "/LevelInfo.dat");
        // Wrapping the data in GameData gives Load the root type it casts to, which the binder
        // also accepts.
        GameData data = new GameData();
        data.levelMapData = levelMapData;
        bf.Serialize(file, data);
        file.Close();

    }

    public void Load()
    {
        if (File.Exists(Application.persistentDataPath + "/LevelInfo.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new LevelDataBinder();
            FileStream file = File.Open(Application.persistentDataPath + "/LevelInfo.dat", FileMode.Open);
            GameData data = (GameData)bf.Deserialize(file);
            file.Close();
            levelMapData = data.levelMapData;
            
        }
        else
        {
            // With no file, the defaults are built in memory only, and nothing is written until
            // Save is called. Example: 2 cities × 34 levels gives 68 LevelInfo entries, all at 0
            // stars.
            levelMapData.lastUnlockLevel = 0;
            levelMapData.totalCities = 2;
            levelMapData.city = new City[levelMapData.totalCities];
            for (int CityLoopIndex = 0; CityLoopIndex < levelMapData.totalCities; CityLoopIndex++){
                levelMapData.city[CityLoopIndex] = new City();
                if(CityLoopIndex==0){
                    levelMapData.city[CityLoopIndex].cityLockStatus = false;
                } else {
                    levelMapData.city[CityLoopIndex].cityLockStatus = false;
                }
                
                levelMapData.city[CityLoopIndex].totalLevels = 34;
                levelMapData.city[CityLoopIndex].levelInfo = new LevelInfo[levelMapData.city[CityLoopIndex].totalLevels];
                for (int LevelLoopIndex = 0; LevelLoopIndex < levelMapData.city[CityLoopIndex].totalLevels; LevelLoopIndex++)
                {
                    levelMapData.city[CityLoopIndex].levelInfo[LevelLoopIndex] = new LevelInfo();
                    levelMapData.city[CityLoopIndex].levelInfo[LevelLoopIndex].stars = 0;
                }
                
            }
        }
    }

}
