// Plain stand-in for part of Unity's engine (AnimatorStateInfo, StateMachineBehaviour and Animator enums), written for this project.
using System;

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

        /// <summary>Hash of the state's full path ("Base Layer.Sub.State").</summary>
        public int fullPathHash { get { return m_FullPath; } }
        /// <summary>Hash of the state's own name.</summary>
        public int shortNameHash { get { return m_Name; } }
        /// <summary>Old name of fullPathHash.</summary>
        public int nameHash { get { return m_FullPath; } }
        /// <summary>Hash of the state's tag.</summary>
        public int tagHash { get { return m_Tag; } }
        /// <summary>Time in the state in loops: the integer part counts loops, the fraction is the progress.</summary>
        public float normalizedTime { get { return m_NormalizedTime; } }
        /// <summary>Length of the state in seconds.</summary>
        public float length { get { return m_Length; } }
        /// <summary>Playback speed of the state.</summary>
        public float speed { get { return m_Speed; } }
        /// <summary>Speed multiplier of the state.</summary>
        public float speedMultiplier { get { return 1f; } }
        /// <summary>True for a looping state.</summary>
        public bool loop { get { return m_Loop; } }

        /// <summary>True if name is the state's full path or its own name.</summary>
        public bool IsName(string name)
        {
            int hash = Animator.StringToHash(name);
            return hash == m_FullPath || hash == m_Name;
        }

        /// <summary>True if the state has that tag.</summary>
        public bool IsTag(string tag)
        {
            return Animator.StringToHash(tag) == m_Tag;
        }
    }

    /// <summary>A script attached to an Animator state or state machine, as Unity's StateMachineBehaviour.</summary>
    public abstract class StateMachineBehaviour : ScriptableObject
    {
        /// <summary>Called when the Animator enters a state this behaviour is on (or inside).</summary>
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        /// <summary>Called on each Animator update while in the state.</summary>
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        /// <summary>Called when the Animator leaves the state.</summary>
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        /// <summary>Root motion callback (never called by this stand-in, which has no root motion).</summary>
        public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        /// <summary>IK callback (never called by this stand-in).</summary>
        public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        /// <summary>Called when the Animator enters the (sub-)state machine this behaviour is on.</summary>
        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
        {
        }

        /// <summary>Called when the Animator leaves the (sub-)state machine this behaviour is on.</summary>
        public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash)
        {
        }
    }

    /// <summary>What an Animator does when its renderers are not visible.</summary>
    public enum AnimatorCullingMode
    {
        /// <summary>Always animate.</summary>
        AlwaysAnimate = 0,
        /// <summary>Update transforms only when visible.</summary>
        CullUpdateTransforms = 1,
        /// <summary>Stop completely when not visible.</summary>
        CullCompletely = 2
    }

    /// <summary>Which clock an Animator follows.</summary>
    public enum AnimatorUpdateMode
    {
        /// <summary>Scaled game time.</summary>
        Normal = 0,
        /// <summary>Physics steps (advanced with scaled time in this stand-in).</summary>
        AnimatePhysics = 1,
        /// <summary>Unscaled time (animates while Time.timeScale is 0).</summary>
        UnscaledTime = 2
    }

    /// <summary>The type of an Animator parameter.</summary>
    public enum AnimatorControllerParameterType
    {
        /// <summary>Float parameter.</summary>
        Float = 1,
        /// <summary>Int parameter.</summary>
        Int = 3,
        /// <summary>Bool parameter.</summary>
        Bool = 4,
        /// <summary>Trigger parameter.</summary>
        Trigger = 9
    }
}
