// Stand-in for the Unity engine: renderers, materials, sprites and text meshes as plain data.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material shared;
        public string sortingLayerName = "Default";
        public int sortingOrder;

        public Material sharedMaterial
        {
            get { if (shared == null) shared = new Material(); return shared; }
            set { shared = value; }
        }

        /// <summary>
        /// Unity takes a renderer's bounds from its rendered geometry. With no mesh here, a plain
        /// Renderer reports a zero-size box at the transform's position.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class MeshRenderer : Renderer
    {
        /// <summary>The extent of the text of a TextMesh on the same object, else nothing.</summary>
        public override Bounds bounds
        {
            get
            {
                TextMesh tm = GetComponent<TextMesh>();
                return tm == null ? base.bounds : tm.Bounds();
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        public override Bounds bounds
        {
            get
            {
                if (sprite == null) return base.bounds;
                // The box is centred on the transform's position and ignores the sprite's pivot
                // and the object's rotation. Unity's bounds enclose the rotated sprite as placed
                // by its pivot.
                Vector3 size = Vector3.Scale(new Vector3(sprite.rect.width, sprite.rect.height) / sprite.pixelsPerUnit, transform.lossyScale);
                return new Bounds(transform.position, new Vector3(Math.Abs(size.x), Math.Abs(size.y), 0f));
            }
        }
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;

        public Material() { name = "Default-Material"; }
    }

    public class Sprite : Object
    {
        public Rect rect;
        public float pixelsPerUnit = 100f;

        public Rect textureRect { get { return rect; } }
    }

    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public float characterSize = 1f;
        public int fontSize;

        /// <summary>World extent of the text: a glyph is taken as 0.1 units wide at character size 1, a line as 0.13 high.</summary>
        internal Bounds Bounds()
        {
            string[] lines = (text ?? "").Split('\n');
            int longest = 0;
            foreach (string l in lines) longest = Math.Max(longest, l.Length);
            float scale = characterSize * (fontSize == 0 ? 1f : fontSize / 13f);
            Vector3 size = Vector3.Scale(new Vector3(longest * 0.1f * scale, lines.Length * 0.13f * scale), transform.lossyScale);
            return new Bounds(transform.position, new Vector3(Math.Abs(size.x), Math.Abs(size.y), 0f));
        }
    }
}
