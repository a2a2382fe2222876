/// <summary>
/// Shares the tag text Terrain as a static, assignable string field.
/// </summary>
public class TagsName
{
    public static string Terrain = "Terrain";
}
