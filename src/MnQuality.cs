using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scores the device hardware on Awake and maps the score to a quality level. Raising quality above
/// that level asks the player first.
/// </summary>
public class MnQuality : Singleton<MnQuality> {

    [Header("System Info")]
    public int shaderLevel;
    public int vRam;
    public int ram;
    public int cpus;
    public long pixelCount;

    [Header("Target Scores")]
    public float[] defaultScores = new float[] {
        0.0f,
        0.6f,
        1.0f
    };
    public float[] iosScores = new float[] {
        0.0f,
        0.35f,
        0.5f
    };
    public float[] scores {
        get {
#if UNITY_IOS
            return iosScores;
#else
            return defaultScores;
#endif
        }
    }

    [Header("System Score")]
    public float shaderScore;
    public float vRamScore;
    public float ramScore;
    public float cpuScore;
    public float hardwareScore;
    public float screenScore;

    [Header("Final Score")]
    public float systemScore;

    public int autoLevel;
    public int curLevel;

    public System.Action OnQualityChange = () => { };
    public System.Action OnQualityCancel = () => { };

    void Awake() {
        base.Awake();
        AutoQuality();
    }

    // The level the player chose once set ("QualitySet"), else the device's level.
    void Start() {
        SetQualityLevelNow(PlayerPrefs.GetInt("QualitySet", 0) == 1 ? GetQualityLevel(Singleton<MnPlayer>.ins.playerSave.quality) : autoLevel);
    }

    void AutoQuality() {
        GetInfo();
        GetScore();
        GetQualityLevel();
        DebugAll();
    }

    void GetInfo() {
        shaderLevel = SystemInfo.graphicsShaderLevel;
        vRam = SystemInfo.graphicsMemorySize;
        ram = SystemInfo.systemMemorySize;
        cpus = SystemInfo.processorCount;
        pixelCount = Screen.width * Screen.height;
    }
    /// <summary>
    /// The vRAM, RAM and CPU ratios each reach 1.0 at 1 GB, 2 GB and 4 cores. shaderScore and
    /// screenScore are only logged and do not enter systemScore.
    /// </summary>
    void GetScore() {
        shaderScore = shaderLevel / 30.0f;
        vRamScore = vRam / 1024.0f;
        ramScore = ram / 2048.0f;
        cpuScore = cpus / 4.0f;
        screenScore = pixelCount / 1250000.0f;
        // Example: 2048 MB vRAM, 3072 MB RAM and 8 cores give (2.0 + 1.5 + 2.0) / 3 ≈ 1.83.
        hardwareScore = vRamScore + ramScore + cpuScore;
        hardwareScore /= 3.0f;
        systemScore = hardwareScore;
    }
    /// <summary>
    /// autoLevel ends as the highest index whose threshold is at or below systemScore, so
    /// thresholds must be ascending. Example: 0.8 against {0, 0.6, 1.0} gives 1.
    /// </summary>
    int GetQualityLevel() {

        for (int i = 0; i < scores.Length; i++) {   
            if (systemScore >= scores[i])
                autoLevel = i;
        }

        return autoLevel;
    }

    void DebugAll() {

        MnDebug.Log("shaderLevel:" + shaderLevel);
        MnDebug.Log("vRam:" + vRam);
        MnDebug.Log("ram:" + ram);
        MnDebug.Log("cpus:" + cpus);
        MnDebug.Log("pixelCount:" + pixelCount);

        MnDebug.Log("shaderScore:" + shaderScore);
        MnDebug.Log("vRamScore:" + vRamScore);
        MnDebug.Log("ramScore:" + ramScore);
        MnDebug.Log("cpuScore:" + cpuScore);
        MnDebug.Log("hardwareScore:" + hardwareScore);
        MnDebug.Log("screenScore:" + screenScore);

        MnDebug.Log("systemScore:" + systemScore);

        MnDebug.Log("autoLevel:" + autoLevel);
    }

    /// <summary>
    /// The match is case-sensitive, and any unknown name falls back to Low (0).
    /// </summary>
    public int GetQualityLevel(string value) {
        int level = 0;
        switch (value) {
            case "Low":
                level = 0;
                break;
            case "Medium":
                level = 1;
                break;
            case "High":
                level = 2;
                break;
            default:
                level = 0;
                break;
        }
        return level;
    }

    public void SetQualityLevel(int value) {

        // Only a level above autoLevel prompts; an equal or lower level applies at once.
        if(value > autoLevel) {
            var confirmDelgates = new List<EventDelegate>();
            // The closure captures value, so Accept applies the level that was asked for.
            EventDelegate.Set(confirmDelgates, delegate {
                SetQualityLevelNow(value);
            });
            var cancelDelgates = new List<EventDelegate>();
            EventDelegate.Set(cancelDelgates, delegate {
                OnQualityCancel();
            });
            MnPopup.ins.Show(confirmDelgates, cancelDelgates);
            MnPopup.ins.infoLabel.text = Localization.Get("YouMayLosePerformace");
            MnPopup.ins.acceptLabel.text = Localization.Get("Accept");
        } else {
            SetQualityLevelNow(value);
        }
    }

    public void SetQualityLevelNow(int value) {
        MnDebug.Log("SetQualityLevelNow:" + value);
        curLevel = value;
        // True applies expensive changes such as anti-aliasing right away.
        QualitySettings.SetQualityLevel(value, true);
        OnQualityChange();
    }
}
