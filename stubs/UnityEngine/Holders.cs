/*
 * Stand-in for the Unity engine's plain components and assets: they hold what the scripts set and
 * read, and nothing renders, plays or simulates them.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeRotation = 112
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
    }

    public class Collider : Component
    {
    }

    public class WheelCollider : Collider
    {
        public float suspensionDistance = 0.3f;
    }

    /// <summary>Sent by the host with OnCollisionEnter.</summary>
    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public void SetColor(string name, Color value) { colors[name] = value; }
        public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : Color.white; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
    }

    public class Renderer : Component
    {
        public Material[] materials;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Width and height are dropped. Unlike Unity's texture, which takes that size, this one
        /// has none.
        /// </summary>
        public Texture2D(int width, int height) { }

        /// <summary>Keeps the file's bytes, so that a host can tell which picture is shown.</summary>
        public byte[] bytes { get; private set; }

        /// <summary>
        /// Accepts any bytes and returns true, where Unity returns false for data it cannot decode.
        /// Nothing is decoded, and the bytes are only kept.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            bytes = data;
            return true;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class Sprite : Object
    {
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
        public static bool pause;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName;
    }
}
