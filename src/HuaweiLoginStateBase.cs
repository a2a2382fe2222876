/*
 * Base for the login states, each an Animator StateMachineBehaviour: the STATE_ constants name
 * Animator states on layer 0, and GotoState switches by playing one of them. Entering a state
 * looks up the HuaweiLoginPanel on the Animator's GameObject before calling OnEnter, and exiting
 * clears Panel after OnExit, so Panel and GotoState work only while the state is active.
 */
using UnityEngine;

public abstract class HuaweiLoginStateBase : StateMachineBehaviour
{
    public const string STATE_LOGED_IN = "LogedInState";
    public const string STATE_LOGIN_HUAWEI = "LoginStateHuawei";
    public const string STATE_LOGIN_VISITOR = "LoginStateVisitor";
    public const string STATE_EXIT = "ExitState";
    public const string STATE_NORMAL = "NormalState";

    protected abstract void OnEnter();
    protected abstract void OnUpdate();
    protected abstract void OnExit();

    protected HuaweiLoginPanel Panel { get; private set; }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Panel = animator.gameObject.GetComponent<HuaweiLoginPanel>();
        OnEnter();
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        OnUpdate();
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        OnExit();
        Panel = null;
    }

    public void GotoState(string stateName)
    {
        Panel.gameObject.GetComponent<Animator>().Play(stateName, 0);
    }

}
