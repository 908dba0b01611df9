/*
 * Stand-in for the uGUI colour picker asset: it holds the colour it is given, and packs colours
 * into one RGBA integer and back.
 */
using UnityEngine;

namespace uGUIColorPicker
{
    public class ColorPicker : MonoBehaviour
    {
        public Color CurrentColor { get; private set; }

        public void SetColor(Color color)
        {
            CurrentColor = color;
        }

        public static uint ColorToUInt(Color32 c)
        {
            return (uint)(c.r << 24 | c.g << 16 | c.b << 8 | c.a);
        }

        public static Color32 UIntToColor32(uint value)
        {
            return new Color32((byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
        }
    }
}
