/// <summary>
/// Layer names shared as strings so they match the layers set up in the Unity project.
/// </summary>
public static class LayersName
{
    public const string Default = "Default";
    public const string UI = "UI";
    public const string EventTrigger = "EventTrigger";
    public const string DragObject = "DragObject";
    public const string UI3D = "UI3D";
    public const string Player = "Player";
    public const string TransparentFX = "TransparentFX";
}
