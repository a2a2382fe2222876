/// <summary>
/// 角色的种类
/// </summary>
public enum CharactersEnum
{
  /// <summary>
  /// The values are 0 to 5 in this order, so 奇奇 is 1 here but 0 in AnimalType.
  /// </summary>
  妙妙,奇奇,兔子,蜂猴,狐狸,长颈鹿
}
/// <summary>
/// 角色衣物的种类
/// </summary>
public enum CharacterClothesEnum
{
  /// <summary>
  /// 默认
  /// </summary>
  Default,
  /// <summary>
  /// 衣物1
  /// </summary>
  套装1,
  /// <summary>
  /// 衣物2
  /// </summary>
  套装2,
  /// <summary>
  /// 南瓜装
  /// </summary>
  南瓜装,
  /// <summary>
  /// 魔法装
  /// </summary>
  魔法装,
  /// <summary>
  /// 海盗装
  /// </summary>
  海盗装,
  /// <summary>
  /// 恶魔装
  /// </summary>
  恶魔装
}
