/*
 * Shows a hero's sprite as an icon in a shared "grid" under a "Top" object found beside this
 * object's parent. Start creates the grid if needed, then either adds an icon named after the
 * sprite or raises that icon's count label. OnDisable undoes this by lowering the count or
 * destroying the icon. Both then call reposition, which lays out the active icons in centered
 * rows.
 */
using UnityEngine;

public class HeroTopIconScript : MonoBehaviour {
    public UISprite sprite;
    UIGrid grid;
    GameObject spriteObject;

    void OnEnable()
    {
    
    }

    void Update () {

    }

    void Start () {
        if (sprite == null)
        {
            return;
        }
        
        GameObject top = null;
        if (gameObject.transform.parent != null)
        {
            // "Top" is searched under the grandparent, so this object and Top must share that
            // ancestor.
            if (gameObject.transform.parent.transform.parent.FindChild("Top") != null)
            {
                top = gameObject.transform.parent.transform.parent.FindChild("Top").gameObject;
            }
        }

        if (top == null)
        {
            return;
        }
        // The first icon under a given Top builds the grid and later icons reuse it, so every icon
        // under that Top shares this grid.
        if (top.transform.FindChild("grid") == null)
        {
            GameObject gridObject = new GameObject();
            grid = gridObject.AddComponent<UIGrid>();
            grid.gameObject.name = "grid";
            // Icon positions come from reposition() below rather than from UIGrid itself.
            grid.autoStartReposition = false;
            grid.maxPerLine = 5;
            grid.align = UIGrid.Align.Center;
            grid.cellHeight = 0.34f;
            grid.cellWidth = 0.34f;
            grid.transform.parent = top.transform;
            grid.transform.localPosition = new Vector3(0, 0.6f, -10);
            grid.transform.localScale = new Vector3(1.4f, 1.4f, 1);
        }
        else
        {
            grid = top.transform.FindChild("grid").GetComponent<UIGrid>();
        }

        // Icons are keyed by sprite name, so heroes with the same sprite share one entry and a
        // counter instead of getting a second icon.
        if (grid.transform.FindChild(sprite.spriteName) == null)
        {
            spriteObject = new GameObject();
            spriteObject.name = sprite.spriteName;
            spriteObject.transform.parent = grid.transform;
            spriteObject.transform.localScale = new Vector3(1, 1, 1);

            GameObject spriteObject2 = new GameObject();
            spriteObject2.name = "sprite";
            UISprite sp = spriteObject2.AddComponent<UISprite>();
            sp.atlas = sprite.atlas;
            sp.spriteName = sprite.spriteName;
            sp.transform.localPosition = new Vector3(0, 0, -10);

            // Icon size follows the x scale of Top's grandparent, e.g. a scale of 2 gives 0.6 by
            // 0.68.
            float parentMulX = top.transform.parent.transform.parent.transform.localScale.x;
            float scaleX = 0.3f*parentMulX;
            float scaleY = 0.34f * parentMulX;
            sp.transform.localScale = new Vector3(scaleX, scaleY, 1);
            sp.transform.parent = spriteObject.transform;
        }
        else
        {
            spriteObject = grid.transform.FindChild(sprite.spriteName).gameObject;
            if (spriteObject.transform.FindChild("label") == null)
            {
                GameObject labelObject = new GameObject();
                labelObject.name = "label";
                UILabel label = labelObject.AddComponent<UILabel>();
                Object[] objects = Resources.FindObjectsOfTypeAll(typeof(UIFont));
                if (objects.Length > 0)
                {
                    label.font = objects[0] as UIFont;
                }

                // A label is made only when a second hero with this sprite arrives, so it starts
                // at "2"; a single icon has no label.
                label.text = "2";
                label.transform.parent = spriteObject.transform;
                label.transform.localPosition = new Vector3(0, 0, -20);
                label.transform.localScale = new Vector3(0.15f, 0.15f, 1);
            }
            else
            {
                UILabel label = spriteObject.transform.FindChild("label").GetComponent<UILabel>();
                int count = System.Convert.ToInt32(label.text);
                count++;
                label.text = count.ToString();
                // Reactivated because OnDisable hides the label once the count drops to 1.
                label.gameObject.SetActive(true);
            }
        }


        reposition();

    }


    void OnDisable()
    {
        if (spriteObject == null)
        {
            return;
        }
        if (sprite == null)
        {
            return;
        }

        int count = 0;
        UILabel label = null;
        if (spriteObject.transform.FindChild("label") != null)
        {
            label = spriteObject.transform.FindChild("label").GetComponent<UILabel>();
            count = System.Convert.ToInt32(label.text);
        }
        // No label, or a count of 1, means this was the last user of the entry. It is deactivated
        // first because Destroy takes effect only at the end of the frame, and reposition below
        // must already skip it.
        if (count <= 1)
        {
            spriteObject.SetActive(false);
            Destroy(spriteObject);
        }
        else
        {
            count--;
            label.text = count.ToString();
            // The label shows only while two or more share the entry, e.g. 3 drops to 2 and stays
            // visible, 2 drops to 1 and is hidden.
            if (count >= 2)
            {
                label.gameObject.SetActive(true);
            }
            else
            {
                label.gameObject.SetActive(false);
            }
        }

        if (grid != null)
        {
            reposition();
        }
    }

    /// <summary>
    /// Only active children count; each row holds at most maxPerLine icons centered on x 0, and
    /// rows are stacked upward by cellHeight while each child keeps its z.
    /// </summary>
    void reposition()
    {
        int x = 0;
        int n = grid.maxPerLine;

        float w = grid.cellWidth;
        float h = grid.cellHeight;

        Transform t = grid.transform;
        int count = 0;
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            if (!child.gameObject.activeInHierarchy) continue;
            ++count;
        }
        int childCount = count;
        if(childCount > n)
        {
            x = n;
        }
        else
        {
            x = childCount;
        }


        // Positions are w/2 * (pos + 2k) with pos = -(x-1), e.g. three icons with width 0.34 sit
        // at -0.34, 0 and 0.34.
        int pos = (x - 1) * -1;
        count = 0;
        int line = 0;
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            if (!child.gameObject.activeInHierarchy) continue;
            float depth = child.localPosition.z;
            child.localPosition = new Vector3(w / 2f * (pos + count * 2), h * line, depth);

            // After a full row, the row width is taken from the icons still left, so a partial
            // last row is centered on its own count; e.g. 7 icons with 5 per line leave 2 on the
            // second row at ±0.17.
            if (++count >= n && n > 0)
            {
                childCount-=count;
                if (childCount > n)
                {
                    x = n;
                }
                else
                {
                    x = childCount;
                }

                pos = (x - 1) * -1;
                count = 0;
                ++line;
            }
        }
    
    
    
    }
}
