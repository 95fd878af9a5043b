/*
 * Spawns ticker labels one after another under this object. Each clone starts at spawnLocation,
 * takes the next tip text, and is destroyed after a time set by its width. Spawn then re-schedules
 * itself, so the chain runs until the object goes away; moving the labels is left to the prefab.
 */
using UnityEngine;

public class TextSlider : MonoBehaviour {
    
    public GameObject prefab;
    public float spawnLocation;
    public float destroyTime = 4f;
    public float speed = 1f;
    public float spawnTime = 0.4f;

    int curOrder;
    float mult = 0.0025f;

    void Start () {
        Invoke ("Spawn", 0.2f);
    }

    void Spawn () {
        GameObject clone = Instantiate (prefab);

        clone.transform.SetParent (transform);
        clone.transform.Reset ();
        clone.transform.localPosition = new Vector3 (spawnLocation, 0f, 0f);

        var label = clone.GetComponent<UILabel> ();
        label.text = GetText ();

        // Lifetime is width * 0.0025 / speed + destroyTime / speed; a 800-wide label at speed 1
        // lives 2 + 4 = 6 s.
        Destroy (clone, label.width * mult / speed + destroyTime / speed);

        // The next spawn follows after width * 0.0025 / speed + spawnTime / speed, 2.4 s in that
        // example, so wider texts leave larger gaps.
        Invoke ("Spawn", label.width * mult / speed + spawnTime / speed);
    }

    string GetText () {
        string txt = string.Empty;

        switch (curOrder) {
            case 0:
                // Fills the Day0 text with the player's daily streak.
                txt = Localization.Format ("Day0", Singleton<MnPlayer>.ins.playerSave.dailySerie.ToString ());
                break;
            case 1:     
                txt = Localization.Get ("UseYourPicture");
                break;
            case 2:
                txt = Localization.Get ("YouCanExclude");
                break;
            case 3:
                txt = Localization.Get ("DidYouSeeStore?");
                break;
            case 4:
                txt = Localization.Get ("CheckYourRank");
                break;
            case 5:
                txt = Localization.Get ("YouCanEarnNearMiss");
                break;
        }

        curOrder++;
        // Cycles through the six cases, 0 to 5.
        curOrder %= 6;

        return txt;
    }
}
