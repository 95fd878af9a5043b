/*
 * Scales a particle system's emission rate with how far its object moved during the last physics
 * step. A stationary object emits nothing.
 */
using UnityEngine;

public class ParticleEmission : MonoBehaviour
{
    public float speedEmission = 1;

    ParticleSystem system;
    float speed;

    Vector3 lastPosition;

    void Start()
    {
        system = GetComponent<ParticleSystem>();
        lastPosition = transform.WorldPos();
    }

    void FixedUpdate()
    {
        // This is the distance per fixed step, not per second, so the rate also depends on the
        // fixed timestep.
        speed = (transform.WorldPos() - lastPosition).magnitude;
        lastPosition = transform.WorldPos();

        // Moving 0.5 units in a step with speedEmission 10 gives an emission rate of 5.
        system.emissionRate = speed * speedEmission;
    }
}
