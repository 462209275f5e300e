using System.Collections.Generic;
using UnityEngine;

namespace Extensions
{
    public static class LayerMaskExtensions
    {
        /// <summary>
        /// The names of the layers whose bits are set, lowest layer first.
        /// </summary>
        public static string[] MaskToNames(this LayerMask mask)
        {
            var names = new List<string>();
            for (int layer = 0; layer < 32; layer++)
            {
                if ((mask.value & (1 << layer)) != 0)
                    names.Add(LayerMask.LayerToName(layer));
            }
            return names.ToArray();
        }
    }
}
