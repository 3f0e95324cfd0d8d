// Stand-in for NGUI's UIDragPanelContents: put on a panel's content so that dragging it scrolls the panel;
// holds the draggable panel it scrolls, the nearest one among its parents when none is set.
using UnityEngine;

public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;

	void Start()
	{
		if (draggablePanel == null)
			draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
	}
}
