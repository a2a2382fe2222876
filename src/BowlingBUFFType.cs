/// <summary>
/// 保龄球BUFF类型
/// </summary>
public enum BowlingBUFFType
{
  /// <summary>
  /// None stays first so it is 0, the default of an unset field.
  /// </summary>
  None,
  普通,
  冰球,
  火球,
  变大球,
  分身球
}
