using UnityEngine;

public class LobbyClippingController : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
        // 화면 커스텀
        float right = ScreenUtil.HEIGHT;
        float height = ScreenUtil.WIDTH;
        gameObject.GetComponent<UIPanel>().clipRange = new Vector4(0, 0, right, height);
    }
}
