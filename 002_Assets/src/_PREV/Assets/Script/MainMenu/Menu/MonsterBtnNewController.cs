/*
 * Shows the sum of the battle manager's gmf and gmi values in a label. The label is refreshed on
 * each enable and on the HZ.C callback registered in Start.
 */
using UnityEngine;

public class MonsterBtnNewController : MonoBehaviour
{
    public UILabel CountLabel;

    void Start()
    {
        MainDataManager.GetBattleManager().B(A.TBB.HZ.C, gameObject, new A.TBB.IZ(checkNew));
    }

    void OnEnable()
    {
        checkNew();
    }

    private void checkNew()
    {
        CountLabel.text = (MainDataManager.GetBattleManager().gmf() + MainDataManager.GetBattleManager().gmi()).ToString();
    }
}
