/*
 * Static access point for the one HuaweiLoginPanel in the scene. The panel registers itself
 * through Panel, IsLogedIn reads the flag on that panel, and each message helper returns Chinese
 * text when BabySystem.GetLanguage() is "zh" and English text otherwise.
 */
using UnityEngine;

public class HuaweiLogin
{
    public const string PREFS_KEY = "HuaweiLoginKey";

    /// <summary>
    /// Reads false while no panel is registered, so callers need not null-check Panel first.
    /// </summary>
    public static bool IsLogedIn { get { return _panel != null && _panel.IsLogedIn; } }

    static HuaweiLoginPanel _panel;
    public static HuaweiLoginPanel Panel
    {
        get { return _panel; }
        set
        {
            // Assigning null always succeeds and clears the slot; assigning a second non-null
            // panel while one is held throws.
            if (_panel != null && value != null)
                throw new System.InvalidOperationException("multiple instances HuaweiLoginPanel");
            _panel = value;
        }
    }

    public static string GetLoginSuccessMessage(bool isVisitor)
    {
        if (isVisitor)
        {
            return BabySystem.GetLanguage() == "zh" ? "游客身份登录成功." : "You loged in as a visitor.";
        }
        return BabySystem.GetLanguage() == "zh" ? "登陆成功." : "Login success.";
    }

    public static string GetLoginFirstMessage()
    {
        return BabySystem.GetLanguage() == "zh" ? "请先登录!" : "Please login first!";
    }

    public static string GetLoginFailedMessage()
    {
        return BabySystem.GetLanguage() == "zh" ? "登录失败." : "Failed to login.";
    }

    public static string GetConnectionProblemMessage()
    {
        return BabySystem.GetLanguage() == "zh" ? "无法连接华为账号服务器." : "Cannot connect to HMS server.";
    }
}
