/*
 * Runs the position-change panel. Each time it is enabled, both team layers are hidden and a flag
 * is set. The next Update then shows the attack layer with its prompt, one frame later. Event D
 * from the battle manager closes the panel if it is open.
 */
using UnityEngine;
using A;

public class PositionChangeController : MonoBehaviour {
	
	public GameObject attackUnitLayer;
	public GameObject defenceUnitLayer;
	
	public UnitInfoController unitInfoController;
	
	public UILabel titleLabel;
	TBB unitDataMgr;
	
	void OnEnable() {
		attackUnitLayer.SetActive(false);
		defenceUnitLayer.SetActive(false);
		chkShowType = true;
	}
	
	void Start() {
		unitDataMgr = MainDataManager.GetBattleManager();
		unitDataMgr.B(TBB.HZ.D, gameObject, listUpdate);
	}
	
	bool chkShowType = false;
	void Update() {
		if (chkShowType) {
			chkShowType = false;
			checkShowType();
		}
	}
	
	void checkShowType() {

		attackUnitLayer.SetActive(true);
		titleLabel.text = MR.B("공격팀 위치를 선택하세요.");
	}
	
	public void listUpdate() {
		// The panel deactivates itself only if it is currently active.
		if (gameObject.activeSelf) {
			gameObject.SetActive(false);
		}
	}
	
	
}
