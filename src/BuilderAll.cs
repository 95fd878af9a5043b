using UnityEngine;
using DefaultValues;

/// <summary>
/// Builds a car under itself from the part tables: the body, a wheel at each of the body's wheel
/// points, the colour on the body's paint. A RacingBody above gets the body's handling.
/// </summary>
public class BuilderAll : MonoBehaviour
{
    BuilderData data;
    GameObject body;

    public void BuildData(BuilderData value)
    {
        data = value;
    }

    public void BuildAll()
    {
        if (body)
            Destroy(body);

        AssetBody assetBody = MnAssets.ins.dbParts.GetByID(0, data.body) as AssetBody;
        body = Instantiate(assetBody.gameObject);
        body.transform.SetParent(transform);
        body.transform.Reset();
        BodyRefs bodyRefs = body.GetComponent<BodyRefs>();

        AssetWheel assetWheel = MnAssets.ins.dbParts.GetByID(1, data.wheel) as AssetWheel;
        foreach (Transform point in bodyRefs.wheels)
        {
            GameObject wheel = Instantiate(assetWheel.gameObject);
            wheel.transform.SetParent(point);
            wheel.transform.Reset();
        }

        AssetColor assetColor = MnAssets.ins.dbColors.GetByID(data.color) as AssetColor;
        bodyRefs.paint.material.color = assetColor.tintColor;

        RacingBody racingBody = GetComponentInParent<RacingBody>();
        if (racingBody)
        {
            racingBody.bodyRefs = bodyRefs;
            racingBody.maxSpeed = RacingCar.maxSpeed * Stat(assetBody, 0);
            racingBody.acceleration = RacingCar.acceleration * Stat(assetBody, 1);
            racingBody.steerSpeed = RacingCar.steerSpeed * Stat(assetBody, 2);
        }
    }

    // The stat as PowersPanel shows it: the body's base value plus 0.1 per upgrade.
    float Stat(AssetBody assetBody, int index)
    {
        return assetBody.perfInfos[index].value + data.upgrades.Get(index) * 0.1f;
    }
}
