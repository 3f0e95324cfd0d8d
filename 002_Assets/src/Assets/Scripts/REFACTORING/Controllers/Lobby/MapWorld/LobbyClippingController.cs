using UnityEngine;

public class LobbyClippingController : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
        // 화면 커스텀
        float right = ScreenUtil.gbs();
        float height = ScreenUtil.C();
        // NGUI clip range is centre x, centre y, width, height, so this clips a gbs by C area
        // centred on the panel.
        gameObject.GetComponent<UIPanel>().clipRange = new Vector4(0, 0, right, height);
    }
}
