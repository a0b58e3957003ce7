/*
 * Serializable record linking a level string to a player Transform and a GameObject holding that
 * level's specifics.
 */
using UnityEngine;

namespace Serialized
{
    [System.Serializable]
    public class LevelSetUps
    {
        //for the single level
        public string level;
        public Transform  m_playerPosition;
        public GameObject m_LevelSpecifics;
    }
}
