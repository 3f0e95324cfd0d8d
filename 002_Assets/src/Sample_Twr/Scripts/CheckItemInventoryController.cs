/*
 * Popup shown when the item bag lacks room. It shows the required free-slot count, which is 2
 * unless setRequiredSpace changes it and is reset to 2 on disable. yes and no run the stored
 * callbacks and hide the popup. extendItemInventory requests an extension through the manager's D
 * and, on the response, runs the yes callback.
 */
using A;
using UnityEngine;

public class CheckItemInventoryController : MonoBehaviour
{
    private MainViewController.voidCallBack yesCb;
    private MainViewController.voidCallBack noCb;
    public UILabel extendCountLabel;
    public UILabel extendDescLabel;
    /// <summary>
    /// setRequiredSpace must be called before the popup is enabled, since OnEnable formats the text
    /// from this value.
    /// </summary>
    private int requiredSpace = 2;

    private void Start()
    {
        // Start runs once, so this label shows itemBagExtendCount as read at first activation.
        this.extendCountLabel.text = MR.B("_EXTEND_CNT_ 칸 확장").Replace("_EXTEND_CNT_", MainDataManager.GetStageManager().cjf.itemBagExtendCount.ToString());
    }

    private void OnEnable()
    {
        string text = string.Format(MR.B("최소 {0}칸 이상의 빈 슬롯이 필요합니다.\n장비 메뉴에서 가방을 정리하세요.\n또는 지금 바로 확장할 수 있습니다."), this.requiredSpace);
        this.extendDescLabel.text = text;
    }

    private void OnDisable()
    {
        this.requiredSpace = 2;
    }

    public void setCallBack(MainViewController.voidCallBack yesCb, MainViewController.voidCallBack noCb)
    {
        this.yesCb = yesCb;
        this.noCb = noCb;
    }

    public void setRequiredSpace(int n)
    {
        this.requiredSpace = n;
    }

    public void yes()
    {
        if (this.yesCb != null)
        {
            this.yesCb();
        }
        this.gameObject.SetActive(false);
    }

    public void no()
    {
        if (this.noCb != null)
        {
            this.noCb();
        }
        this.gameObject.SetActive(false);
    }

    public void extendItemInventory()
    {
        MainDataManager.GetEquipCharManager().D(new MEB.ZBB(this._extendItemInventory));
    }

    /// <summary>
    /// The response is not inspected; yesCb runs and the popup hides whatever it contains.
    /// </summary>
    private void _extendItemInventory(VLB rest)
    {
        if (this.yesCb != null)
        {
            this.yesCb();
        }
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides this popup before opening the extension popup through MainViewController on 00_Common.
    /// </summary>
    public void showItemInvenExtend()
    {
        this.gameObject.SetActive(false);
        GameObject.Find("00_Common").GetComponent<MainViewController>().showItemInvenExtendPopup();
    }
}
