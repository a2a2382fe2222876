/*
 * Registers itself as HuaweiLogin.Panel on Awake, then applies the Chinese or English sprite
 * config to its buttons and exit dialog. Each sprite goes to the Image on the control's first
 * child, or on confirmContent itself, and that rect is resized to the sprite's size.
 */
using UnityEngine;
using UnityEngine.UI;

public class HuaweiLoginPanel : MonoBehaviour
{
    [SerializeField]
    HuaweiLoginUIConfig zhConf;
    [SerializeField]
    HuaweiLoginUIConfig enConf;

	public bool IsLogedIn { get; set; }

    public AntiSpamClicker huaweiLogin;
    public AntiSpamClicker visitorLogin;

    public GameObject exitConfirmWin;
    public AntiSpamClicker confirmYes;
    public AntiSpamClicker confirmNo;
    public Image confirmContent;

    public AntiSpamClicker logout;

	void Awake()
	{
        // Must run before any other panel registers, since HuaweiLogin.Panel throws on a second
        // instance.
        HuaweiLogin.Panel = this;

        HuaweiLoginUIConfig conf = BabySystem.GetLanguage() == "zh" ? zhConf : enConf;
        InitUI(conf);
	}

    void InitUI(HuaweiLoginUIConfig conf)
    {
        InitImage(huaweiLogin.transform.GetChild(0) as RectTransform, conf.huaweiLogin);
        InitImage(visitorLogin.transform.GetChild(0) as RectTransform, conf.visitorLogin);
        InitImage(confirmYes.transform.GetChild(0) as RectTransform, conf.yes);
        InitImage(confirmNo.transform.GetChild(0) as RectTransform, conf.no);
        InitImage(confirmContent.transform as RectTransform, conf.exitContent);
        InitImage(logout.transform.GetChild(0) as RectTransform, conf.logout);
    }

    void InitImage(RectTransform rect, Sprite spt)
    {
        Image img = rect.GetComponent<Image>();
        img.sprite = spt;

        // The rect takes the sprite's own pixel size, e.g. a 200x80 sprite yields a 200x80 rect.
        rect.sizeDelta = spt.rect.size;
    }
}
