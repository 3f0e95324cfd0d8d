/*
 * Shows a reward value and an optional thumbnail; setSprite also scales the sprite to 55 by 55,
 * setSprite2 keeps its scale, and both do nothing without thumbSprite.
 */
using UnityEngine;

public class RewardValueController : MonoBehaviour {

    public UILabel valueLabel;
    public UISprite thumbSprite;

    public void setValue(string value)
    {
        valueLabel.text = value;
    }
    public void setSprite(string spriteName)
    {
        if(thumbSprite == null)
            return;
        
        thumbSprite.spriteName = spriteName;
        thumbSprite.transform.localScale = new Vector3(55f, 55f, 1f);
    }

    public void setSprite2(string spriteName)
    {
        if (thumbSprite == null)
            return;

        thumbSprite.spriteName = spriteName;
    }
}
