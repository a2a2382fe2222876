/*
 * Logged-out state: shows both login buttons, hides logout and clears Panel.IsLogedIn. The Huawei
 * button leads to the Huawei sign-in state and the guest button to the guest state; handlers added
 * on entry are removed on exit, so repeat visits don't stack them.
 */
using System;
using UnityEngine;

public class HuaweiLoginNormalState : HuaweiLoginStateBase
{
    protected override void OnEnter()
    {
        Panel.huaweiLogin.gameObject.SetActive(true);
        Panel.visitorLogin.gameObject.SetActive(true);
        Panel.logout.gameObject.SetActive(false);
        Panel.IsLogedIn = false;

        //登录按钮
        Panel.huaweiLogin.Click += HuaweiLogin_Click;
        Panel.visitorLogin.Click += VisitorLogin_Click;

    }

    private void HuaweiLogin_Click(object sender, EventArgs e)
    {
        GotoState(STATE_LOGIN_HUAWEI);
    }

    private void VisitorLogin_Click(object sender, EventArgs e)
    {
        GotoState(STATE_LOGIN_VISITOR);
    }

    protected override void OnExit()
    {
        Panel.huaweiLogin.Click -= HuaweiLogin_Click;
        Panel.visitorLogin.Click -= VisitorLogin_Click;

    }

    protected override void OnUpdate()
    {
    }


}
