// Stand-in for NGUI's UIFont: a label's font, drawn with a dynamic font (blank).
using UnityEngine;

public class UIFont : MonoBehaviour
{
	public Font dynamicFont;
}
