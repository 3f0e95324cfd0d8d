/*
 * Mirrors the effect-sound setting in two button layers and, through toggleConfig, flips the
 * setting and redraws them.
 */
using UnityEngine;

public class EffectSoundConfigOnOffController : MonoBehaviour
{
	public GameObject OnBtnLayer;
	public GameObject OffBtnLayer;

	private void OnEnable ()
	{
		this.setBtn();
	}

	private void setBtn ()
	{
		this.OnBtnLayer.SetActive(A.SO.B() == "ON");
		// A stored value other than ON or OFF hides both layers.
		this.OffBtnLayer.SetActive(A.SO.B() == "OFF");
	}

	private void toggleConfig ()
	{
		A.SO.gbe();
		this.setBtn();
	}
}
