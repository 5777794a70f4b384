// Stand-in for the Unitycoding utilities (Unitycoding.UnityUtility): rich-text helpers.
using System;
using UnityEngine;

namespace Unitycoding
{
    public static class UnityUtility
    {
        // Wraps text in a rich-text color tag, e.g. <color=#FF0000FF>text</color>.
        public static string ColorString(string text, Color color)
        {
            return "<color=#" + Hex(color.r) + Hex(color.g) + Hex(color.b) + Hex(color.a) + ">" + text + "</color>";
        }

        private static string Hex(float channel)
        {
            return ((int)Math.Round(Math.Clamp(channel, 0f, 1f) * 255f)).ToString("X2");
        }
    }
}
