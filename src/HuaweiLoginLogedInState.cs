/*
 * Logged-in state: shows only the logout button, sets Panel.IsLogedIn, and routes a logout click
 * to the exit state; the handler is removed on exit so re-entry never stacks duplicates.
 */
using System;
using UnityEngine;

public class HuaweiLoginLogedInState : HuaweiLoginStateBase
{
    protected override void OnEnter()
    {
        Panel.huaweiLogin.gameObject.SetActive(false);
        Panel.visitorLogin.gameObject.SetActive(false);
        Panel.logout.gameObject.SetActive(true);
        Panel.IsLogedIn = true;
        Panel.logout.Click += Logout_Click;
    }

    private void Logout_Click(object sender, EventArgs e)
    {
        GotoState(STATE_EXIT);
    }

    protected override void OnExit()
    {
        Panel.logout.Click -= Logout_Click;
    }

    protected override void OnUpdate()
    {
    }
}
