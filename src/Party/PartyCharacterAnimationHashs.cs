using UnityEngine;

namespace Party
{
    /// <summary>
    /// The Animator parameter hashes every party character uses, worked out once in Awake.
    /// </summary>
    public class PartyCharacterAnimationHashs : MonoBehaviour
    {
        public int WalkBool { get; private set; }
        public int PickUpBool { get; private set; }
        public int CheerBool { get; private set; }
        public int PlayBool { get; private set; }

        protected virtual void Awake()
        {
            WalkBool = Animator.StringToHash("走");
            PickUpBool = Animator.StringToHash("PickUp");
            CheerBool = Animator.StringToHash("欢呼");
            PlayBool = Animator.StringToHash("玩");
        }
    }
}
