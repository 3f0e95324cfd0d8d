/*
 * Places an icon just left of a label's printed text. Start delays the first arrange by 0.1 s, and
 * OnEnable re-arranges only after Start has run.
 */
using UnityEngine;

public class IconLabelController : MonoBehaviour {

	public UILabel label;
	public UISprite icon;

	bool is_start = false;

	// Use this for initialization
	void Start () {
		is_start = true;
		Util.GameExtensions.InvokeDelayed(this, arrange, 0.1f);
	}
	
	void OnEnable () {
		if(is_start)
			arrange();
	}

	public void arrange(){
		float w = label.printedSize.x * label.transform.localScale.x;
		float w2 = icon.gameObject.transform.localScale.x;
		// For a printed width of 120 at scale 1 and an icon scale of 30, x is the label's x minus
		// 60 minus 20.
		icon.transform.localPosition = new Vector3(label.transform.localPosition.x - w/2 - w2 * 2/3,
			label.transform.localPosition.y, icon.transform.localScale.z);
	}
}
