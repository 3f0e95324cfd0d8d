// Stand-in for NGUI's UISlider: holds its value (0 to 1) and the widget that shows it.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public Transform foreground;
	[SerializeField] float rawValue = 1f;

	void Awake()
	{
		// an unset foreground: the slider's own widget
		if (foreground == null)
			foreground = transform;
	}

	public float sliderValue
	{
		get { return rawValue; }
		set { rawValue = Mathf.Clamp01(value); }
	}
}
