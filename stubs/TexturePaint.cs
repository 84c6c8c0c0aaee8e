// Small working replacement for the texture-paint kit that Draw.cs drives: an influence actor with
// the colour it paints, and the painted object's receiver of Draw's SendMessage("ForceColorUpdate").
using UnityEngine;

public class TexturePaintInfluenceActor : MonoBehaviour
{
    [System.Serializable]
    public class ColorDetails
    {
        /// <summary>Only an actor with addColor on paints.</summary>
        public bool addColor;
        public Color color = Color.white;
    }

    public ColorDetails colorDetails = new ColorDetails();
}

/// <summary>Sits on the painted object, beside its collider and renderer.</summary>
public class TexturePaint : MonoBehaviour
{
    /// <summary>Paints each adding actor's colour into the object's texture at the texel under the
    /// actor, mapped through the collider's bounds in x and y.</summary>
    void ForceColorUpdate()
    {
        Texture2D texture = (Texture2D)renderer.material.mainTexture;
        Bounds bounds = collider.bounds;
        foreach (TexturePaintInfluenceActor actor in FindObjectsOfType<TexturePaintInfluenceActor>())
        {
            if (!actor.colorDetails.addColor) continue;
            Vector3 p = actor.transform.position - bounds.min;
            int x = Mathf.FloorToInt(Mathf.Clamp(p.x / bounds.size.x, 0, 0.9999f) * texture.width);
            int y = Mathf.FloorToInt(Mathf.Clamp(p.y / bounds.size.y, 0, 0.9999f) * texture.height);
            texture.SetPixel(x, y, actor.colorDetails.color);
        }
        texture.Apply();
    }
}
