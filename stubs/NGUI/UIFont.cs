// Stand-in for NGUI's UIFont: a label's font (missing art: blank).
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
