using UnityEngine;

namespace Player
{
    /// <summary>
    /// The project settings the code names: the screen size and the layer names.
    /// </summary>
    public static class ProjectSettings
    {
        public const int ScreenWidth = 1920;
        public const int ScreenHeight = 1080;

        /// <summary>
        /// Layer names by index.
        /// </summary>
        public static readonly string[] Layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Player", "EventTrigger", "DragObject", "UI3D" };

        /// <summary>
        /// Puts the settings in force.
        /// </summary>
        public static void Apply()
        {
            Screen.SetResolution(ScreenWidth, ScreenHeight, true);
            for (int i = 0; i < Layers.Length; i++)
            {
                Host.LayerNames[i] = Layers[i];
            }
        }
    }
}
