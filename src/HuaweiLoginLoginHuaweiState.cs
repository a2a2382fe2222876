using Talmenix.HuaWeiSystem;
using System;
using UnityEngine;

public class HuaweiLoginLoginHuaweiState : HuaweiLoginStateBase
{

    /// <summary>
    /// The guest button stays live while sign-in is pending, so the user can switch to guest before
    /// the reply arrives.
    /// </summary>
    protected override void OnEnter()
    {
        Panel.visitorLogin.Click += VisitorLogin_Click;
        //点击“华为家庭账号登录”按钮，成功进入已登录状态；失败则  返回至未登录初始状态
        HuaWeiAccount.SignIn(OnSignInCallback);

    }

    protected override void OnExit()
    {
        Panel.visitorLogin.Click -= VisitorLogin_Click;
    }

    protected override void OnUpdate()
    {
    }

    private void VisitorLogin_Click(object sender, EventArgs e)
    {
        GotoState(STATE_LOGIN_VISITOR);
    }

    /// <summary>
    /// Only "1" counts as success and stores key 1; any other reply shows a toast and returns to
    /// the normal state. A reply that comes after this state exited (the user chose guest
    /// meanwhile) is ignored.
    /// </summary>
    private void OnSignInCallback(string arg)
    {
        if (Panel == null)
        {
            return;
        }
        //登录成功
        if (arg == "1")
        {
            PlayerPrefs.SetInt("HuaweiLoginKey", 1);
            PlayerPrefs.Save();

            Talmenix.Framework.Extension.Toast.Show(HuaweiLogin.GetLoginSuccessMessage(false),2);

            //状态跳转到“已登录”
            GotoState(STATE_LOGED_IN);
        }
        else
        {
            Talmenix.Framework.Extension.Toast.Show(HuaweiLogin.GetLoginFailedMessage(),2);
            //状态跳转到“未登录”初始登录状态
            GotoState(STATE_NORMAL);
        }
    }

}
