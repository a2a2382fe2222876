/*
 * Forwards animator state and sub-state-machine enter and exit events to two optional integer
 * callbacks, so code outside the Animator can react to them. Single states pass their full path
 * hash and sub-state machines pass their own path hash, but both go through the same callback
 * pair, so a listener cannot tell which kind fired.
 */
using System;
using UnityEngine;

public class AnimationStateMachine : StateMachineBehaviour
{
    /// <summary>
    /// Null until a listener assigns it; each hook checks for null before invoking.
    /// </summary>
    public Action<int> EnterStateCallback;
    public Action<int> ExitStateCallback;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);
        if (EnterStateCallback != null)
            EnterStateCallback(stateInfo.fullPathHash);
    }


    //OnStateMachineEnter is called when entering a statemachine via its Entry Node
    override public void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        base.OnStateMachineEnter(animator, stateMachinePathHash);
        if (EnterStateCallback != null)
            EnterStateCallback(stateMachinePathHash);
    }

    // OnStateMachineExit is called when exiting a statemachine via its Exit Node
    override public void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
        base.OnStateMachineExit(animator, stateMachinePathHash);
        if (ExitStateCallback != null)
            ExitStateCallback(stateMachinePathHash);
    }


    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateExit(animator, stateInfo, layerIndex);
        if (ExitStateCallback != null)
            ExitStateCallback(stateInfo.fullPathHash);
    }
}
