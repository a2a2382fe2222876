/// <summary>
/// Beverage defaults to None (0); CameraType has five values, 0 to 4.
/// </summary>
public enum Beverage
{
  None,
  饮料
}
public enum CameraType
{
  饮料区1,
  饮料区2,
  饮料区3,
  饮料区4,
  饮料区5
}
