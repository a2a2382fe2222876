/// <summary>
/// 电视节目类型; the value is the Animator's 电视节目 int.
/// </summary>
public enum PartyTVProgramType
{
    普通,
    喜剧,
    恐怖
}
