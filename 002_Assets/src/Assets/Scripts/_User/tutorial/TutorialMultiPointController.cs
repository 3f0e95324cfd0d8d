/*
 * Marks the UI buttons that a multi-target tutorial step points at, chosen by type from the
 * player's units, items or on-screen lists, plus any paths listed in add_btns. On Start it hands
 * its NextTutorial to the TutorialManager; on the first Update it builds the buttons, and on every
 * Update it shows or hides the pointers it created. Buttons marked to advance send NextTutorial to
 * the manager when clicked, and each component added is registered with the manager so removeObj
 * destroys it when the step changes or the tutorial ends.
 */
using UnityEngine;
using Util;
using System.Collections.Generic;
using A;

public class TutorialMultiPointController : MonoBehaviour {

	/// <summary>
	/// Selects which branch job runs; JOB_CHANGE and JOB_CHANGE2 share setJobChange and differ only
	/// in the level filter.
	/// </summary>
	public enum Type  {
		SKILL_UP_UNIT = 0,
		SKILL = 1,
		SKILL_EXIT = 2,
		JOB_CHANGE = 3, 
		EQUIP = 4,
		INFINITE = 5, 
		BUILDUP = 6,
		JOB_CHANGE2 = 7,
        RANKUP = 8,
    }

	/// <summary>
	/// Bit flags combined with |; None is its own bit, so passing it alone adds only the lock
	/// component, with no click handler or pointer.
	/// </summary>
	private enum Option{
        None = 0x0001,
        Next = 0x0002,
        Pointer = 0x0004,
        KeepPointer = 0x0008
    }

    public Type type = Type.SKILL;
    public GameObject NextTutorial;
    public GameObject pointerPrefab;

    public string[] add_btns;

    /// <summary>
    /// Holds only pointers created without KeepPointer; checkPointer updates just these.
    /// </summary>
    private List<GameObject> pointerList = new List<GameObject>();
    /// <summary>
    /// Makes the button setup run once, on the first Update, while checkPointer still runs every
    /// frame.
    /// </summary>
    private bool flag;

    private void Start() {
        // Caches the step to show next and resets the manager's end flag, so setEndTutorial can
        // run again.
        GameObject.Find("TutorialManager").SendMessage("setNextTutorial", NextTutorial);
    }

    private void Update() {

        if(!flag) {
            flag = true;
            job();

            if(add_btns != null) {
                foreach(string path in add_btns) {
                    GameObject go = GameObject.Find(path);

                    if(go != null) {
                        // In INFINITE mode the extra buttons keep their pointer out of
                        // pointerList, so it neither hides on selection nor holds back the
                        // advance.
                        if(type == Type.INFINITE) {
                            setButton(go, Option.Next | Option.Pointer | Option.KeepPointer);
                        } else {
                            setButton(go, Option.Next | Option.Pointer);
                        }
                    }
                }
            }
        }

        checkPointer();
    }

    private void checkPointer() {
        if(type == Type.INFINITE) {
            // Reads activity before this frame's toggling, so a pointer hidden in this loop counts
            // as inactive only on the next frame.
            bool hasActive = false;

            foreach(GameObject go in pointerList) {
                if(go.activeInHierarchy) {
                    hasActive = true;
                }

                TutorialPointer tp = go.GetComponent<TutorialPointer>();
                if(tp != null) {
                    GameObject target = GameObject.Find(tp.targetPath);

                    if(target != null) {
                        // A tracked pointer is hidden once its target shows an active
                        // FrameLayer/Selected child, and shown again when that child is off.
                        if(RR.B(target, "FrameLayer/Selected") != null) {
                            GameExtensions.SetActiveSafe(go, !RR.B(target, "FrameLayer/Selected").activeInHierarchy);
                        }
                    }
                }
            }

            // If no tracked pointer was active, the step advances through the manager's
            // NextTutorial, which first finishes any text still typing.
            if(!hasActive) {
                GameObject.Find("TutorialManager").SendMessage("NextTutorial");
            }
        } else {
            foreach(GameObject go in pointerList) {
                TutorialPointer tp = go.GetComponent<TutorialPointer>();

                if(tp != null) {
                    GameObject target = GameObject.Find(tp.targetPath);

                    // Outside INFINITE, a pointer is shown only while its target exists and is
                    // active in the hierarchy, so it follows panels opening and closing.
                    GameExtensions.SetActiveSafe(go, target != null && target.activeInHierarchy);
                }
            }
        }
    }

