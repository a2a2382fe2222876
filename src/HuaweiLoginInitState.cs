/*
 * Entry state: resets the panel to the logged-out layout with the confirm window hidden, then
 * routes by the stored key, 0 to the normal state and anything else (Huawei 1, guest -1) straight
 * to logged-in.
 */
using UnityEngine;

public class HuaweiLoginInitState : HuaweiLoginStateBase
{

    protected override void OnEnter()
    {
        Panel.exitConfirmWin.SetActive(false);
        Panel.huaweiLogin.gameObject.SetActive(true);
        Panel.visitorLogin.gameObject.SetActive(true);
        Panel.logout.gameObject.SetActive(false);

        //首次登录，获取默认值 0 ；华为登录=1 ，游客登录=-1
        int iLoginType = PlayerPrefs.GetInt("HuaweiLoginKey", 0);
        //首次登录，跳转到正常登录状态
        if(iLoginType==0)
        {
            GotoState(STATE_NORMAL);
        }
        else
        {
            //登录过，直接跳转至已登录状态
            GotoState(STATE_LOGED_IN);
        }
    }

    protected override void OnExit()
    {    }

    protected override void OnUpdate()
    {    }


}
