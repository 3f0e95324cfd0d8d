/*
 * Runs one scripted side action for the current tutorial step, chosen by extraKey, with its
 * arguments in extraValue and extraValue2. OnEnable clears the doing flag, so the next Update runs
 * doExtra once per activation. Each action finishes by sending NextTutorial, and an unknown key
 * advances at once. The actions write or delete guide keys in PlayerPrefs, scroll or unlock NGUI
 * panels and grids, set the stage and theme, point the next step at a gacha button, or change a
 * unit's position.
 */
using UnityEngine;

using Util;
using GameCore;

public class TutorialDoExtraController : MonoBehaviour {
	
    public string extraKey = string.Empty;
    public string extraValue = string.Empty;
    public string extraValue2 = string.Empty;

    public GameObject nextTutorial;

    private bool doing;

    private int retry_cnt = 0;

    void Start() {
        GameObject.Find("TutorialManager").SendMessage("setNextTutorial", nextTutorial);
    }

    void OnEnable() {
        doing = false;

        // On first activation OnEnable runs before Start, so setNextTutorial is sent twice with
        // the same object; later activations send it only from here.
        GameObject.Find("TutorialManager").SendMessage("setNextTutorial", nextTutorial);
    }

    void Update() {
        if (!doing) {
            doing = true;

            doExtra();
        }
    }

    private void doExtra() {
        switch (extraKey) {
            case "SetNameFormat":
                setNameFormat();
                break;

            case "ResetAllNameFormat":
                resetAllNameFormat();
                break;

            case "CallCheckStage":
                callCheckStage();
                break;

            case "SetDragPanelScroll":
                setDragPanelScroll();
                break;
            
            case "SetGridLock":
                setGridLock();
                break;

            case "ResetObject":
                resetObject();
                break;

            case "GetSummonPath":
                getSummonPath();
                break;

            case "SetGridOrder":
                setGridOrder();
                break;

            case "SetTeam":
                setTeam();
                break;

            default:
                goNext();
                break;
        }
    }

    private void goNext() {
        GameObject.Find("TutorialManager").SendMessage("NextTutorial");
    }

    private void setNameFormat() {
        // For example, extraValue "UNIT" writes the key GuideNameFormat_UNIT, which is one of the
        // keys resetAllNameFormat removes.
        PlayerPrefsUtil.SetString("GuideNameFormat_" + extraValue, extraValue2, false, false);

        goNext();
    }

    private void resetAllNameFormat() {
        // Only these fixed suffixes are deleted; keys written by setNameFormat or setGridOrder
        // with any other suffix stay in place.
        PlayerPrefsUtil.DeleteKey("GuideNameFormat_UNIT", false);
        PlayerPrefsUtil.DeleteKey("GuideNameFormat_GROW", false);
        PlayerPrefsUtil.DeleteKey("GuideNameFormat_JOB", false);
        PlayerPrefsUtil.DeleteKey("GuideNameFormat_ITEM", false);
        PlayerPrefsUtil.DeleteKey("GuideNameFormat_INFINITE", false);

        PlayerPrefsUtil.DeleteKey("GuideGridOrder_RANKUP", false);
        PlayerPrefsUtil.DeleteKey("GuideGridOrder_BUILDUP", false);

        goNext();
    }

    private void callCheckStage() {
        // The work runs after 0.3 s and goNext sits inside the callback, so if int.Parse or the
        // theme list lookup fails, the step does not advance.
        this.InvokeDelayed(() => {
            A.StageInfo s = MainDataManager.instance.getStageByIdx(int.Parse(extraValue));
            MainDataManager.instance.setStage(s);

            A.ThemeInfo t = MainDataManager.getTableData().getThemeByTheme(int.Parse(extraValue2));
            MainDataManager.instance.setStageTheme(t);

            GameObject theme_list = GameObject.Find("World/Scene/UI Root (2D)/Camera/02_01_Adventure/01_ThemeList");
            theme_list.SendMessage("checkStage");

            goNext();
        }, 0.3f);
    }

