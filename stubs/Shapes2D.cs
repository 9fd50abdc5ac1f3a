// Stand-in for Shapes2D: a Shape keeps its fill texture and outline settings; nothing is drawn.
using UnityEngine;

namespace Shapes2D
{
    // A struct, so that a cloned Shape gets its own copy of the settings.
    public struct ShapeSettings
    {
        public Texture2D fillTexture;
        public float outlineSize;
        public Color outlineColor;
    }

    public class Shape : MonoBehaviour
    {
        public ShapeSettings settings;
    }
}
