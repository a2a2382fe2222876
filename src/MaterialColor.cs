/// <summary>
/// 物体颜色
/// </summary>
public enum MaterialColor
{
  红,
  蓝,
  绿
}
/// <summary>
/// 物体类型
/// </summary>
public enum PartyBuildingEnum
{
  /// <summary>
  /// None is 0 and is the default; 沙滩 entries are 1 to 10, and 万圣节 entries are 11 to 19.
  /// </summary>
  None,
  沙滩舞台,
  沙滩饮料机,
  沙滩休息区,
  沙滩保龄球馆,
  沙滩旋转木马,
  沙滩烧烤区,
  沙滩游泳池,
  沙滩蹦床,
  沙滩礼物树,
  沙滩厕所,
  万圣节电视,
  万圣节小火车,
  万圣节厕所,
  万圣节拍照,
  万圣节抽奖盒,
  万圣节糖果机,
  万圣节服装,
  万圣节榨汁机,
  万圣节舞台
}
