/// <summary>
/// 舞蹈按钮的类型
/// </summary>
public enum PartyDanceButtonEnum
{
  /// <summary>
  /// 按钮1 to 按钮6 are 0 to 5, and the 滑动 entries start at 6 (LeftDrag is 滑动14, MoveLeftCricle 滑动圆14).
  /// </summary>
  按钮1,
  按钮2,
  按钮3,
  按钮4,
  按钮5,
  按钮6,
  LeftDrag,
  滑动16,
  滑动31,
  滑动34,
  滑动36,
  滑动64,
  MoveLeftCricle,
  滑动圆36
}
/// <summary>
/// 舞蹈特效类型
/// </summary>
public enum PartyDanceEffectEnum
{
  None,
  泡泡拖尾特效,
  叶子拖尾特效,
  星星拖尾特效,
  爱心拖尾特效,
  花朵拖尾特效,
  雪花拖尾特效,
  音符拖尾特效,
  羽毛拖尾特效,
  蝴蝶舞蹈特效
}
