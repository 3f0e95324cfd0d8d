// Stand-in for NGUI's UITexture: a widget that shows a texture (nothing is shown).
using UnityEngine;

public class UITexture : MonoBehaviour
{
}
