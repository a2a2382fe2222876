/// <summary>
/// The game's scenes; each name is the scene's name.
/// </summary>
public enum ProjectSceneEnum
{
    WelcomeScene,
    loading,
    主场景,
    超市室内场景,
    沙滩派对,
    万圣节派对,
    沙滩舞台,
    万圣节舞台,
    保龄球场景,
}