    private void setGridLock() {
        // Both "UNLOCK" and "UNLOCK_NEXT" take this branch; any other value removes NGUIUnlockDrag
        // instead.
        if (extraValue.StartsWith("UNLOCK")) {
            GameObject targetObj = GameObject.Find(extraValue2);

            if (targetObj != null) {
                UIGrid _grid = targetObj.GetComponent<UIGrid>();

                if (_grid != null) {
                    PlayerPrefsUtil.SetString("NGUIUnlockDrag", "Y", false, false);

                    // 지금 그리드가 비어있으면 약간 쉰다.

                    if (retry_cnt < 3) {
                        if (_grid.transform.childCount == 0) {
                            retry_cnt++;
                            // With a grid that stays empty, the method runs at 0, 0.7, 1.4 and 2.1
                            // s. By then retry_cnt is 3, and the last call goes on with no
                            // children. Returning here skips goNext, which that final call sends.
                            // retry_cnt is not reset in OnEnable.
                            this.InvokeDelayed(setGridLock, 0.7f);
                            return;
                        }
                    }

                    foreach (Transform child in _grid.transform) {
                        // Only UNLOCK_NEXT turns every child of the grid into a button that
                        // advances the tutorial.
                        if (extraValue == "UNLOCK_NEXT") {
                            UIButtonMessage _nextCall = child.gameObject.AddComponent<UIButtonMessage>();
                            _nextCall.target = GameObject.Find("TutorialManager");
                            _nextCall.functionName = "NextTutorial";
                        }
                    }
                }
            }
        } else {
            PlayerPrefsUtil.DeleteKey("NGUIUnlockDrag", false);
        }

        goNext();
    }

    private void resetObject() {
        GameObject targetObj = A.RR.B(extraValue);

        if (targetObj != null) {
            TutorialBasicController _ctrl = targetObj.GetComponent<TutorialBasicController>();

            if (_ctrl != null) {
                _ctrl.resetObj();
            }
        }

        goNext();
    }

    private void setDragPanelScroll() {
        GameObject _target = GameObject.Find(extraValue);
        if (_target != null) {
            UIDraggablePanel _panel = _target.GetComponent<UIDraggablePanel>();

            if (_panel != null) {
                // extraValue2 has the form "x,y"; for example "0,1" gives SetDragAmount(0, 1).
                // Fewer than two parts leaves both values at 0, extra parts are ignored, and
                // non-integer parts throw.
                string[] _tokens = extraValue2.Split(',');

                int x = 0, y = 0;

                if (_tokens.Length >= 2) {
                    x = int.Parse(_tokens[0]);
                    y = int.Parse(_tokens[1]);
                }

                _panel.SetDragAmount(x, y, false);
            }
        }

        goNext();
    }

    private void getSummonPath() {
        A.SummonProductInfo group = MainDataManager.GetEquipCharManager().gne(extraValue);

        if (group == null) {
            goNext();
            return;
        }

        // With DP_ORDER 3 the path ends in Grid/GACHA_03/Cost, since the D2 format pads the number
        // to two digits.
        string path = "World/Scene/UI Root (2D)/Camera/08_Gacha/Main/Gacha/DraggablePanel/Grid/"
            + string.Format("GACHA_{0:D2}", group.DP_ORDER) + "/Cost"
        ;

        // The path is written into the next step's controller and its Guide pointer before goNext,
        // so that step targets the right gacha button. If the next step has a
        // TutorialBasicController but no Guide child, Find returns null and GetComponent throws.
        TutorialBasicController _ctrl = nextTutorial.GetComponent<TutorialBasicController>();

        if (_ctrl != null) {
            _ctrl.btn_path = path;

            TutorialPointer _ptr = nextTutorial.transform.Find("Guide").GetComponent<TutorialPointer>();

            if (_ptr != null) {
                _ptr.targetPath = path;
            }
        }

        goNext();
    }

    private void setGridOrder() {
        PlayerPrefsUtil.SetString("GuideGridOrder_" + extraValue, extraValue2, false, false);
        
        goNext();
    }

    private void setTeam() {
        int hero_idx = int.Parse(extraValue);
        int positon = int.Parse(extraValue2);

        // info carries only POSITION, taken from extraValue2, as the change passed to
        // updateUnitInfo.
        UnitInfo info = new UnitInfo();
        info.POSITION = positon;

        long hunt_unit_seq = -1;

        // Takes the first unit with the given HERO_IDX and ATTACK_TEAM 0. If there is none,
        // hunt_unit_seq stays -1 and is passed to glv as is.
        foreach (UnitInfo _unit in MainDataManager.GetBattleManager().gls()) {
            if (_unit.HERO_IDX == hero_idx) {
                if (_unit.ATTACK_TEAM == 0) {
                    hunt_unit_seq = _unit.UNIT_SEQ;
                    break;
                }
            }
        }

        UnitInfo data = MainDataManager.GetBattleManager().glv(hunt_unit_seq);

        if (data != null) {
            MainDataManager.instance.updateUnitInfo(data, info);
        }

        goNext();
    }
}
