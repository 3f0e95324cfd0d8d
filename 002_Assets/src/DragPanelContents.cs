using UnityEngine;

/// <summary>
/// Attaching this script to a child of a DragController will make pressing and clicking on that object be passed on to the controller.
/// </summary>

public class DragPanelContents : MonoBehaviour
{
	public DragController dragController;

	void Awake ()
	{
	}

	void Start ()
	{
		// An assigned controller wins; otherwise the nearest DragController among the parents is
		// used.
		if (dragController == null) {
			dragController = NGUITools.FindInParents<DragController>(gameObject);
		}
	}

	void OnPress (bool pressed)
	{
		// Presses are ignored while this component is disabled or the object inactive.
		if (enabled && NGUITools.GetActive(gameObject)) 
		{
			if(dragController != null) {
				dragController.Press(pressed);
			}
		}
	}


	void OnClick ()
	{
		if (enabled && NGUITools.GetActive(gameObject)) 
		{
			if(dragController != null) {
				dragController.Click(true);
			}
		}
	}
}
