/*
 * Keeps a list of the arena's non-null online avatars. The list is rebuilt whenever the room
 * updates its players or a round starts. While the arena is in action, it is re-sorted every
 * physics step so the avatar furthest along local z comes first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MnRound : Singleton<MnRound>
{
    public List<OnlineAvatar> onlineAvatarsDistance;

    public static bool isReverse = true;

    public Transform policeCar;

    void Awake()
    {
        base.Awake();

        Singleton<MnUiMain>.ins.RaceLevelLoaded();

        // Both hooks are removed again in OnDestroy so the long-lived singletons stop calling this
        // object once it is gone.
        Singleton<MnRoom>.ins.OnUpdatePlayers += UpdateList;

        Singleton<MnArena>.ins.OnRoundStarted += UpdateList;
    }

    void OnDestroy()
    {
        Singleton<MnUiMain>.ins.RaceLevelUnloaded();

        Singleton<MnRoom>.ins.OnUpdatePlayers -= UpdateList;

        Singleton<MnArena>.ins.OnRoundStarted -= UpdateList;
    }

    void UpdateList()
    {
        onlineAvatarsDistance = new List<OnlineAvatar>();

        for (int i = 0; i < Singleton<MnArena>.ins.onlineAvatars.Length; i++)
        {
            if (Singleton<MnArena>.ins.onlineAvatars[i] != null)
            {
                onlineAvatarsDistance.Add(Singleton<MnArena>.ins.onlineAvatars[i]);
            }
        }
    }

    void FixedUpdate()
    {
        if (Singleton<MnArena>.ins.isAction)
        {
            // Descending local z gives race order: avatars at z 3, 10 and 7 end up ordered 10, 7,
            // 3.
            onlineAvatarsDistance = onlineAvatarsDistance.OrderByDescending(x => x.transform.localPosition.z).ToList();
        }
    }
}
