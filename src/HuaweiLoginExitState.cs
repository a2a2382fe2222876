/*
 * Handles logout confirmation: entering pops the confirm window in, and Yes and No are wired up
 * only once that 0.35 s animation ends. No returns to logged-in. Yes calls HuaWeiAccount.SignOut
 * only for a stored Huawei login (positive key) and otherwise clears the key directly; a failed
 * sign-out keeps the key. Leaving unhooks both buttons, shrinks the window and then deactivates
 * it.
 */
using Talmenix.HuaWeiSystem;
using DG.Tweening;
using System;
using UnityEngine;

public class HuaweiLoginExitState : HuaweiLoginStateBase
{

    //退出确认窗体背景
    Transform bg;

    Tween tween;

    protected override void OnEnter()
    {
        Panel.exitConfirmWin.SetActive(true);
        bg = Panel.exitConfirmWin.transform.GetChild(0);
        // A shrink from the last exit still running would hide the window when it ends.
        bg.DOKill();
        bg.localScale = Vector3.zero;
         tween = bg.DOScale(1, 0.35f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            Panel.confirmYes.Click += ConfirmYes_Click;
            Panel.confirmNo.Click += ConfirmNo_Click;
        });
    }

    private void ConfirmNo_Click(object sender, EventArgs e)
    {
        GotoState(STATE_LOGED_IN);
    }

    private void ConfirmYes_Click(object sender, EventArgs e)
    {
        int iLoginType = PlayerPrefs.GetInt("HuaweiLoginKey", 0);
        if (iLoginType > 0)//游客登录不需要调用华为接口
        {
            HuaWeiAccount.SignOut(OnSignOutCallback);
        }
        else
        {
            DoSignOut();
        }
    }

    protected override void OnExit()
    {
        // Exiting before the pop-in finishes kills it without running its OnComplete, so the
        // buttons were never hooked and the removals below change nothing.
        if (tween != null)
            tween.Kill();

        Panel.confirmYes.Click -= ConfirmYes_Click;
        Panel.confirmNo.Click -= ConfirmNo_Click;
        bg.DOScale(0, 0.2f).SetEase(Ease.InBack).OnComplete(() =>
        {
            bg.parent.gameObject.SetActive(false);
        });
    }

    protected override void OnUpdate()
    {

    }

    private void OnSignOutCallback(string arg0)
    {
        //退出成功
        if (arg0 == "1")
        {
            DoSignOut();
        }
        else//退出失败，记住登录状态，不修改preference值
        {
            GotoState(STATE_LOGED_IN);
        }
    }

    private void DoSignOut()
    {
        PlayerPrefs.DeleteKey("HuaweiLoginKey");
        PlayerPrefs.Save();
        GotoState(STATE_NORMAL);
    }

}
