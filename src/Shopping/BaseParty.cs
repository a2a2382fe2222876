using UnityEngine;

namespace Shopping
{
    /// <summary>
    /// Base of a party lesson that decides what to spawn.
    /// </summary>
    public abstract class BaseParty : MonoBehaviour
    {
        /// <summary>
        /// Decides what the party spawns.
        /// </summary>
        public abstract void JudgeSpawn();
    }
}
