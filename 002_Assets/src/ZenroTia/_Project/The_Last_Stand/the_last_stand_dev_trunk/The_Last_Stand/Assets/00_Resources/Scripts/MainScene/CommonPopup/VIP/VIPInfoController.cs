/*
 * Builds a VIP benefits list in a scrolling NGUI grid, one instantiated slot per benefit.
 * setVipInfo shows every nonzero benefit of one level and drives the prev/next arrows. levelup
 * shows only the benefits that changed between two levels, then activates the popup. Both walk the
 * global VIP item list and key each entry as KEY_TYPE_KEY_IDX, skipping keys missing from the
 * level's table. They then clear the grid, add slots in order and reset the scroll position.
 */
using UnityEngine;
using System.Collections.Generic;

using DATA;
using DataChef;
using DataChef.TableEngine;

public class VIPInfoController : MonoBehaviour {
	public UIGrid grid;
	public GameObject slot;
	public UILabel postVIPLabel;
	public UILabel curVIPLabel;
	public UILabel curVIPTitleLabel;
	public UILabel tipVIPLabel;

	public GameObject btnPrevObject;
	public GameObject btnNextObject;

	public UILabel btnPrevLabel;
	public UILabel btnNextLabel;

	public GameObject currentBackgroundObject;
	public GameObject vip0Object;

	UIDraggablePanel dragPanel;
	UIPanel panel;

	private float cellHeight = 0f;

	/// <summary>
	/// Index of the next slot, used for its position and name. clearVipInfo resets it to zero
	/// before each rebuild.
	/// </summary>
	private int idx = 0;

	private int vip_lv;

	private bool is_first = true;



	// 레벨업 될때 갱신
	public void levelup(int prev_vip_lv,int current_vip_lv)
	{
		Dictionary<string, A.GradeValueInfo> prev_vipInfo  = null;
		// The previous level's table is fetched only when the current level is above zero. A
		// previous level of 0 makes every benefit start from 0.
		if( current_vip_lv > 0 ) {
			prev_vipInfo = GameData.Instance.GetVipInfo( prev_vip_lv ); // 이전 vip 정보
		}
		Dictionary<string, A.GradeValueInfo> cur_vipInfo   = GameData.Instance.GetVipInfo( current_vip_lv );    // 현재 vip 정보
		List<A.TryLimitInfo> item_infos                = GameData.Instance.GetVipItemInfoList(); // 전체 vip 리스트

		Dictionary<string,string> vipList     = new Dictionary<string, string>();
		foreach(A.TryLimitInfo item in item_infos) {
			string key = item.KEY_TYPE + "_" + item.KEY_IDX;
			
			// vip 대상 아니면 패스
			if( !cur_vipInfo.ContainsKey(key) ) 
				continue;
			
			int prev_val = 0;
			if( prev_vip_lv == 0 ) {
				prev_val = 0;
			} else {
				prev_val = prev_vipInfo[key].INT_VALUE;
			}
			int cur_val  = cur_vipInfo [key].INT_VALUE;


			if( prev_val == cur_val )
				continue;
			            
			// For example, previous 5 and current 8 with PERCENT gives "+3%". A drop from 8 to 5
			// gives "-3", taking its sign from the number itself.
			string upgrade_value = (cur_val - prev_val > 0 ? "+": string.Empty) + ( cur_val - prev_val ) + (cur_vipInfo[key].VALUE_TYPE == "PERCENT" ? "%" : string.Empty );
			// Entries are keyed by title, so a repeated title throws on Add.
			vipList.Add ( item.TITLE, upgrade_value );
		}

		clearVipInfo ();
		foreach(KeyValuePair<string,string> item in vipList) {
			makeSlot( item.Key , item.Value);
		}

		// 현재 단계
		postVIPLabel.text 			 = prev_vip_lv.ToString();    
		curVIPLabel.text  			 = current_vip_lv.ToString(); 
		curVIPTitleLabel.text     	 = current_vip_lv.ToString();

		this.gameObject.SetActive (true);
		initPosition ();
	}



	void Start() {
		dragPanel = grid.transform.parent.GetComponent<UIDraggablePanel>();
	}
	void Update() {
		
	}
	void makeSlot(string key,string value) {

		if (cellHeight == 0f) {
			cellHeight = grid.GetComponent<UIGrid>().cellHeight;
		}

		GameObject obj = (GameObject)Instantiate(slot);
		obj.transform.parent = grid.transform;
		obj.transform.localScale = new Vector3 (1f, 1f, 1f);
		// Slots stack downward by the cell height, which is cached from the grid on the first
		// slot. For example, with cellHeight 60, idx 2 sits at y = -120.
		obj.transform.localPosition = new Vector3 (0f, cellHeight * idx * -1, 0);
		VIPSlotController ctrl = obj.GetComponent<VIPSlotController> ();

		ctrl.gameObject.name = "Slot_VIP_Reward_" + fillZero (idx);

		ctrl.setVIP (key, value);

		idx++;
	}


