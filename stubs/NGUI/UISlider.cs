// Stand-in for NGUI's UISlider: holds its value (0 to 1) and the widget that shows it.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	[SerializeField] Transform foregroundWidget;
	[SerializeField] float rawValue = 1f;

	// the foreground widget that the prefab names; where none is set, the slider's own object stands for it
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
