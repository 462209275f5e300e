/*
 * Adds an instantiated copy of a prefab as a child of a Transform, and destroys the first direct
 * child whose name begins with a given prefix.
 */
using System.Linq;
using UnityEngine;

namespace Extensions
{


    public static class TransformExtensions
    {
        public static void AddChild(this Transform transform, string childNameStart, GameObject newCharacterModel,
            bool worldPositionStays = false)
        {
            var newModel = Object.Instantiate(newCharacterModel);
            newModel.transform.SetParent(transform, worldPositionStays);
        }

        public static void DestroyChild(this Transform transform, string childNameStart)
        {
            // Casting the Transform enumerates only its direct children, in order. If no child
            // matches, nothing is destroyed.
            var child = transform.Cast<Transform>().FirstOrDefault(x => x.name.StartsWith(childNameStart));
            if (child)
                GameObject.Destroy(child.gameObject);
        }
    }
}
