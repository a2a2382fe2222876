// Plain stand-in for the Talmenix toast message, written for this project: it prints the message.
using UnityEngine;

namespace Talmenix.Framework.Extension
{
    /// <summary>A short message over the game.</summary>
    public static class Toast
    {
        public static void Show(string message, float seconds) => Host.Print("[toast] " + message);
    }
}
