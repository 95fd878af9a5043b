using UnityEngine;

/// <summary>
/// The game's tables, the chosen mode and the car saves. carSaves holds one save per body id, at
/// the index equal to that id.
/// </summary>
public class MnAssets : Singleton<MnAssets>
{
    public DBM1 dbParts;
    public DBM0 dbColors;
    public DBM0 dbLevels;
    public DBM0 dbTraffic;
    public DBS0 dbRegions;
    public DB0 carSaves;

    public GameMode gameMode;
    public AssetLevel assetLevelArena;
    public AssetLevel assetLevelEndless;
    public GameObject checkpointTrigger;
    public GameObject finishTrigger;

    /// <summary>
    /// The garage's working copy.
    /// </summary>
    public AssetCarSave tempCarSave;

    /// <summary>
    /// The player's car. Setting it stores and saves it and makes it the player's last car.
    /// </summary>
    public AssetCarSave currentCarSave
    {
        get
        {
            return carSaves.GetByIndex(Singleton<MnPlayer>.ins.playerSave.lastCar) as AssetCarSave;
        }
        set
        {
            carSaves.assets[value.id] = value;
            value.Save();
            Singleton<MnPlayer>.ins.playerSave.lastCar = value.id;
            Singleton<MnPlayer>.ins.playerSave.Save();
        }
    }

    public override void Awake()
    {
        base.Awake();

        int count = 0;
        foreach (AssetMainM body in dbParts.db0[0].assets)
        {
            count = Mathf.Max(count, body.id + 1);
        }

        carSaves = ScriptableObject.CreateInstance<DB0>();
        carSaves.assets = new AssetMain[count];
        for (int i = 0; i < count; i++)
        {
            AssetCarSave save = MnPlayer.Read<AssetCarSave>("car" + i);
            save.id = (byte)i;
            carSaves.assets[i] = save;
        }
    }

    void Start()
    {
        tempCarSave = (AssetCarSave)currentCarSave.Clone();
    }
}
