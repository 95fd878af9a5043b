using UnityEngine;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Loads the player's saves on Awake (defaults on a first start) and writes them on every change.
/// </summary>
public class MnPlayer : Singleton<MnPlayer>
{
    public PlayerSave playerSave;
    public LevelSave levelSave;
    public ProfileSave profile;

    /// <summary>
    /// Played when an add asks for the animation.
    /// </summary>
    public CoinsAnimationTweens coinsAnimation;

    public override void Awake()
    {
        base.Awake();

        playerSave = Read<PlayerSave>("player");
        levelSave = Read<LevelSave>("level");
        profile = Read<ProfileSave>("profile");
    }

    public static T Read<T>(string key) where T : class, new()
    {
        byte[] data = StPlayerPrefs.Get(key);
        if (data == null)
        {
            return new T();
        }

        using (MemoryStream stream = new MemoryStream(data))
        {
            return (T)new BinaryFormatter().Deserialize(stream);
        }
    }

    public static void Write(string key, object save)
    {
        using (MemoryStream stream = new MemoryStream())
        {
            new BinaryFormatter().Serialize(stream, save);
            StPlayerPrefs.Set(key, stream.ToArray());
        }
    }

    public void Save()
    {
        playerSave.Save();
        levelSave.Save();
        profile.Save();
    }

    /// <summary>
    /// False, with the not-enough popup, when the balance would go below 0. A positive delay adds
    /// the value that many seconds later.
    /// </summary>
    public bool AddCash(int value, bool anim = false, float delay = 0f)
    {
        if (playerSave.cash + value < 0)
        {
            UIHelper.NotEnoughCash();
            return false;
        }

        Add(value, 0, anim, delay);
        return true;
    }

    public bool AddGold(int value, bool anim = false, float delay = 0f)
    {
        if (playerSave.gold + value < 0)
        {
            UIHelper.NotEnoughGold();
            return false;
        }

        Add(0, value, anim, delay);
        return true;
    }

    void Add(int cash, int gold, bool anim, float delay)
    {
        if (delay > 0f)
        {
            StartCoroutine(AddLater(cash, gold, anim, delay));
            return;
        }

        if (anim && coinsAnimation)
        {
            coinsAnimation.Play();
        }

        playerSave.cash += cash;
        playerSave.gold += gold;
        playerSave.Save();
    }

    IEnumerator AddLater(int cash, int gold, bool anim, float delay)
    {
        yield return new WaitForSeconds(delay);
        Add(cash, gold, anim, 0f);
    }

    /// <summary>
    /// Adds to the player's total score over all races.
    /// </summary>
    public void AddScore(int value)
    {
        playerSave.score += value;
        playerSave.Save();
    }

    /// <summary>
    /// Keeps the best score per level id and returns true for a new best. A career win unlocks the
    /// level after the current one.
    /// </summary>
    public bool SetScore(bool win, byte levelId, int score)
    {
        bool best = score > levelSave.score.Get(levelId);
        if (best)
        {
            ArrayEx.Set(ref levelSave.score, levelId, score);
        }

        DBM0 levels = Singleton<MnAssets>.ins.dbLevels;
        int next = levelSave.curLevel + 1;
        if (win && Singleton<MnAssets>.ins.gameMode.mode == "Career" && next < levels.assets.Length)
        {
            ArrayEx.Set(ref levelSave.unlocked, levels.assets[next].id, true);
            if (next > levelSave.maxLevel)
            {
                levelSave.maxLevel = next;
                Singleton<MnAchs>.ins.UnlockLevel(next);
            }
        }

        levelSave.Save();
        return best;
    }
}
