/*
 * Resizes and repositions every GUITexture found in the scene to match the current screen size,
 * picking a rule by each texture's object name. Most rules scale fixed base numbers by
 * Screen.width or Screen.height. The boost, bonus and Item rules also move or resize a GUIText,
 * either on the texture's own object or on its parent. This runs once per instance on Awake, so it
 * reflects the screen size at that moment.
 */
using System;
using UnityEngine;

[Serializable]
public class AjustaPsicoesBotoes : MonoBehaviour
{
    public virtual void Awake()
    {
        // Collects the scene's GUITexture components once; each one is then matched by name
        // against the rules below, and the first matching rule wins.
        GUITexture[] textures = (GUITexture[]) UnityEngine.Object.FindObjectsOfType(typeof (GUITexture));
        int i = 0;

        for (int count = textures.Length; i < count; ++i)
        {
            float offset;
            float size;
            float offsetY;
            float height;

            // These are substring tests, so any name containing these words lands here first, even
            // if it also contains "Item". The sizes use integer arithmetic and truncate before the
            // float cast: at width 800, offset is -25600/480 = -53 and size is 52000/480 = 108.
            if (textures[i].name.Contains("kick") || textures[i].name.Contains("punch") || textures[i].name.Contains("pause"))
            {
                offset = (float) (-32 * Screen.width / 480);
                size = (float) (65 * Screen.width / 480);
                textures[i].pixelInset = new Rect(offset, offset, size, size);
            }
            else if (textures[i].name.Contains("tap") || textures[i].name.Contains("sword"))
            {
                // Same square shape but against a base of 380, so these come out larger: at width
                // 760 the inset is (-64, -64, 130, 130).
                offset = (float) (-32 * Screen.width / 380);
                size = (float) (65 * Screen.width / 380);
                textures[i].pixelInset = new Rect(offset, offset, size, size);
            }
            else
            {
                float textOffset;

                // Item objects must also carry a GUIText on the same object. The label's y offset
                // follows the screen height, while the texture follows the screen width.
                if (textures[i].name.Contains("Item"))
                {
                    offset = (float) (-23 * Screen.width / 480);
                    size = (float) (40 * Screen.width / 480);
                    textures[i].pixelInset = new Rect(offset, offset, size, size);
                    textOffset = -48.54638f * Screen.height / 600;
                    Vector2 pixelOffset = textures[i].gameObject.guiText.pixelOffset;
                    // Vector2 is a struct, so the copy is changed and assigned back; setting the
                    // property's y in place would not compile.
                    pixelOffset.y = textOffset;
                    textures[i].gameObject.guiText.pixelOffset = pixelOffset;
                }
                else if (textures[i].name.Equals("backBoost"))
                {
                    // These use float division, so nothing truncates. x and width follow the
                    // screen width while y and height follow the screen height, so the rectangle
                    // stretches with the aspect ratio.
                    offset = -226.6f * Screen.width / 1073f;
                    offsetY = -101.4f * Screen.height / 671f;
                    size = 473.63f * Screen.width / 1073f;
                    height = 160.2f * Screen.height / 671f;
                    textures[i].pixelInset = new Rect(offset, offsetY, size, height);
                    float boostTextOffset = -48.188f * Screen.width / 1073f;
                    // The label sits on the parent object, not on the texture's own object. Its x
                    // and y are written in two passes, and each pass re-reads the offset before
                    // changing one axis.
                    Vector2 pixelOffset = textures[i].gameObject.transform.parent.gameObject.guiText.pixelOffset;
                    pixelOffset.x = boostTextOffset;
                    textures[i].gameObject.transform.parent.gameObject.guiText.pixelOffset = pixelOffset;
                    boostTextOffset = -4.5f * Screen.height / 671f;
                    pixelOffset = textures[i].gameObject.transform.parent.gameObject.guiText.pixelOffset;
                    pixelOffset.y = boostTextOffset;
                    textures[i].gameObject.transform.parent.gameObject.guiText.pixelOffset = pixelOffset;
                    // The font size is truncated to an int: 33 at width 1073, and 24 at width 800.
                    textures[i].gameObject.transform.parent.gameObject.guiText.fontSize = (int) (33 * Screen.width / 1073f);
                }
                else if (textures[i].name.Equals("boost"))
                {
                    offset = (float) (-32 * Screen.width / 480);
                    size = (float) (45 * Screen.width / 480);
                    // The width is 1.65 times the height: at width 480 the inset is (-32, -32,
                    // 74.25, 45).
                    textures[i].pixelInset = new Rect(offset, offset, size * 1.65f, size);
                }
                else if (textures[i].name.Equals("1") || textures[i].name.Equals("2") || textures[i].name.Equals("3") || textures[i].name.Equals("4") || textures[i].name.Equals("5"))
                {
                    offset = (float) (-32 * Screen.width / 480);
                    size = (float) (15 * Screen.width / 480);
                    // Thin bars whose height uses float division on the screen height: at 480x671
                    // the inset is (-32, -32, 15, 80).
                    height = 80 * Screen.height / 671f;
                    textures[i].pixelInset = new Rect(offset, offset, size, height);
                }
                else if (textures[i].name.Equals("backBonus"))
                {
                    // Same geometry and parent-label handling as backBoost, applied to the bonus
                    // group.
                    offset = -226.6f * Screen.width / 1073f;
                    offsetY = -101.4f * Screen.height / 671f;
                    size = 473.63f * Screen.width / 1073f;
                    height = 160.2f * Screen.height / 671f;
                    textures[i].pixelInset = new Rect(offset, offsetY, size, height);
                    textOffset = -48.188f * Screen.width / 1073f;
                    Vector2 pixelOffset = textures[i].gameObject.transform.parent.gameObject.guiText.pixelOffset;
                    pixelOffset.x = textOffset;
                    textures[i].gameObject.transform.parent.gameObject.guiText.pixelOffset = pixelOffset;
                    textOffset = -4.5f * Screen.height / 671f;
                    pixelOffset = textures[i].gameObject.transform.parent.gameObject.guiText.pixelOffset;
                    pixelOffset.y = textOffset;
                    textures[i].gameObject.transform.parent.gameObject.guiText.pixelOffset = pixelOffset;
                    textures[i].gameObject.transform.parent.gameObject.guiText.fontSize = (int) (33 * Screen.width / 1073f);
                }
                else if (textures[i].name.Equals("bonus"))
                {
                    offset = (float) (-32 * Screen.width / 480);
                    size = (float) (45 * Screen.width / 480);
                    textures[i].pixelInset = new Rect(offset, offset, size * 1.65f, size);
                }
                else if (textures[i].name.Equals("1b") || textures[i].name.Equals("2b") || textures[i].name.Equals("3b") || textures[i].name.Equals("4b") || textures[i].name.Equals("5b"))
                {
                    offset = (float) (-32 * Screen.width / 480);
                    size = (float) (15 * Screen.width / 480);
                    height = 80 * Screen.height / 671f;
                    textures[i].pixelInset = new Rect(offset, offset, size, height);
                }
                else
                {
                    // Integer division again: at height 768, 610*768/600 = 780 and -307*768/600 =
                    // -392. Names matching no rule, including these two, are left unchanged.
                    float barrierHeight = 610 * Screen.height / 600;
                    float barrierY = -307 * Screen.height / 600;

                    if (textures[i].name.Equals("BarreiraDireita"))
                    {
                        // Keeps the existing x, so only the vertical span and the width change;
                        // the width is 16% of the screen.
                        textures[i].pixelInset = new Rect(textures[i].pixelInset.x, barrierY, Screen.width * 0.16f, barrierHeight);
                    }
                    else if (textures[i].name.Equals("BarreiraEsquerda"))
                    {
                        // A negative width makes the rectangle extend left from x, mirroring the
                        // right barrier.
                        textures[i].pixelInset = new Rect(textures[i].pixelInset.x, barrierY, -Screen.width * 0.16f, barrierHeight);
                    }
                }
            }
        }
    }
}
