using UnityEngine;

namespace Shopping
{
    /// <summary>
    /// The player character of the supermarket.
    /// </summary>
    public class PlayerControl : MonoBehaviour
    {
        public GameObject m_currentPlayer;
        public Animator m_currentAnimator;
        public PlayerAnimator m_playerAnimator;
    }
}
