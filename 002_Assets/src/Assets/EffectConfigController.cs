/*
 * On enable, turns on every AudioSource on this object when the effect-sound setting reads ON, and
 * turns them off otherwise.
 */
using UnityEngine;

public class EffectConfigController : MonoBehaviour
{
	private void OnEnable ()
	{
		bool isOn = (A.SO.B() == "ON");
		AudioSource[] component = base.GetComponents<AudioSource>();
		for (int i = 0; i < component.Length; i++)
		{
			AudioSource source = component[i];
			source.enabled = isOn;
		}
	}
}
