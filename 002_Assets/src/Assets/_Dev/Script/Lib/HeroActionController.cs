/*
 * Switches a hero's action area between three exclusive states: setController activates exactly
 * one of the disabled, captured and default objects for the matching type string, and leaves all
 * three unchanged for any other string.
 */
using A;
using UnityEngine;

public class HeroActionController : MonoBehaviour
{

	public void setController(string type)
	{
		if (type.Equals("default"))
		{
			disabledAction.SetActive(false);
			capturedAction.SetActive(false);
			defaultAction.SetActive(true);
		}
		else if (type.Equals("captured"))
		{
			disabledAction.SetActive(false);
			capturedAction.SetActive(true);
			defaultAction.SetActive(false);
		}
		else if (type.Equals("disabled"))
		{
			disabledAction.SetActive(true);
			capturedAction.SetActive(false);
			defaultAction.SetActive(false);
		}
	}

	public GameObject disabledAction;
	public GameObject capturedAction;
	public GameObject defaultAction;

}
