/*
 * Keeps the program's shared string keys in one place: object names and tags, animator state
 * names, texture folder path prefixes, and keys for guide prompts and voice lines. Other scripts
 * read these static fields instead of repeating literals. CurverManager, for example, passes
 * characterWalk and characterIdle to the current animator's Play and CrossFade. The fields are
 * static and not readonly, so any script can reassign one and every reader sees the change.
 * Several fields hold the same text, such as idle, characterIdle and animalIdle, so a string match
 * cannot tell them apart.
 */
using UnityEngine;
/// <summary>
/// Derives from MonoBehaviour but declares only static members, so no instance is needed to read
/// them.
/// </summary>
public class ConstantTag : MonoBehaviour
{
    /// <summary>
    /// The value is a plain literal, and editing it changes every lookup or comparison that reads
    /// this field.
    /// </summary>
    public static string m_objectDrop = "物体掉落";
    //UI界面刷新特效
    public static string m_refreshUi = "UI刷新特效";
    //玩家
    public static string player = "Player";
    //价格位置
    public static string pricePlace = "价格处";
    //价格标签
    public static string pricePaper = "价格标签";
    //购物车位置
    public static string shopCarPosition = "购物车";
    //工具区购物车位置
    public static string toolShopCarPosition = "工具区购物车";
    //拖放机机械臂
    public static string robotName = "机器台";
    //瓶子位置
    public static string bottlePosition = "瓶子位置";
    //结账台
    public static string collectMoney = "柜台";
    //结账柜台收钱口位置
    public static string collectMoneyEntence = "收钱入口";
    //小票
    public static string packet = "小票";
    //出票引导
    public static string moneytickey = "出票";
    //撕票
    public static string droptickey = "撕票";
    //结账扫描光
    public static string scanLine = "扫描光";
    //强化版
    public static string strongScanLine = "加强扫描光";
    //收钱口特效
    public static string collectMoneyGuild = "收钱口引导";
    //引导
    public static string guide = "引导";
    //零食袋子
    public static string packetTag = "零食袋子";
    //零食
    public static string snack = "零食";
    // 铲动画铲子铲起
    public static string drag = "铲";
    //铲动画倒铲与铲120°
    public static string dragBack = "倒铲";
    //铲动画倒
    public static string drop = "倒";
    //待机动画
    public static string idle = "待机";
    //角色待机动画
    public static string characterIdle = "待机";
    //角色走路
    public static string characterWalk = "走路";
    //饮料路径
    public static string fruitPath = "Texture/Fruit/";
    //工具路径
    public static string toolPath = "Texture/Tool/";
    //小动物动画待机
    public static string animalIdle = "待机";
    //摇头
    public static string animalShake = "摇头";
    //正确
    public static string animalAgree = "正确";
    //鼓掌
    public static string animalCheerUp = "鼓掌";
    //信鸽
    public static string animatorIdle = "随机待机";
    //播放小票语音
    public static string priceTagGuild = "小票语音";
    //第一次引导
    public static string firstGuide = "第一次引导";
    //首次进入零食区-零食选择错误
    public static string firstEnterFruit = "首次进入零食区零食选择错误";
    //首次进入零食区-称重点击错误按钮
    public static string FirstEnterFruitWeight = "零食区首次称重点击错误按钮";
    //首次进入水果区
    public static string firstFruit = "首次进入水果区";
    //首次进入零食区
    public static string firstsnack = "首次进入零食区";
    //首次进入水果区-水果选择错误
    public static string firstEnterSnack = "首次进入水果区水果选择错误";
    //首次进入水果区-称重点击错误按钮
    public static string FirstEnterSnackAreaWeight = "水果区首次称重点击错误按钮";
}
