/*
 * Guest login finishes on entry: it saves key -1, shows the guest success toast and moves straight
 * to logged-in.
 */
using UnityEngine;

public class HuaweiLoginLoginVisitorState : HuaweiLoginStateBase
{

    protected override void OnEnter()
    {
        PlayerPrefs.SetInt("HuaweiLoginKey", -1);
        PlayerPrefs.Save();
        Talmenix.Framework.Extension.Toast.Show(HuaweiLogin.GetLoginSuccessMessage(true), 2);
        //状态跳转到“已登录”
        GotoState(STATE_LOGED_IN);
    }

    protected override void OnExit()
    {
    }

    protected override void OnUpdate()
    {
    }
}
