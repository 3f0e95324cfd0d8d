using UnityEngine;

/// <summary>
/// This class repositions the grid on start.
/// </summary>
public class ResetGridUtil : MonoBehaviour {

	void Start () {
		GetComponent<UIGrid> ().Reposition ();
		// Repositions first so the draggable panel is reset against the new grid layout.
		Util.GameExtensions.ResetDraggablePanel (GetComponent<UIGrid> ());
	}


}
