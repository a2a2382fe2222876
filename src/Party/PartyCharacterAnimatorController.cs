using UnityEngine;

namespace Party
{
    /// <summary>
    /// Drives a character's Animator: walking, being held, cheering and playing in a building.
    /// Each frame it compares the Animator's state with the last one and reports a change as the
    /// exit of the old state and the enter of the new one, which subclasses turn into callbacks.
    /// </summary>
    public class PartyCharacterAnimatorController : MonoBehaviour
    {
        public Animator CharacterAnimator;

        protected PartyCharacterAnimationHashs animHash;
        private int currentState;

        protected virtual void Start()
        {
        }

        public virtual void Init(PartyCharacterAnimationHashs hash)
        {
            animHash = hash;
        }

        private void Update()
        {
            int _state = CharacterAnimator.GetCurrentAnimatorStateInfo(0).fullPathHash;
            if (_state != currentState)
            {
                int _last = currentState;
                currentState = _state;
                SetExitAnimationState(_last);
                SetCurrentAnimationState(_state);
            }
        }

        /// <summary>
        /// Enters the play states of a building.
        /// </summary>
        public void StartPlay()
        {
            CharacterAnimator.SetBool(animHash.PlayBool, true);
        }

        public virtual void StopPlay()
        {
            CharacterAnimator.SetBool(animHash.PlayBool, false);
        }

        public void PlayWalk(bool isWalk)
        {
            CharacterAnimator.SetBool(animHash.WalkBool, isWalk);
        }

        public void PlayPickUp(bool isPickUp)
        {
            CharacterAnimator.SetBool(animHash.PickUpBool, isPickUp);
        }

        public void PlayCheer(bool isCheer)
        {
            CharacterAnimator.SetBool(animHash.CheerBool, isCheer);
        }

        protected virtual void SetCurrentAnimationState(int nameHash)
        {
        }

        protected virtual void SetExitAnimationState(int nameHash)
        {
        }
    }
}
