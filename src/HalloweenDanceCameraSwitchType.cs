/// <summary>
/// 相机切换类型
/// </summary>
public enum HalloweenDanceCameraSwitchType
{
  /// <summary>
  /// 位置 is 0, the value of an unset switch type.
  /// </summary>
  位置,
  角度
}
