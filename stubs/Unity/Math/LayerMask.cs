// Stand-in for Unity's UnityEngine.LayerMask (own code; only the members the game calls), plus the
// driver's SetLayerName standing in for the project's layer settings.
namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] _names = new string[32];

        static LayerMask() { _names[0] = "Default"; }

        public int value { get; set; }

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        public static int NameToLayer(string layerName) => layerName == null ? -1 : System.Array.IndexOf(_names, layerName);

        public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? _names[layer] ?? "" : "";

        /// <summary>Sets a project layer name (driver API, not Unity's).</summary>
        public static void SetLayerName(int layer, string name) { _names[layer] = name; }
    }
}
