/*
 * Builds the boss-dungeon list on its first enable and refreshes it on later enables. It then
 * opens whichever boss the quest manager reports as current.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossDungeonListController : MonoBehaviour 
{
    public GameObject drawLayer;
    public GameObject dungeonInfoObj;
    
    /// <summary>
    /// False until the first build, which runs once for the life of this component.
    /// </summary>
    private bool is_drawed;

    /// <summary>
    /// Entries keyed by THEME. A repeated THEME would keep only the last entry.
    /// </summary>
    private Dictionary<int, BossDungeonInfoController> bossDic;

	void Start()
	{
	}

	void OnEnable()
	{
        drawBossDungeon();

        setSelected();
	}

    /// <summary>
    /// 보스던전 그리기
    /// </summary>
    private void drawBossDungeon()
    {
        // On the first build, drawLayer is shifted left by half the screen width and the clip area
        // is sized to match. For a width of 1280, half_width is -640, so the layer sits at x -640
        // and the clip covers (640, 86, 1280, 450). Each theme then gets an entry placed at its
        // POS_X.
        if (!is_drawed)
        {
            is_drawed = true;

            float width = ScreenUtil.C();
            float half_width = (width / 2) * -1f;
            drawLayer.transform.localPosition = new Vector3(half_width, drawLayer.transform.localPosition.y, drawLayer.transform.localPosition.z);
            drawLayer.GetComponent<UIPanel>().clipRange = new Vector4(-half_width, 86, width, 450);
            List<A.ThemeInfo> lstThemes = MainDataManager.GetQuestManager().G();
            bossDic = new Dictionary<int, BossDungeonInfoController>();
            int i = 0;
            foreach (A.ThemeInfo m in lstThemes)
            {
                GameObject newList = (GameObject)Instantiate(dungeonInfoObj);
                newList.transform.parent = drawLayer.transform;

                newList.transform.localPosition = new Vector3(m.POS_X, 0f, 0f);
                newList.transform.localScale = new Vector3(1f, 1f, 1f);
                newList.name = "BOSS_" + m.THEME;
                i++;
                BossDungeonInfoController d = newList.GetComponent<BossDungeonInfoController>();
                d.setDungeonInfo(m);
                bossDic[m.THEME] = d;
            }
        }
        else
        {
            // Later enables only refresh the entries, so each theme returned here must have been
            // built on the first pass.
            List<A.ThemeInfo> lstThemes = MainDataManager.GetQuestManager().G();
            foreach (A.ThemeInfo m in lstThemes)
            {
                bossDic[m.THEME].setDungeonInfo(m);
            }
        }
    }

    private void setSelected()
    {
        // If a current boss stage exists, its entry's enterDungeon runs. That either opens the
        // boss info or shows the locked-entry toast.
        A.StageInfo curBoss = MainDataManager.GetQuestManager().gjf();
        if (curBoss != null)
        {
            bossDic[curBoss.THEME].enterDungeon();
        }
    }
}
