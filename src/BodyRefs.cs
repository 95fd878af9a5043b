using UnityEngine;

/// <summary>
/// The parts of a car body that the car's scripts and BuilderAll reach.
/// </summary>
public class BodyRefs : MonoBehaviour
{
    // Index 1 is the brake light.
    public GameObject[] backLights;
    public Transform body;
    public DefaultTransform steeringWh;
    // Index 0 puffs on gear changes, index 1 burns with the nitro.
    public BuilderExhaust[] builderExhaust;
    public Transform[] wheels;
    public MeshRenderer paint;
}
