/// <summary>
/// ぬいぐるみの種類
/// </summary>
public enum AnimalType
{
  /// <summary>
  /// As the only member, 奇奇 is 0, the value of any unset AnimalType.
  /// </summary>
  奇奇
}
