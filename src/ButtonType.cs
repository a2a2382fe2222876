/// <summary>
/// 按钮所在场景
/// </summary>
public enum ButtonType
{
  /// <summary>
  /// 主场景 is 0, so an unset ButtonType reads as 主场景.
  /// </summary>
  主场景,
  二级场景
}
