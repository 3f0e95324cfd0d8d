/*
 * Fills the title and description labels with the localized help tip found by key and scrolls the
 * description's draggable parent panel back to its start; an unknown key changes nothing.
 */
using UnityEngine;

public class HelpTipPopupController : MonoBehaviour {

	public UILabel TitleLabel;
	public UILabel DescLabel;
	
	public void setHelpTipKey(string key) {
		Helptip ht = MainDataManager.instance.getHelptip(key);
		
		if (ht != null) {
			TitleLabel.text = ht.TITLE.Localize();
			DescLabel.text = ht.DESCRIPTION.Localize();
			
			UIDraggablePanel panel = DescLabel.transform.parent.GetComponent<UIDraggablePanel>();
			if (panel != null) {
				panel.ResetPosition();
			}
		}
	}

}
