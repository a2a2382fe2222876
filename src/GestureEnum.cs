/// <summary>
/// 操作类型
/// </summary>
public enum GestureEnum
{
  /// <summary>
  /// Null is 0, so an unset gesture reads as Null.
  /// </summary>
  Null,
  Drag,
  Rotation
}
