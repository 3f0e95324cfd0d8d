/*
 * Lays out a grid of base-camp entries from the manager's cached list each time the object is
 * enabled. When the manager raises its update event, it requests a fresh list and refreshes the
 * existing entries in place. setBaseCampList rebuilds every entry and fills baseCampDic.
 * updateBaseCampList and both getters look entries up in that dictionary, so they need a full
 * build first.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseCampListController : MonoBehaviour 
{
    public GameObject gridSlot;
    public GameObject baseCampObject;
    /// <summary>
    /// Maps BASE_CAMP_IDX to that entry's controller; a new dictionary replaces it on every
    /// rebuild, so only entries from the latest build can be found here.
    /// </summary>
    private Dictionary<int , BaseCampInfoController> baseCampDic;
    // Use this for initialization
    void Start ()
    {
        // The handler does not rebuild the list; it requests a fresh list and routes the reply to
        // updateBaseCampList, which edits the existing entries.
        MainDataManager.GetUnionSkillManager().AddListener(A.BaseCampManager.BaseCampEvent.BaseCampUpdated, this.gameObject,  new A.BaseCampManager.BaseCampEventHandler(redrawUserCampList));
    }

    void OnEnable()
    {
        this.setBaseCampList(MainDataManager.GetUnionSkillManager().GetBaseCampList());
    }
    private void redrawUserCampList()
    {
        MainDataManager.GetUnionSkillManager().RequestBaseCampList(updateBaseCampList);
    }

    private void setBaseCampList(List<A.UserBaseCamp> list)
    {
        // Remove All
        GameUtil.GameUtilLogic.removeGridSlot(gridSlot);

        baseCampDic = new Dictionary<int, BaseCampInfoController>();

        // set baseCampInfo
        int i = 0;
        int gap = 100;

        foreach (A.UserBaseCamp bci in list)
        {
            GameObject obj = (GameObject)Instantiate(baseCampObject);
            obj.transform.parent = gridSlot.transform;
            obj.transform.localScale = new Vector3(1f, 1f, 1f);
            // Entries stack downward 100 units apart; the third camp (i = 2) sits at y = -200.
            obj.transform.localPosition = new Vector3(0, i * gap * -1, -10);
            obj.name = "BASE_CAMP_"+bci.BASE_CAMP_IDX;

            #region : common

            BaseCampInfoController bcic = obj.GetComponent<BaseCampInfoController>();
            bcic.setBaseCampInfo(bci);

            baseCampDic[bci.BASE_CAMP_IDX] = bcic;

            // A camp whose DEFAULT_YN is "Y" starts checked and shows its info; each checkbox uses
            // the grid as its radioButtonRoot, which groups the entries as one radio set.
            if (bci.DEFAULT_YN == "Y")
			{
				bcic.showBaseCampInfo();
                obj.GetComponent<UICheckbox>().isChecked = true;
            }

			obj.GetComponent<UICheckbox>().radioButtonRoot = gridSlot.transform;

            #endregion

            i++;
        }


        gridSlot.GetComponent<UIGrid>().Reposition();
        GameUtil.GameUtilLogic.enableGridSlot(gridSlot.GetComponent<UIGrid>());
    }
    private void updateBaseCampList(List<A.UserBaseCamp> list)
    {
        foreach (A.UserBaseCamp bci in list)
        {
            // Each index in the update must already be a key from the last full build, or this
            // lookup throws.
            baseCampDic[bci.BASE_CAMP_IDX].updateBaseCampInfo(bci);

            if (bci.BASE_CAMP_IDX == GameObject.Find("13_BaseCamp/Main").GetComponent<BasecampDetailController>().getUserBaseCamp().BASE_CAMP_IDX)
            {
				baseCampDic[bci.BASE_CAMP_IDX].showBaseCampInfo();
            }
        }
    }

    public A.UserBaseCamp getBeforeBaseCamp(int BASE_CAMP_IDX)
    {
        return baseCampDic[BASE_CAMP_IDX].getBeforeUserBaseCamp();
    }
    // 베이스 캠프가 바뀔경우에 베이스 캠프를 얻어 오기 위한것.
    public A.UserBaseCamp getUserBaseCamp(int base_camp_idx)
    {
        return baseCampDic[base_camp_idx].getUserBaseCamp();
    }

}
