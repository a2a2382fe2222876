// Plain stand-in for Unity's TextMesh, written for this project: its text is kept as data.
namespace UnityEngine
{
    /// <summary>Text shown in the 3D world.</summary>
    public class TextMesh : Component
    {
        public string text;
    }
}
