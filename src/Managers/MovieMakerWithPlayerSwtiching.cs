using UnityEngine;
using Utility;

namespace Managers
{
    /// <summary>
    /// Points the player camera at whichever character is the player now.
    /// </summary>
    public class MovieMakerWithPlayerSwtiching : MonoBehaviour
    {
        public void SetUpNewPlayer()
        {
            CharacterUtil.switchCamToPlayer();
        }
    }
}
