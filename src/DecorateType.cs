/// <summary>
/// 装饰种类
/// </summary>
public enum DecorateType
{
  通用装饰1,
  通用装饰2,
  沙滩装饰1,
  沙滩装饰2,
  沙滩装饰3,
  万圣节装饰1,
  万圣节装饰2,
  彩色拉花,
  气球,
  水果彩旗,
  生日装饰1,
  生日装饰2,
  错误,
  None,
  /// <summary>
  /// The fruit entries come after 错误 and None, so they are numbered 14 to 16.
  /// </summary>
  水果1,
  水果2,
  水果3
}
