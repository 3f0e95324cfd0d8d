/*
 * Keeps a grid of cards in step with the unit list from the battle manager's glf(). Start clears
 * the grid and creates a card per unit; later enables reuse cards by UNIT_SEQ, destroy those no
 * longer listed and create the missing ones. Cards are created inactive and switched on by blm
 * after 0.3 s, and the count label is refreshed after each pass.
 */
using UnityEngine;
using System.Collections.Generic;
using A;
using Util;

public partial class MonsterListController : MonoBehaviour 
{
    public UIGrid MonsterGrid;
    public GameObject MonsterPrefab;
    public UILabel MonsterCountLabel;

    private List<GameObject> MonsterSlotList;
    private Dictionary<long, GameObject> MonsterSlotDic;

	void Start () 
    {
        clearUnits();
        setClipping();
        drawMonsterList();
	}

    /// <summary>
    /// On first activation OnEnable runs before Start, while MonsterSlotDic is still null, so
    /// rearrangeList returns and Start does the first draw.
    /// </summary>
    void OnEnable()
    {
        rearrangeList();
    }

    /// <summary>
    /// Each found card moves to the new collections and leaves the old dictionary, so whatever
    /// remains there is stale. Example: cards for 1, 2 and 3 with list 3, 4, 1 keep 3 and 1,
    /// destroy 2 and add 4, giving order 3, 1, 4. Reused cards keep the UnitInfo they were built
    /// with.
    /// </summary>
    private void rearrangeList()
    {
        if (MonsterSlotDic == null)
            return; 
        List<UnitInfo> monsterList = MainDataManager.GetBattleManager().glf();

        Dictionary<long, GameObject> newSlotDic = new Dictionary<long, GameObject>();
        List<GameObject> newSlotList = new List<GameObject>();
        List<UnitInfo> newMonsterList = new List<UnitInfo>();

        foreach (UnitInfo unit in monsterList)
        {
            long unitKey = unit.UNIT_SEQ;

            if (MonsterSlotDic.ContainsKey(unitKey))
            {
                newSlotDic[unitKey] = MonsterSlotDic[unitKey];
                newSlotList.Add(MonsterSlotDic[unitKey]);
                MonsterSlotDic.Remove(unitKey);
            }
            else
            {
                newMonsterList.Add(unit);
            }
        }

        if (MonsterSlotDic.Count > 0)
        {
            foreach (var key in MonsterSlotDic)
            {
                GameObject go = MonsterSlotDic[key.Key] as GameObject;
                Destroy(go);
            }
        }

        // The fields must point at the new collections before makeMonsterCard runs, because it
        // adds into them.
        MonsterSlotDic = newSlotDic;
        MonsterSlotList = newSlotList;

        if (newMonsterList.Count > 0)
        {
            foreach (UnitInfo unit in newMonsterList)
            {
                makeMonsterCard(unit);
            }
        }

        // The delay also lets the Destroy calls above finish, since Unity removes destroyed
        // objects only after the current frame, so the reposition no longer lays out stale cards.
        GameExtensions.InvokeDelayed(this, blm, 0.3f);
        setMonsterCountLabel();
    }

    private void setClipping()
    {
    }

    private void drawMonsterList()
    {
        List<UnitInfo> monsterList = MainDataManager.GetBattleManager().glf();
        GameLog.Print(monsterList.Count);

        MonsterSlotList = new List<GameObject>();
        MonsterSlotDic = new Dictionary<long, GameObject>();
        foreach (UnitInfo unit in monsterList)
        {
            makeMonsterCard(unit);
        }

        GameExtensions.InvokeDelayed(this, blm, 0.3f);
        setMonsterCountLabel();
    }

    private void setMonsterCountLabel()
    {
        UserInfo cur_spec = MainDataManager.GetEquipCharManager().gmp();
        List<UnitInfo> monsterList = MainDataManager.GetBattleManager().glf();

        // Shows owned units against capacity, e.g. 12 units with UNIT_COUNT 50 gives 12/50.
        MonsterCountLabel.text = monsterList.Count + "/" + cur_spec.UNIT_COUNT;
    }

    private void clearUnits()
    {
        GameExtensions.DestroyChildren(MonsterGrid);
    }

    void makeMonsterCard(UnitInfo monster)
    {
        // Setting transform.parent keeps the world transform, so local position and scale are
        // reset afterwards.
        GameObject prefab = Instantiate(MonsterPrefab) as GameObject;
        prefab.transform.parent = MonsterGrid.transform;
        prefab.transform.localPosition = new Vector3(0, 0, -10);
        prefab.transform.localScale = new Vector3(1, 1, 1);
        prefab.SendMessage("setMonster", monster);
        prefab.SetActive(false);

        MonsterSlotList.Add(prefab);
        MonsterSlotDic[monster.UNIT_SEQ] = prefab;
    }

    // 꺼 둔 채 만든 카드들을 켜고 줄을 맞춘다
    private void blm()
    {
        foreach (GameObject slot in MonsterSlotList)
        {
            if (slot != null)
                slot.SetActive(true);
        }
        MonsterGrid.Reposition();
    }
}
