/*
 * Draws one tier column of a hero's job tree as cards and links each card to its children in the
 * next column. setJobInfoDic receives the tier-to-nodes map; if it has an entry for Tier,
 * startDraw destroys the old cards and instantiates one card per node stacked downward, recording
 * each in card_list and in position_dic under its parent job and job. repositionParent gives each
 * card the cards NextTierController drew under its job, so the next tier must be drawn first.
 * setNowUnit and selectJobCard only change card states.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class JobTierDrawController : MonoBehaviour {
    public GameObject JobCardPrefab;
    public GameObject DrawLayer;

    public JobTierDrawController NextTierController;
    public int Tier;

    Dictionary<int, List<A.UNB>> job_tree_dic;

    /// <summary>
    /// Parent job index to (job index to card), read by the previous tier through getChildObject.
    /// </summary>
    Dictionary<int, Dictionary<int, GameObject>> position_dic;
    List<GameObject> card_list;

    int gap_y = 160;

    /// <summary>
    /// Number of cards placed by the last startDraw; reposition uses it as the card count.
    /// </summary>
    int idx;

    public void setJobInfoDic(Dictionary<int, List<A.UNB>> job_tree_dic) {
        this.job_tree_dic = job_tree_dic;
        if (job_tree_dic.ContainsKey(Tier)) {
            startDraw();
            if (Tier == 4) {
                reposition();
            }
        } else {
            clearCard();
        }
    }

    void startDraw() {
        clearCard();
        List<A.UNB> list = job_tree_dic[Tier];
        idx = 0;
        string job_name_list = GameCore.PlayerPrefsUtil.GetString("GuideNameFormat_JOB");
        foreach (A.UNB node in list) {
            if (position_dic.ContainsKey(node.PARENT_JOB_IDX) == false) {
                position_dic[node.PARENT_JOB_IDX] = new Dictionary<int, GameObject>();
            }
            GameObject obj = Instantiate(JobCardPrefab) as GameObject;
            obj.transform.parent = DrawLayer.transform;
            // Cards step down gap_y apart from y -75, so the third card (idx 2) sits at -395.
            obj.transform.localPosition = new Vector3(75, -75 - idx * gap_y, -10f);
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.GetComponent<JobInfoCardController>().setCardInfo(node.HERO_IDX, node.JOB_IDX);

            // Outside the tutorial, or with no GuideNameFormat_JOB value, cards are named by job
            // index; otherwise the name gets _idx+1 once for each "NONE" in the |-separated list,
            // so "NONE|X" on the second card gives JOB_CARD_2.
            if (GameObject.Find("TutorialManager") == null || string.IsNullOrEmpty(job_name_list)) {
                obj.name = "JOB_CARD_" + node.JOB_IDX;
            } else {
                System.Text.StringBuilder name = new System.Text.StringBuilder("JOB_CARD");
                string [] job_name_array = job_name_list.Split('|');

                foreach (string job_name in job_name_array) {
                    if (job_name == "NONE") {
                        name.AppendFormat("_{0}", idx + 1);
                    }
                }
                obj.name = name.ToString();
            }

            idx++;
            position_dic[node.PARENT_JOB_IDX][node.JOB_IDX] = obj;
            card_list.Add(obj);
        }
    }

    public void selectJobCard(int job_idx) {
        foreach (GameObject obj in card_list) {
            JobInfoCardController controller = obj.GetComponent<JobInfoCardController>();
            controller.setSelected(controller.getJobIdx() == job_idx);
        }
    }

    public void setNowUnit(UnitInfo unit) {
        // The current job's card is set as now, cards whose job is a key in the dictionary from
        // gev as passed, and all others disabled.
        Dictionary<int, int> passed = MainDataManager.GetCharManager().gev(unit.JOB_IDX);
        foreach (GameObject obj in card_list) {
            JobInfoCardController controller = obj.GetComponent<JobInfoCardController>();
            if (controller.getJobIdx() == unit.JOB_IDX) {
                controller.setNow();
            } else {
                if (passed.ContainsKey(controller.getJobIdx())) {
                    controller.setPassed();
                } else {
                    controller.setDisable();
                }
            }
        }
    }

    /** 카드 개수가 3개 미만일 경우 포지션 조절 **/
    void reposition() {
        // With fewer than 3 cards the column starts lower, at -155 - 80 * (2 - idx): a single card
        // sits at -235, and two cards start at -155.
        if (idx < 3) {
            int start_y = -155 - 80 * (2 - idx);
            int position = 0;
            foreach (GameObject obj in card_list) {
                obj.transform.localPosition = new Vector3(75, start_y - position * gap_y, -10f);
                position++;
            }
        }
    }

    public Dictionary<int, GameObject> getChildObject(int parent_job_idx) {
        if (position_dic == null) {
            return new Dictionary<int, GameObject>();
        }
        if (position_dic.ContainsKey(parent_job_idx) == false) {
            return new Dictionary<int, GameObject>();
        }
        // Returns the stored dictionary itself, not a copy; an unknown parent gets a new empty
        // one.
        Dictionary<int, GameObject> result = position_dic[parent_job_idx];
        return result;
    }

    public void repositionParent() {
        // Nothing to link if this tier never drew; NextTierController must be set whenever cards
        // exist.
        if (card_list == null) {
            return;
        }

        foreach (GameObject obj in card_list) {
            JobInfoCardController controller = obj.GetComponent<JobInfoCardController>();
            controller.setParentPosition(NextTierController.getChildObject(controller.getJobIdx()));
        }
    }

    // 그려 둔 카드를 지우고 새로 그릴 준비를 한다
    void clearCard() {
        if (card_list != null) {
            foreach (GameObject obj in card_list) {
                Destroy(obj);
            }
        }
        // Also creates position_dic, which startDraw needs before its first lookup.
        card_list = new List<GameObject>();
        position_dic = new Dictionary<int, Dictionary<int, GameObject>>();
    }
}
