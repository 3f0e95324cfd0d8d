/*
 * Shows one tutorial dialog step through the shared NPC layer and locks the buttons that step
 * points at. Start tells TutorialManager which layer comes next. The first Update loads or creates
 * the NPC layer and hands it the NPC, position, text and background flag. While no target button
 * is held, Update schedules setTarget after delayToNext; setTarget locks the button and wires its
 * click to TutorialManager.NextTutorial. Every frame, each path in Add_btn_path is also locked.
 */
using UnityEngine;

public class TutorialDialogController : MonoBehaviour {

	public string[] Add_btn_path;

	public string btn_path = string.Empty;
	
	public string dialog = string.Empty;

	public GameObject nextTutoLayer;

	public bool end_totrial;
	public int tutorial_idx;

	public TutorialNPCManager.NPC npc;
	public TutorialNPCManager.POSITION position;
	public bool hasBackground;

	public float delayToNext;

	private GameObject targetObj;
    private bool flag;

	private TutorialNPCManager npcmgr;
	
	void Start() {
        GameObject.Find("TutorialManager").SendMessage("setNextTutorial", nextTutoLayer);
        if (end_totrial) {
            GameObject.Find("TutorialManager").SendMessage("setEndTutorial", tutorial_idx);
        }
	}
	
	void Update() {
        // flag is never reset, so the NPC layer is loaded once per component, even if the
        // component is disabled and enabled again.
        if (!flag) {
            flag = true;
            loadNpcManager();
        }
		if(targetObj == null) {
			// This runs every frame until setTarget finds the button, so several setTarget calls
			// can be queued within delayToNext.
			this.schedule_once(setTarget, delayToNext);
		}

        foreach (string _btn_path in Add_btn_path)
        {
            string path = _btn_path;

            if (MainDataManager.lobby_type == MainDataManager.TW.New)
            {
                path = LayerPathUtil.getNewPath(path);
            }

            GameObject _targetObj = GameObject.Find(path);

            if (_targetObj != null)
            {
                // Checking for an existing lock keeps this per-frame loop from adding a second
                // component to the same object.
                if (_targetObj.GetComponent<NGUILockButton>() == null)
                {
                    NGUILockButton _lock = _targetObj.AddComponent<NGUILockButton>();
                }
            }
        }
	}
	
	void setTarget() {
		targetObj = GameObject.Find (btn_path);

		if(targetObj != null) {
			// If the button was already locked, for example through Add_btn_path, nothing is added
			// here. Since targetObj is now set, setTarget is not scheduled again.
			if(targetObj.GetComponent<NGUILockButton>() == null) {
				NGUILockButton _lock = targetObj.AddComponent<NGUILockButton>();
				
				UIButtonMessage _nextCall = targetObj.AddComponent<UIButtonMessage>();
				_nextCall.target = GameObject.Find("TutorialManager");
				_nextCall.functionName = "NextTutorial";
				
				GameObject.Find("TutorialManager").GetComponent<TutorialManager>().addDestroy(_lock);
				GameObject.Find("TutorialManager").GetComponent<TutorialManager>().addDestroy(_nextCall);
			}
		}
	}
	
	private void loadNpcManager() {
		GameObject _npcMgrObj = GameObject.Find("TutorialManager/00_CommonLayer/NPCLayer");

		if(_npcMgrObj == null) {
			GameObject _npcMgr = (GameObject)Instantiate(Resources.Load("NewTutorial/NPCManager", typeof(GameObject)));
			_npcMgr.changeParent(GameObject.Find("TutorialManager/00_CommonLayer"));
			// The rename lets the retry below find the new object at
			// TutorialManager/00_CommonLayer/NPCLayer and go on to showDialog.
			_npcMgr.name = "NPCLayer";
			_npcMgr.transform.localScale = new Vector3(1f, 1f, 1f);
			
			this.schedule_once(loadNpcManager, 0.2f);
		} else {
			showDialog(_npcMgrObj);
		}
	}
	
	private void showDialog(GameObject npcMgrObj) {
		npcmgr = npcMgrObj.GetComponent<TutorialNPCManager>();
		if(npcmgr == null) {
			return;
		}
		
		npcmgr.showNPC(npc, position, dialog, hasBackground);
	}
	
	public bool isTyping() {
		// Returns false until showDialog has found a TutorialNPCManager.
		if(npcmgr != null) {
			return npcmgr.isTyping();
		}
		
		return false;
	}
	
	public void endTyping() {
		if(npcmgr != null) {
			npcmgr.endTyping();
		}
	}

	// delay 초 뒤에 callback 을 한 번 부른다
	public void schedule_once(System.Action callback, float delay) {
		TimeoutHelper.ExecWithTimeout(this, callback, delay);
	}

}
