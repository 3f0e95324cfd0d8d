/*
 * Review request popup: it is shown only when QuestDataManager.isReviewCheckTime allows, and it
 * either opens the review page and asks for the reward, or confirms before closing.
 */
using UnityEngine;

public class ReviewRequireController : MonoBehaviour
{
    public UITexture imageTexture;
    // Use this for initialization
    void Start()
    {

    }

    void loadImage()
    {
        Texture img = Resources.Load("Image/review_require", typeof(Texture)) as Texture;
        imageTexture.material.mainTexture = img;
    }

    public void closePopup()
    {
        // _closePopup is passed as the confirm callback, so the popup hides only after the player
        // confirms.
        GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(A.MR.B("리뷰를 작성하시면 [FF00FF]보석 10개[-]를 보상으로 받을 수 있어요!\n정말 그만두시겠습니까?"), _closePopup);
    }
    public void _closePopup()
    {
        this.gameObject.SetActive(false);
    }

    public void goReview()
    {
        // Opens the REVIEW_URL static option, then requests the reward; the reply closes the popup
        // whatever it contains.
        Application.OpenURL(MainDataManager.instance.getStaticOption("REVIEW_URL"));
        MainDataManager.getUserData().getReviewReward(_goReview);
    }

    public void _goReview(A.VLB ret)
    {
        _closePopup();
    }

    public void showPopup()
    {
        if (!QuestDataManager.isReviewCheckTime())
        {
            return;
        }
        this.gameObject.SetActive(true);
    }

}
