// Plain stand-in for part of Unity's engine (AnimatorStateInfo, StateMachineBehaviour and Animator enums), written for this project.

namespace UnityEngine
{
    /// <summary>What an Animator layer is playing, as Unity's AnimatorStateInfo.</summary>
    public struct AnimatorStateInfo
    {
        private readonly int m_FullPath;
        private readonly int m_Name;
        private readonly int m_Tag;
        private readonly float m_NormalizedTime;
        private readonly float m_Length;
        private readonly float m_Speed;
        private readonly bool m_Loop;

        internal AnimatorStateInfo(int fullPath, int shortName, int tag, float normalizedTime, float length, float speed, bool loop)
        {
            m_FullPath = fullPath;
            m_Name = shortName;
            m_Tag = tag;
            m_NormalizedTime = normalizedTime;
            m_Length = length;
            m_Speed = speed;
            m_Loop = loop;
        }

        public int fullPathHash => m_FullPath;
        public float normalizedTime => m_NormalizedTime;
        public float length => m_Length;

        public bool IsName(string name)
        {
            int hash = Animator.StringToHash(name);
            return hash == m_FullPath || hash == m_Name;
        }
    }

    /// <summary>A script attached to an Animator state or state machine, as Unity's StateMachineBehaviour.</summary>
    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
        {
        }

        public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash)
        {
        }
    }

    /// <summary>What an Animator does when its renderers are not visible.</summary>
    public enum AnimatorCullingMode
    {
        AlwaysAnimate = 0,
        CullUpdateTransforms = 1,
    }

    /// <summary>Which clock an Animator follows.</summary>
    public enum AnimatorUpdateMode
    {
        UnscaledTime = 2
    }

    /// <summary>The type of an Animator parameter.</summary>
    public enum AnimatorControllerParameterType
    {
        Int = 3,
        Bool = 4,
        Trigger = 9
    }
}
