/*
 * Narrows the theme list panel's clip rectangle while this layer is enabled and restores a
 * full-width one when disabled. Both times the horizontal clip center is the negated local x of
 * the layer, so the clip follows the layer's offset.
 */
using UnityEngine;

public class DailyMenuAdventureInitializer : MonoBehaviour
{
  public GameObject ThemeListLayer;
  public DailyStageMainController stageMainCtrl;

  void OnEnable() {
    setStageListView ();
  }

  void setStageListView() { 
    float windowWidth = ScreenUtil.C ();

    Vector4 originClipRange = ThemeListLayer.GetComponent<UIPanel> ().clipRange;
    Vector3 originAnchor = ThemeListLayer.transform.localPosition;
    // Example: with a layer x of 100 and a ScreenUtil.C value of 1280, the clip becomes center
    // -300 and width 880, and OnDisable sets center -100 and width 1280.
    ThemeListLayer.GetComponent<UIPanel> ().clipRange = new Vector4 (
      (originAnchor.x * -1) - 200,
      originClipRange.y,
      windowWidth - 400,
      originClipRange.w
    );

  }

  void OnDisable() {
    float windowWidth = ScreenUtil.C ();

    Vector4 originClipRange = ThemeListLayer.GetComponent<UIPanel> ().clipRange;
    Vector3 originAnchor = ThemeListLayer.transform.localPosition;
    ThemeListLayer.GetComponent<UIPanel> ().clipRange = new Vector4 (
      (originAnchor.x * -1),
      originClipRange.y,
      windowWidth,
      originClipRange.w
    );

  }

  public void initLayer ()
  {
    stageMainCtrl.setThemeStageList ();
  }

  void closeStageList() {
    gameObject.SetActive (false);
  }
}
