/// <summary>
/// 水果种类
/// </summary>
public enum FruitType
{
  /// <summary>
  /// The default 0 is 苹果, while 错误 is 8 and None is 9.
  /// </summary>
  苹果,
  山楂,
  杨桃,
  草莓,
  柠檬,
  榴莲,
  葡萄,
  西瓜,
  错误,
  None
}
