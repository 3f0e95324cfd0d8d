using UnityEngine;

public class EventMarkController : MonoBehaviour {

	/// <summary>
	/// 스테이지 메인에 보여지는 이벤트 마크 순번
	/// </summary>
	public int eventMarkIndex;
	/// <summary>
	/// 이벤트 마크를 보여주기 위한 영역, 이벤트 진행여부에 따라사 표시하지 않을 수 있다
	/// </summary>
	public GameObject eventMarkLayer;
	/// <summary>
	/// 이벤트 내 보너스 부분을 보여주기 위한 레이블
	/// </summary>
	public UILabel extraValueLabel;

	void OnEnable() {



	}

	// Use this for initialization
	void Start () {


	}

	/// <summary>
	/// The mark layer is shown only when RESULT_MSG is exactly "Y"; any other value, null included,
	/// hides it.
	/// </summary>
	void getEventMark( A.VLB ret ) {

		if( ret.RESULT_MSG == "Y" ) {
			eventMarkLayer.SetActive( true );
		} else {
			eventMarkLayer.SetActive( false );
		}

		// An empty RESULT_CODE falls back to the "SALE" text.
		if( ret.RESULT_CODE == string.Empty ) {
			extraValueLabel.text = "SALE";
		} else {
			extraValueLabel.text = ret.RESULT_CODE;
		}

	}

}
