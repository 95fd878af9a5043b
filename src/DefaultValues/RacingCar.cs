/*
 * Static writable floats hold default top speed, acceleration and steer speed, shared by every
 * caller.
 */
using UnityEngine;

namespace DefaultValues
{
    public static class RacingCar
    {
        public static float maxSpeed = 7.5f;
        public static float acceleration = 0.2f;
        public static float steerSpeed = 1f;
    }
}
