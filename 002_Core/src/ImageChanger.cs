/*
 * Swaps sprites and materials on uGUI graphics. Sprites come from RTexture, and the gray material
 * comes from RMaterial. Each sprite setter ignores a null image or an empty name. It also returns
 * early when the current sprite already has the requested name, which avoids reloading.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageChanger
{
    public ImageChanger()
    {
    }

    public static void ChangeSprite(GameObject imageObj, string spriteName)
    {
        ChangeSprite(imageObj.GetComponent<Image>(), string.Empty, spriteName);
    }

    public static void ChangeSprite(Image image, string spriteName)
    {
        ChangeSprite(image, string.Empty, spriteName);
    }

    public static void ChangeSprite(Image image, string spritePath, string spriteName)
    {
        if (image == null || string.IsNullOrEmpty(spriteName)) return;

        if (image.sprite != null && image.sprite.name == spriteName)
            return;

        Sprite sp = RTexture.LoadSprite(spritePath, spriteName);
        if (sp != null)
        {
            image.sprite = sp;
        }
    }
    public static void ChangeSprite(Image image, string spriteName, Vector4 border)
    {
        if (image == null || string.IsNullOrEmpty(spriteName)) return;

        if (image.sprite != null && image.sprite.name == spriteName)
            return;

        Texture2D texture = RTexture.LoadTexture2D(string.Empty, spriteName);
        if (texture != null)
        {
            Rect rect = new Rect(0, 0, texture.width, texture.height);
            // Builds a sliced sprite from the whole texture: pivot at the bottom-left, 100 pixels
            // per unit, no extrusion, with border giving the slice insets.
            Sprite sp = Sprite.Create(texture, rect, Vector2.zero, 100, 0, SpriteMeshType.Tight, border);
            sp.name = image.gameObject.name;
            image.sprite = sp;
        }
    }

    public static void ChangeColor(MaskableGraphic graphic, bool isGray)
    {
        if (graphic == null) return;

        if (isGray)
        {
            Material mat = RMaterial.LoadByRoot("Gray");
            if (mat != null)
            {
                graphic.material = mat;
            }
        }
        else
        {
            // Assigning null makes the graphic fall back to its default material, which removes
            // the gray effect.
            graphic.material = null;
        }
    }

    public static Color SetTransparentGraphic(MaskableGraphic graphic)
    {
        // Only returns a copy with alpha 0; the graphic itself is not changed, so the caller must
        // assign the result.
        Color color = graphic.color;
        return new Color(color.r, color.g, color.b, 0);
    }
}
