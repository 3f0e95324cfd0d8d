// Stand-in for NGUI's UIScrollBar: a scroll bar.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
}
