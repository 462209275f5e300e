// Stand-in for Unity's UnityEngine.Mathf (own code; only the members the game calls).
using M = System.Math;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)M.PI;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;
        static readonly float Epsilon = float.Epsilon;

        public static float Sin(float f) => (float)M.Sin(f);
        public static float Cos(float f) => (float)M.Cos(f);
        public static float Atan2(float y, float x) => (float)M.Atan2(y, x);
        public static float Sqrt(float f) => (float)M.Sqrt(f);
        public static float Log10(float f) => (float)M.Log10(f);
        public static int Abs(int v) => M.Abs(v);
        public static float Abs(float v) => M.Abs(v);
        public static int Min(int a, int b) => a < b ? a : b;
        public static float Min(float a, float b) => a < b ? a : b;
        public static int Max(int a, int b) => a > b ? a : b;
        public static float Max(float a, float b) => a > b ? a : b;
        public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
        public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
        public static float Clamp01(float v) => Clamp(v, 0f, 1f);
        public static int FloorToInt(float f) => (int)M.Floor(f);
        static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

        public static bool Approximately(float a, float b) =>
            Abs(b - a) < Max(1e-6f * Max(Abs(a), Abs(b)), Epsilon * 8);

        // Smooth 2-D gradient noise in 0..1: hashed gradients at integer corners, blended with a quintic fade.
        public static float PerlinNoise(float x, float y)
        {
            // Gives values that differ from Unity's noise for the same inputs and clamps them to
            // 0..1, while Unity's noise may slightly leave that range.
            int ix = FloorToInt(x), iy = FloorToInt(y);
            float fx = x - ix, fy = y - iy, u = Fade(fx), v = Fade(fy);
            float a = Lerp(Grad(ix, iy, fx, fy), Grad(ix + 1, iy, fx - 1, fy), u);
            float b = Lerp(Grad(ix, iy + 1, fx, fy - 1), Grad(ix + 1, iy + 1, fx - 1, fy - 1), u);
            return Clamp01(0.5f + 0.7f * Lerp(a, b, v));
        }

        static float Fade(float t) => t * t * t * (t * (t * 6 - 15) + 10);

        static float Grad(int ix, int iy, float dx, float dy)
        {
            unchecked
            {
                uint h = (uint)ix * 73856093u ^ (uint)iy * 19349663u;
                h = (h ^ (h >> 13)) * 1274126177u;
                var angle = (h ^ (h >> 16)) * (2 * PI / 4294967296f);
                return Cos(angle) * dx + Sin(angle) * dy;
            }
        }
    }
}
