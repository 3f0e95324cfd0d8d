/*
 * Switches between a theme list and a stage list within the theme menu.
 */
using UnityEngine;

public class ThemeStageMenuController : MonoBehaviour
{
	public GameObject ThemeListLayer;
	public GameObject StageListLayer;
	public GameObject ThemeLayer;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnEnable()
	{
		// Shows the theme list only when both layers are assigned and neither is active, so a
		// stage list left open stays open when the menu is enabled again.
		if(ThemeListLayer != null)
		{
			if (!ThemeListLayer.activeSelf)
			{
				if(StageListLayer != null)
				{
					if(!StageListLayer.activeSelf)
					{
						ThemeListLayer.SetActive(true);
					}
				}
			}
		}
	}

	public void checkLayer()
	{

	}
	
	private void showStageList()
	{
		if(ThemeListLayer != null)
		{
			ThemeListLayer.SetActive(false);
		}

		StageListLayer.SetActive(true);
		// Sent after activation, so the stage list is set up each time showStageList opens it.
		StageListLayer.SendMessage("initLayer");
	}

	public void closeStageList()
	{
		if(ThemeListLayer != null)
		{
			ThemeListLayer.SetActive(true);
		}

		StageListLayer.SetActive(false);
	}
}
