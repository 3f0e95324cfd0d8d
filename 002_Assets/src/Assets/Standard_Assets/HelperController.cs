/*
 * At Start, it shows a helper either as a legend sprite or as a URL-loaded image, using league
 * manager data. A legend helper swaps the texture for the sprite, or hides this whole object when
 * no legend sprite is assigned. A non-legend helper's image is loaded only for stage battles; for
 * any other battle type this object is hidden.
 */
using UnityEngine;
using A;

public class HelperController : MonoBehaviour
{
    //帮手角色形象控制组件
    public UITexture userImage;
    
    public UISprite legendSprite;

    EU battleDataMgr;
    // Use this for initialization
    void Start()
    {
        battleDataMgr = MainDataManager.GetLeagueManager();
        setHelperImg();
    }

    public void setHelperImg()
    {
         // Read straight from the league manager, which is the same source as battleDataMgr. A
         // null result takes the non-legend branch.
         UnitInfo castLegendInfo=MainDataManager.GetLeagueManager().gce();
         if (castLegendInfo != null && castLegendInfo.IS_LEGEND)
         {
             if (legendSprite == null)
             {
                 gameObject.SetActive(false);
             }
             else
             {
                 userImage.gameObject.SetActive(false);
                 legendSprite.gameObject.SetActive(true);
                 legendSprite.spriteName = castLegendInfo.SPRITE_NAME;
             }
         }
         else
         {
             // The texture is re-enabled and the legend sprite hidden first, which undoes a
             // previous legend display before the battle type is checked.
             userImage.gameObject.SetActive(true);

             if (legendSprite != null)
             {
                 legendSprite.gameObject.SetActive(false);
             }

             string imgurl = battleDataMgr.gch(); 

             if (battleDataMgr.B() == EU.BattleType.stage)
             {
                 FQ.B(userImage, imgurl, true);
             }
             else
             {
                 gameObject.SetActive(false);
             }
         }
    }
}
