/*
 * Shows one of three config layers at a time. Each enable checks the first tab and returns to the
 * notice layer. setLayer compares references, activating the layer passed in and deactivating the
 * other two.
 */
using UnityEngine;

public class MembershipConfigController : MonoBehaviour {
    public GameObject NoticeLayer;
    public GameObject GameConfigLayer;
    public GameObject SoundConfigLayer;

    public UICheckbox Tab1Checkbox;

    void Start () {
	
	}

    void OnEnable() {
        Tab1Checkbox.isChecked = true;
        setNoticeLayer();
    }

    void setLayer(GameObject layer) {
        NoticeLayer.SetActive(NoticeLayer == layer);
        GameConfigLayer.SetActive(GameConfigLayer == layer);
        SoundConfigLayer.SetActive(SoundConfigLayer == layer);
    }

    public void setNoticeLayer() {
        setLayer(NoticeLayer);
    }
    public void setGameConfigLayer() {
        setLayer(GameConfigLayer);
    }
    public void setSoundConfigLayer() {
        setLayer(SoundConfigLayer);
    }
}
