/// <summary>
/// 镜头种类
/// </summary>
public enum CameraCollect
{
  /// <summary>
  /// The values are 0, 1 and 2, so an unset field reads as 收银1镜头.
  /// </summary>
  收银1镜头,
  收银2镜头,
  主场景镜头
}
