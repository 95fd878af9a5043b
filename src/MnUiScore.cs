/*
 * End-of-round score screen. Start hides its panels and subscribes SetWin to the arena's round-end
 * event. SetWin pauses time, sets the win multiplier and mission texts, then starts two coroutines
 * side by side. SetupTotalScore computes the total, counts it up over five seconds, pays cash,
 * records the score and shows an ad. SetupLbs counts up each breakdown row one second at a time. A
 * separate continue window counts down ten seconds and reports a loss through the player's avatar
 * unless it is closed first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MnUiScore : Singleton<MnUiScore>
{
    public UILabel missionInfoLb;
    public Color[] missionInfoColor;
    public UILabel totalScoreLb;
    public GameObject bestScoreIcon;
	public UI2DSprite gamePhoto;
    public UILabel totalDistanceLb;
    public UILabel totalDistancePrizeLb;
    public UILabel topSpeedLb;
    public UILabel topSpeedPrizeLb;
    public UILabel timeLb;
    public UILabel timePrizeLb;
    public UILabel overtakesLb;
    public UILabel overtakesPrizeLb;
    public UILabel missionPrizeLb;
    public UILabel totalPrizeLb;

    public UILabel missionStatusLb;
    public UILabel failLb;

    public UILabel continueTimerLb;
    public UISprite continueBar;

    public GameObject refScorePanel;
    public GameObject refAlphaButtons;
    public GameObject refContinuePanel;

    /// <summary>
    /// Set by SetWin to 2 on a win and 1 on a loss; it scales the distance, overtake, speed and
    /// time terms.
    /// </summary>
    private int winMult;

    /// <summary>
    /// Handle kept so CloseContinueWindow can stop the countdown before it reports a loss.
    /// </summary>
    private Coroutine continueTimer;

    void Start()
    {
        DisableAll();
        Singleton<MnArena>.ins.OnRoundEnded += SetWin;
    }

    public void DisableAll()
    {
        refScorePanel.SetActive(false);
        refContinuePanel.SetActive(false);
    }

    public void SetWin(bool win)
    {
        DisableAll();

        MnTime.SetPause(true);
        if (win)
        {
            winMult = 2;
            missionInfoLb.text = Localization.Get("MissionCompleted!");
            missionStatusLb.text = Localization.Get("Mission") + ":";
            missionInfoLb.color = missionInfoColor[0];

            // On a win the current bonus is copied from the target; on a loss it is zeroed, so no
            // bonus is paid.
            Singleton<MnMission>.ins.currentInfo.missionBonus = Singleton<MnMission>.ins.targetInfo.missionBonus;
        }
        else
        {
            winMult = 1;
            missionInfoLb.text = Localization.Get("MissionFailed");
            missionStatusLb.text = Localization.Get("Mission") + ":";
            missionInfoLb.color = missionInfoColor[1];

            Singleton<MnMission>.ins.currentInfo.missionBonus = 0;

            if (Singleton<MnAssets>.ins.gameMode.mode == "Career")
            {
                // A career loss costs 50 energy only while some remains, then clamps at zero:
                // energy 30 becomes -20 and then 0.
                if (Singleton<MnPlayer>.ins.playerSave.energy > 0)
                {
                    Singleton<MnPlayer>.ins.playerSave.energy -= 50;
                }
                if (Singleton<MnPlayer>.ins.playerSave.energy <= 0)
                {
                    Singleton<MnPlayer>.ins.playerSave.energy = 0;
                }
                // The wait time is set to ten minutes after UnbiasedTime's current time on every
                // career loss.
                Singleton<MnPlayer>.ins.playerSave.waitT = UnbiasedTime.Instance.Now().AddMinutes(10);
            }
        }

        // The mission result label is shown only in Career mode.
        missionInfoLb.gameObject.SetActive(Singleton<MnAssets>.ins.gameMode.mode == "Career");

        Singleton<MnUiScore>.ins.refScorePanel.SetActive(true);
        StartCoroutine(SetupTotalScore(win));
       StartCoroutine(SetupLbs(win));
    }

    IEnumerator SetupTotalScore(bool win)
    {
        Singleton<MnAdmob>.ins.LoadAd();

        Singleton<MnMission>.ins.totalScore = 0f;
        // Example of a won, timed mission with winMult 2: distance 2 gives 200, 5 overtakes give
        // 100, top speed 150 gives 300, a bonus of 300 adds 300, and 20 seconds left give 80, for
        // a total of 980.
        Singleton<MnMission>.ins.totalScore += Singleton<MnMission>.ins.totalDistance * 50f * winMult;
        Singleton<MnMission>.ins.totalScore += Singleton<MnMission>.ins.currentInfo.overtakes * 10 * winMult;
        Singleton<MnMission>.ins.totalScore += Singleton<MnMission>.ins.topSpeed * winMult;

        if (Singleton<MnAssets>.ins.gameMode.mode == "Arena" && win)
        {
            // An arena win replaces the bonus copied in SetWin with 500 times winMult, which is
            // 1000.
            Singleton<MnMission>.ins.currentInfo.missionBonus = 500 * winMult;
        }

        Singleton<MnMission>.ins.totalScore += Singleton<MnMission>.ins.currentInfo.missionBonus;

        // A timed mission that was won scores the seconds left; otherwise the elapsed timer is
        // scored.
        if (Singleton<MnMission>.ins.targetInfo.missionTime > 0 && win)
        {
            Singleton<MnMission>.ins.totalScore += Singleton<MnMission>.ins.timeLeft * 2f * winMult;
        }
        else
        {
            Singleton<MnMission>.ins.totalScore += Singleton<MnMission>.ins.timer * 2f * winMult;
        }
        
        int rewardMoney = Mathf.RoundToInt(Singleton<MnMission>.ins.totalScore);

        float timer = 0f;
        float progress = 0f;
        float totalTime = 5f;

        yield return new WaitForSeconds(0.5f);

        Singleton<MnAudio>.ins.cashLoop.Play();
        while (timer < totalTime)
        {
            timer += MnTime.unscaledDeltaTime;
            // Progress runs from 0 to at least 1 over about five seconds; the last frame may pass
            // 1, which Lerp clamps.
            progress = timer / totalTime;

            // The shown score runs to twice the total while the cash label runs to the rounded
            // total: a total of 980 shows as 1960 points and 980 cash.
            totalScoreLb.text = Mathf.Lerp(0f, Singleton<MnMission>.ins.totalScore * 2, progress).ToString("F0");
            totalPrizeLb.text = Mathf.Lerp(0f, rewardMoney, progress).ToString("F0");

            yield return new WaitForEndOfFrame();
        }
        Singleton<MnAudio>.ins.cashLoop.Stop();

        // Cash is credited once the five-second count-up ends, not up front.
        Singleton<MnPlayer>.ins.AddCash(rewardMoney, false, 0);
        yield return new WaitForSeconds(0.5f);

        // The cast applies before doubling, so a total of 980.6 truncates to 980 and records 1960.
        Singleton<MnPlayer>.ins.AddScore((int)Singleton<MnMission>.ins.totalScore * 2);
        // SetScore returning true marks a best score and shows the icon.
        if (Singleton<MnPlayer>.ins.SetScore(win, Singleton<MnMission>.ins.assetLevel.id, (int)Singleton<MnMission>.ins.totalScore * 2))
        {
            bestScoreIcon.SetActive(true);
        }

        Singleton<MnAdmob>.ins.ShowAd();

        yield return new WaitForSeconds(0.5f);

        refAlphaButtons.SetActive(true);

        yield return null;
    }

    IEnumerator SetupLbs(bool win)
    {
        float timer = 0f;
        float progress = 0f;
        float totalTime = 1f;

        // Each row counts up over one second, one row after another, while the total animates
        // separately.
        while (timer < totalTime)
        {
            timer += MnTime.unscaledDeltaTime;
            progress = timer / totalTime;

            totalDistanceLb.text = (Mathf.Lerp(0f, Singleton<MnMission>.ins.totalDistance, progress).ToString("F2")) + " KM";
            // Prize labels repeat the per-term formulas from SetupTotalScore so the rows match the
            // parts of the total.
            totalDistancePrizeLb.text = (Mathf.Lerp(0f, Singleton<MnMission>.ins.totalDistance * 50f * winMult, progress).ToString("F0"));

            yield return new WaitForEndOfFrame();
        }

        timer = 0f;
        progress = 0f;
        while (timer < totalTime)
        {
            timer += MnTime.unscaledDeltaTime;
            progress = timer / totalTime;

            topSpeedLb.text = (Mathf.Lerp(0f, Singleton<MnMission>.ins.topSpeed, progress).ToString("F1")) + " KM/H";
            topSpeedPrizeLb.text = (Mathf.Lerp(0f, Singleton<MnMission>.ins.topSpeed* winMult, progress).ToString("F0"));

            yield return new WaitForEndOfFrame();
        }

        // Top speed and overtakes are reported to achievements only after their rows finish
        // counting.
        Singleton<MnAchs>.ins.TopSpeed(Singleton<MnMission>.ins.topSpeed);

        timer = 0f;
        progress = 0f;

        float targetValue = 0f;
        // Same condition as in SetupTotalScore, so the time row shows the seconds that were
        // scored.
        if (win && Singleton<MnMission>.ins.targetInfo.missionTime > 0)
        {
            targetValue = Singleton<MnMission>.ins.timeLeft;
        }
        else
        {
            targetValue = Singleton<MnMission>.ins.timer;
        }

        while (timer < totalTime)
        {
            timer += MnTime.unscaledDeltaTime;
            progress = timer / totalTime;

            timeLb.text = (Mathf.Lerp(0f, targetValue, progress).ToString("F1")) + " S";
            timePrizeLb.text = (Mathf.Lerp(0f, targetValue * 2f * winMult, progress).ToString("F0"));

            yield return new WaitForEndOfFrame();
        }

        timer = 0f;
        progress = 0f;
        while (timer < totalTime)
        {
            timer += MnTime.unscaledDeltaTime;
            progress = timer / totalTime;

            overtakesLb.text = (Mathf.Lerp(0f, Singleton<MnMission>.ins.currentInfo.overtakes, progress).ToString("F0"));
            overtakesPrizeLb.text = (Mathf.Lerp(0f, Singleton<MnMission>.ins.currentInfo.overtakes * 10 * winMult, progress).ToString("F0"));

            yield return new WaitForEndOfFrame();
        }

        Singleton<MnAchs>.ins.Overtakes(Singleton<MnMission>.ins.currentInfo.overtakes);

        timer = 0f;
        progress = 0f;
        while (timer < totalTime)
        {
            timer += MnTime.unscaledDeltaTime;
            progress = timer / totalTime;

            // The bonus row is not multiplied here, since missionBonus already holds its final
            // value.
            missionPrizeLb.text = (Mathf.Lerp(0f, Singleton<MnMission>.ins.currentInfo.missionBonus, progress).ToString("F0"));

            yield return new WaitForEndOfFrame();
        }

        yield return null;
    }

    public void SetContinueWindow()
    {
        DisableAll();

        refContinuePanel.SetActive(true);
        continueTimer = StartCoroutine(ContinueTimer());
    }

    public void CloseContinueWindow(bool value)
    {
        DisableAll();

        if (continueTimer != null)
            StopCoroutine(continueTimer);

        // Closing with false reports a loss at once; true only hides the panels and stops the
        // countdown.
        if (!value)
            Singleton<MnArena>.ins.myAvatar.Win(false);
    }

    IEnumerator ContinueTimer()
    {
        float timer = 10f;
        float progress = 0f;
        float totalTime = 10f;

        while (timer > 0f)
        {
            timer -= MnTime.unscaledDeltaTime;
            progress = timer / totalTime;

            // F0 rounds, so 9.6 seconds left shows 10; the bar empties from full to zero over ten
            // seconds.
            continueTimerLb.text = timer.ToString("F0");
            continueBar.fillAmount = progress;

            yield return new WaitForEndOfFrame();
        }

        // Reaching zero without a close reports a loss.
        Singleton<MnArena>.ins.myAvatar.Win(false);

        yield return null;
    }

    void OnDisable()
    {
        Singleton<MnArena>.ins.OnRoundEnded -= SetWin;
        // Stopping the cash loop here keeps it from playing on if the object is disabled mid
        // count-up.
        Singleton<MnAudio>.ins.cashLoop.Stop();
    }
}
