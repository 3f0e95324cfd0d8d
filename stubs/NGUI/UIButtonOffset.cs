// Stand-in for NGUI's UIButtonOffset: moves a button a little while it is pressed (no presses here).
using UnityEngine;

public class UIButtonOffset : MonoBehaviour
{
}
