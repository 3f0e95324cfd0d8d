// Stand-in for NGUI's UIRoot: the UI's root; the height the UI is laid out for.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int activeHeight = 720;
}
