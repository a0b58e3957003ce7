using UnityEngine;

namespace Managers
{
    /// <summary>
    /// Holds the playable characters and the minimap; the chosen character becomes the level's
    /// player.
    /// </summary>
    public class PlayerSwitching : MonoBehaviour
    {
        public GameObject[] m_Players;
        public Camera minimap;

        public GameObject getPlayer(int index)
        {
            LevelManager.instance.m_Player = m_Players[index];
            return m_Players[index];
        }
    }
}
