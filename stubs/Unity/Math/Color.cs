// Stand-in for Unity's UnityEngine.Color (own code; only the members the game calls).
namespace UnityEngine
{
    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color cyan => new Color(0, 1, 1);
        public static Color white => new Color(1, 1, 1);
    }
}
