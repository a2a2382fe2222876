using UnityEngine;

namespace ShootCanGame
{
    /// <summary>
    /// A level's end detector; the levels hold one but nothing reads it.
    /// </summary>
    public class OverDetect : MonoBehaviour
    {
    }
}
