/*
 * Shows the user's GOLD_COST in costLabel each time the object is enabled.
 */
using UnityEngine;
using A;

public class LeagueCostController : MonoBehaviour {
    public UILabel costLabel;

    void OnEnable()
    {
        setCost();
    }

    private void setCost()
    {
        UserInfo userInfo = MainDataManager.instance.getUserInfo();

        costLabel.text = userInfo.GOLD_COST + "";
    }
}
