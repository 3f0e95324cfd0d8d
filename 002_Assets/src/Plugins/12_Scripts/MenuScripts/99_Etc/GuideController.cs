/*
 * Hides guidLayer while this component is enabled and shows it again when disabled.
 */
using UnityEngine;

public class GuideController : MonoBehaviour
{
	public GameObject guidLayer;

	private void OnEnable()
	{
		this.guidLayer.SetActive(false);
	}

	private void OnDisable()
	{
		this.guidLayer.SetActive(true);
	}
}
