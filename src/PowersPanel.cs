/*
 * Shows the temporary car's name, three performance bars and its NOS level. Each bar is a base
 * value plus 0.1 per upgrade level.
 */
using UnityEngine;

public class PowersPanel : MonoBehaviour
{
    public UILabel[] infos;

    public UISprite[] sprites;
    public UILabel[] labels;

    public UISprite spriteNos;
    public UILabel labelNos;

    public void Set()
    {
        AssetBody def = Singleton<MnAssets>.ins.dbParts.GetByID(0, Singleton<MnAssets>.ins.tempCarSave.id) as AssetBody;
        infos[0].text = def.assetName;

        // Base 0.5 with two upgrades fills 0.7, and the first label then shows 300 times that, 210
        // Km/h.
        sprites[0].fillAmount = def.perfInfos[0].value + Singleton<MnAssets>.ins.tempCarSave.upgrades.Get(0) * 0.1f;
        sprites[1].fillAmount = def.perfInfos[1].value + Singleton<MnAssets>.ins.tempCarSave.upgrades.Get(1) * 0.1f;
        sprites[2].fillAmount = def.perfInfos[2].value + Singleton<MnAssets>.ins.tempCarSave.upgrades.Get(2) * 0.1f;

        spriteNos.fillAmount = Singleton<MnAssets>.ins.tempCarSave.curNos;
        // NOS is shown as a percentage with one decimal, so 0.45 gives 45.0.
        labelNos.text = (100f * spriteNos.fillAmount).ToString("F1");

        labels[0].text = (300f * sprites[0].fillAmount).ToString("F0") + " Km/h";
        labels[1].text = (100f * sprites[1].fillAmount).ToString("F1");
        labels[2].text = (100f * sprites[2].fillAmount).ToString("F1");
    }
}
