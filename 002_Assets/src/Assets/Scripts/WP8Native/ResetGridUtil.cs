using UnityEngine;

/// <summary>
/// This class repositions the grid on start.
/// </summary>
public class ResetGridUtil : MonoBehaviour {

	void Start () {
		GetComponent<UIGrid> ().Reposition ();
		A.EFB.C (GetComponent<UIGrid> ());
	}


}
