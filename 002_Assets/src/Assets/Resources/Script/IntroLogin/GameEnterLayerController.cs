/*
 * Starts game selection once; flag ignores every later tap on this instance.
 */
using UnityEngine;

public class GameEnterLayerController : MonoBehaviour
{
	private bool flag = false;
	
	public void BTN_enterGame()
	{
		if (flag == false)
		{
			flag = true;
			
			MainDataManager.StartSelect();
			
		}
	}
}
