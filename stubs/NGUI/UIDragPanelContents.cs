// Stand-in for NGUI's UIDragPanelContents: lets a widget drag the panel it is in (no drags here).
using UnityEngine;

public class UIDragPanelContents : MonoBehaviour
{
}
