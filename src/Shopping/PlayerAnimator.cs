using UnityEngine;

namespace Shopping
{
    /// <summary>
    /// The character's answers to a drop.
    /// </summary>
    public class PlayerAnimator : MonoBehaviour
    {
        /// <summary>Plays the right-drop animation.</summary>
        public void PlayAgreeAniamtor()
        {
            GetComponent<Animator>().Play(ConstantTag.animalAgree);
        }

        /// <summary>Plays the wrong-drop animation.</summary>
        public void PlayWrongAnimator()
        {
            GetComponent<Animator>().Play(ConstantTag.animalShake);
        }
    }
}