	/// <summary>
	/// Keeps the last two digits of the zero-padded index: 3 gives "03", 12 gives "12", and 123
	/// gives "23".
	/// </summary>
	string fillZero(int idx) {
		string zero = "00" + idx;
		return zero.Substring (zero.Length - 2);
	}


	// 특정 단계 설정
	public void setVipInfo(int vip_lv) {
		// Level 0 is replaced by level 1 before anything else reads it.
		if (vip_lv == 0) {
			vip_lv = 1;
		}

		// 부분 갱신 ( 레벨업으로 인한 패치에는 갱신하지 않음 )
		curVIPTitleLabel.text = vip_lv.ToString ();

		checkArrowBtns (vip_lv);
		// The current-level background shows only when the viewed level equals the player's own
		// VIP level.
		currentBackgroundObject.SetActive (vip_lv == GameData.Instance.getUserInfo ().VIP_LV);
		

		clearVipInfo ();


		if (vip0Object != null) {
			vip0Object.SetActive( vip_lv == 0 );

		}

		// Remembered so that moveLevel can step one level from it.
		this.vip_lv = vip_lv;
		List<A.TryLimitInfo> item_infos = GameData.Instance.GetVipItemInfoList(); // 전체 vip 리스트
		Dictionary<string,string> vipList     = new Dictionary<string, string>();
		Dictionary<string, A.GradeValueInfo> cur_vipInfo   = GameData.Instance.GetVipInfo( vip_lv );    // 현재 vip 정보
		foreach(A.TryLimitInfo item in item_infos) {
			string key = item.KEY_TYPE + "_" + item.KEY_IDX;
			
			// vip 대상 아니면 패스
			if( !cur_vipInfo.ContainsKey(key) ) 
				continue;


			int val = cur_vipInfo[key].INT_VALUE;
			// Benefits worth 0 at this level get no slot; the rest show as "+value", with "%"
			// added for PERCENT.
			if( val == 0 ) 
				continue;
			

			vipList.Add( item.TITLE, "+" + val + ( cur_vipInfo[key].VALUE_TYPE == "PERCENT" ? "%" : string.Empty ) );
		}


		foreach(KeyValuePair<string,string> item in vipList) {
			makeSlot( item.Key , item.Value);
		}

		// Repositions here only on the first call; initPosition below repositions on every call.
		if (is_first) {
			is_first = false;
			grid.Reposition();
		}

		if (this.tipVIPLabel != null) {
			A.GemPriceInfo qua__dat = GameData.Instance.get_Sea_Level_amount(vip_lv);
			// A missing gem threshold is shown as the top level. Otherwise the threshold appears
			// with thousands separators, for example 12000 as "12,000".
			if(qua__dat == null){
				this.tipVIPLabel.text = GameData.Instance.getLocalizeString("최고 레벨입니다.");
			}else{
				this.tipVIPLabel.text = GameData.Instance.getLocalizeString("누적 충전 _COUNT_보석에 도달하면 아래 혜택을 누릴 수 있습니다.").Replace("_COUNT_",string.Format("{0:#,0}",qua__dat.GEM));
			}
		}
		initPosition ();
	}

	void clearVipInfo() {
		NGUITools.DestroyChildren (grid);

		// 슬롯 인덱스를 초기화합니다.
		idx = 0;
	}

	/// <summary>
	/// The prev arrow shows above level 1, and the next arrow only when a table exists for the
	/// following level.
	/// </summary>
	void checkArrowBtns(int vip_lv) {
		if (btnPrevObject != null) {
			btnPrevObject.SetActive( vip_lv > 1 );
			if (btnPrevLabel != null) {
				btnPrevLabel.text = string.Format("Lv{0}", vip_lv - 1);
			}
		}
		if (btnNextObject != null) {
			btnNextObject.SetActive( GameData.Instance.GetVipInfo(vip_lv+1) == null ? false : true );
			if (btnNextLabel != null) {
				btnNextLabel.text = string.Format("Lv{0}", vip_lv + 1);
			}
		}
	}

	public void nextLevel() {
		moveLevel (+1);
	}
	public void prevLevel() {
		moveLevel (-1);
	}

	void moveLevel(int add) {
		setVipInfo (vip_lv + add);
	}
		
	/// <summary>
	/// Resets the drag panel's scroll and lays the grid out again. The clip range and local
	/// position are written back with their existing values.
	/// </summary>
	void initPosition() {
		if ( dragPanel != null ) {
			dragPanel.ResetPosition ();
		}

		if (panel == null ) {
			panel = grid.transform.parent.GetComponent<UIPanel> ();
		}
		
		Vector4 ClipRange = panel.clipRange;
		panel.clipRange = new Vector4 (ClipRange.x, panel.clipRange.y, ClipRange.z, ClipRange.w);      
		panel.gameObject.transform.localPosition = new Vector3(panel.gameObject.transform.localPosition.x,panel.gameObject.transform.localPosition.y,panel.gameObject.transform.localPosition.z);   
		grid.Reposition();

	}

}
