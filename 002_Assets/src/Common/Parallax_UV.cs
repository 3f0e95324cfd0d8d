/*
 * Scrolls the material's main texture offset horizontally or vertically, computed from absolute
 * game time; speed 20 at 2 s gives offset -40.
 */
using UnityEngine;

public class Parallax_UV : MonoBehaviour
{
    public float scrollSpeed = 20f; public bool isVertical;

    void Update() {
        float scroll = Time.time * -scrollSpeed;

        if (isVertical) {
            renderer.material.mainTextureOffset = new Vector2(0, scroll);
        }
        else {
            renderer.material.mainTextureOffset = new Vector2(scroll, 0);
        }
        
    }
}
