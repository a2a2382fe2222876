/// <summary>
/// 保龄球玩具状态
/// </summary>
public enum BowlingToys
{
  /// <summary>
  /// None stays first so it is 0, the default of an unset field.
  /// </summary>
  None,
  狗熊,
  盘子,
  汽车,
  飞机,
  机器人,
  音乐球,
  小黄鸭,
  布娃娃,
  小书包
}
