/*
 * Computes a Gerstner-wave offset for a world position by summing four waves that share steepness,
 * wavelength and speed but differ in direction. The phase moves with Time.time, so calling it each
 * frame gives moving displacement: sideways along each wave's direction and vertical as a sine.
 */
using UnityEngine;

namespace StylizedWater
{
    public static class GerstnerWaveDisplacement
    {
        private static Vector3 GerstnerWave(Vector3 position, float steepness, float wavelength, float speed, float direction)
        {
            // Maps direction from 0–1 to −1–1, then to an angle of π times that. Example: 0.75 →
            // 0.5 → π/2, giving d = (0, 1), the +z axis.
            direction = (direction * 2.0f - 1.0f);
            Vector2 d = new Vector2(Mathf.Cos(Mathf.PI * direction), Mathf.Sin(Mathf.PI * direction)).normalized;
            // Example: wavelength 10 gives k ≈ 0.628; steepness 0.5 then gives amplitude a ≈ 0.80.
            float k = 2 * Mathf.PI / wavelength;
            float a = steepness / k;
            float f = k * (Vector2.Dot(d, new Vector2(position.x, position.z)) - speed * Time.time);
            return new Vector3(d.x * a * Mathf.Cos(f), a * Mathf.Sin(f), d.y * a * Mathf.Cos(f));
        }

        /// <summary>
        /// directions must hold at least four entries; a shorter array throws
        /// IndexOutOfRangeException, and entries after the fourth are ignored.
        /// </summary>
        public static Vector3 GetWaveDisplacement(Vector3 position, float steepness, float wavelength, float speed, float[] directions)
        {
            Vector3 waveDisplacement = Vector3.zero;

            waveDisplacement += GerstnerWave(position, steepness, wavelength, speed, directions[0]);
            waveDisplacement += GerstnerWave(position, steepness, wavelength, speed, directions[1]);
            waveDisplacement += GerstnerWave(position, steepness, wavelength, speed, directions[2]);
            waveDisplacement += GerstnerWave(position, steepness, wavelength, speed, directions[3]);

            return waveDisplacement;
        }
    }
}