    private void job() {
        switch(type) {
            case Type.SKILL_UP_UNIT:    setSkillUpUnit();   break;
            case Type.SKILL:            setSkill();         break;
            case Type.SKILL_EXIT:       setSkillExit();     break;
            case Type.JOB_CHANGE:
            case Type.JOB_CHANGE2:      setJobChange();     break;
            case Type.EQUIP:            setEquip();         break;
            case Type.INFINITE:         setInfinite();      break;
            case Type.BUILDUP:          setBuildUp();       break;
            case Type.RANKUP:           setRankUp();        break;
        }
    }

    /// <summary>
    /// Points at each owned unit with unspent skill points; slot names pad HERO_IDX to six digits,
    /// so HERO_IDX 42 gives UNIT_0_000042.
    /// </summary>
    private void setSkillUpUnit() {
        List<UnitInfo> ownedUnits = MainDataManager.GetBattleManager().gls();
        foreach(UnitInfo ui in ownedUnits) {
            if(ui.LEFT_SKILL_POINT > 0) {
                string path = "World/Scene/UI Root (2D)/Camera/04_Team/01_List/00_Unit_All_New/DraggablePanel/Grid/UNIT_0_" + ui.HERO_IDX.ToString("000000");
                GameObject unit = GameObject.Find(path);

                if(unit != null) {
                    setButton(unit, path, (Option.Next | Option.Pointer));
                }
            }
        }
    }

