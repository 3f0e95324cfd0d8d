// Stand-in for NGUI's UISlider: holds its value (0 to 1) and the widget that shows it (itself where the
// prefab set none).
using UnityEngine;

public class UISlider : MonoBehaviour
{
	[SerializeField] Transform foregroundWidget;
	[SerializeField] float rawValue = 1f;

	public Transform foreground
	{
		get { return foregroundWidget != null ? foregroundWidget : transform; }
		set { foregroundWidget = value; }
	}

	public float sliderValue
	{
		get { return rawValue; }
		set { rawValue = Mathf.Clamp01(value); }
	}
}
