/*
 * Serializable pairing of one GameObject reference with a single boolean flag.
 */
using UnityEngine;

namespace Serialized
{
    [System.Serializable]
    public class StatePreserver
    {
        public GameObject item;
        public bool preState;
    }
}