    /// <summary>
    /// Locks every skill slot and, where the slot's PlusLayer is showing, makes it advance the
    /// tutorial and gives it a pointer.
    /// </summary>
    private void setSkill() {
        GameObject go = GameObject.Find("World/Scene/UI Root (2D)/Camera/04_Team/99_Popup/Popup_Hero/03_InfoBoxLayer/01_Skill/Grid");

        if(go != null) {
            foreach(Transform tr in GeneralUtil.getChildList(go.transform)) {
                setButton(tr.gameObject, Option.None);

                GameObject spLayer = RR.B(tr.gameObject, "Skill_Layer/PlusLayer");

                if(spLayer != null) {
                    if(spLayer.activeInHierarchy) {
                        setButton(spLayer, Option.Next | Option.Pointer);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same slots as setSkill, but the plus buttons get a pointer without Next, so tapping them
    /// does not advance.
    /// </summary>
    private void setSkillExit() {
        GameObject go = GameObject.Find("World/Scene/UI Root (2D)/Camera/04_Team/99_Popup/Popup_Hero/03_InfoBoxLayer/01_Skill/Grid");

        if(go != null) {
            foreach(Transform tr in GeneralUtil.getChildList(go.transform)) {
                setButton(tr.gameObject, Option.None);

                GameObject spLayer = RR.B(tr.gameObject, "Skill_Layer/PlusLayer");

                if(spLayer != null) {
                    if(spLayer.activeInHierarchy) {
                        setButton(spLayer, Option.Pointer);
                    }
                }
            }
        }
    }

    private void setJobChange() {
        List<UnitInfo> ownedUnits = MainDataManager.GetBattleManager().gls();

        foreach(UnitInfo ui in ownedUnits) {
            bool isValidable = false;

            // JOB_CHANGE takes units of rank 2 or higher below level 10 with job tier under 2;
            // JOB_CHANGE2 the same at level 10 or higher, so a rank 3, level 12, tier 1 unit is
            // picked only by JOB_CHANGE2.
            if(type == Type.JOB_CHANGE) {
                // rank2이상 LV10 미만 1차 직업 HERO만 직업가능(G12)
                isValidable = (ui.RANK >= 2 && ui.LEVEL < 10 && ui.JOB.TIER < 2);
            } else if(type == Type.JOB_CHANGE2) {
                isValidable = (ui.RANK >= 2 && ui.LEVEL >= 10 && ui.JOB.TIER < 2);
            }

            if(isValidable) {
                string path = "World/Scene/UI Root (2D)/Camera/04_Team/01_List/00_Unit_All_New/DraggablePanel/Grid/UNIT_0_" + ui.HERO_IDX.ToString("000000");
                GameObject unit = GameObject.Find(path);

                if(unit != null) {
                    setButton(unit, path, (Option.Next | Option.Pointer));
                }
            }
        }
    }

    /// <summary>
    /// For each item with OWNER_UNIT_SEQ 0, points at every owned unit for which SR.B accepts that
    /// item.
    /// </summary>
    private void setEquip() {
        List<int> itemTypes = new List<int>();

        foreach(UserItem ui in MainDataManager.GetBattleManager().gjq()) {
            if(ui.OWNER_UNIT_SEQ == 0) {
                List<UnitInfo> ownedUnits = MainDataManager.GetBattleManager().gls();

                foreach(UnitInfo unitInfo in ownedUnits) {
                    if(SR.B(unitInfo, ui)) {
                        // itemTypes holds HERO_IDX values, so a unit matching several items gets
                        // one button and one pointer.
                        if(!itemTypes.Contains(unitInfo.HERO_IDX)) {
                            itemTypes.Add(unitInfo.HERO_IDX);

                            string path = "World/Scene/UI Root (2D)/Camera/04_Team/01_List/00_Unit_All_New/DraggablePanel/Grid/UNIT_0_" + unitInfo.HERO_IDX.ToString("000000");
                            GameObject unit = GameObject.Find(path);

                            if(unit != null) {
                                setButton(unit, path, (Option.Next | Option.Pointer));
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Children whose names start with UNIT_0_0 get a tracked pointer and no click handler; the
    /// rest are only locked, and checkPointer advances once every tracked pointer is hidden.
    /// </summary>
    private void setInfinite() {
        GameObject go = GameObject.Find("World/Scene/UI Root (2D)/Camera/02_20_Infinite/03_Infinite/Right/01_TeamLayer/01_Team_HeroList/01_HeroList/Grid");

        if(go != null) {
            foreach(Transform tr in GeneralUtil.getChildList(go.transform)) {
                if(tr.gameObject.name.StartsWith("UNIT_0_0")) {
                    setButton(tr.gameObject, Option.Pointer);
                } else {
                    setButton(tr.gameObject, Option.None);
                }

            }
        }
    }

    /// <summary>
    /// Points at units whose BUILDUP_PT is below BUILDUP_PT_MAX, using the UNIT_0_0_ slot prefix;
    /// setRankUp uses UNIT_0_1_ for units whose BUILDUP_PT equals the max.
    /// </summary>
    private void setBuildUp() {
        List<UnitInfo> ownedUnits = MainDataManager.GetBattleManager().gls();

        foreach(UnitInfo ui in ownedUnits) {
            if(ui.BUILDUP_PT < ui.BUILDUP_PT_MAX) {
                string path = "World/Scene/UI Root (2D)/Camera/04_Team/01_List/00_Unit_All_New/DraggablePanel/Grid/UNIT_0_0_" + ui.HERO_IDX.ToString("000000");
                GameObject unit = GameObject.Find(path);

                if(unit != null) {
                    setButton(unit, path, (Option.Next | Option.Pointer));
                }
            }
        }
    }

    private void setRankUp() {
        List<UnitInfo> ownedUnits = MainDataManager.GetBattleManager().gls();

        foreach(UnitInfo ui in ownedUnits) {
            if(ui.BUILDUP_PT == ui.BUILDUP_PT_MAX) {
                string path = "World/Scene/UI Root (2D)/Camera/04_Team/01_List/00_Unit_All_New/DraggablePanel/Grid/UNIT_0_1_" + ui.HERO_IDX.ToString("000000");
                GameObject unit = GameObject.Find(path);

                if(unit != null) {
                    setButton(unit, path, (Option.Next | Option.Pointer));
                }
            }
        }
    }

    /// <summary>
    /// The pointer's target path is taken from RR.B(go, true).
    /// </summary>
    private void setButton(GameObject go, Option opt) {
        setButton(go, RR.B(go, true), opt);
    }

    private void setButton(GameObject go, string go_path, Option opt) {
        // Every button gets an NGUILockButton, registered with the manager so removeObj destroys
        // it at the next StartTutorial or at the end.
        NGUILockButton noClick = go.AddComponent<NGUILockButton>();
        GameObject.Find("TutorialManager").GetComponent<TutorialManager>().addDestroy(noClick);

        if((opt & Option.Next) == Option.Next) {
            // Clicking sends NextTutorial to the manager, which ends any typing first and
            // otherwise moves to the cached next step.
            UIButtonMessage button = go.AddComponent<UIButtonMessage>();
            button.target = GameObject.Find("TutorialManager");
            button.functionName = "NextTutorial";
            GameObject.Find("TutorialManager").GetComponent<TutorialManager>().addDestroy(button);
        }

        if((opt & Option.Pointer) == Option.Pointer) {
            if(pointerPrefab != null) {
                // The pointer is parented to this controller and set to follow go_path, with
                // copyTarget and loadBg turned off.
                GameObject pointerObj = Instantiate(pointerPrefab) as GameObject;
                pointerObj.transform.parent = gameObject.transform;

                TutorialPointer tp = pointerObj.GetComponent<TutorialPointer>();

                if(tp != null) {
                    tp.copyTarget = false;
                    tp.loadBg = false;
                    tp.targetPath = go_path;
                }

                // KeepPointer pointers stay out of pointerList, so checkPointer never toggles
                // them.
                if((opt & Option.KeepPointer) != Option.KeepPointer) {
                    pointerList.Add(pointerObj);
                }
            }
        }
    }
}
