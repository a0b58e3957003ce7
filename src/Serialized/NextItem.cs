/*
 * Serializable pairing of an integer level with an array of Transforms.
 */
using UnityEngine;

namespace Serialized
{
    [System.Serializable]
    public class NextItem
    {
        public int level;
        public Transform[] things;
    }
}
