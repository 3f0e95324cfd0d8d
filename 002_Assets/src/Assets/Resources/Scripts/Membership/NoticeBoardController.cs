/*
 * Passes board and help requests to GetFirebaseManager()'s J and K; Start and Update are empty.
 */
using UnityEngine;

public class NoticeBoardController : MonoBehaviour 
{
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
	
	public void ShowBoard()
	{
		MainDataManager.GetFirebaseManager().J();
	}
	

	public void ShowHelp()
	{
		MainDataManager.GetFirebaseManager().K();
	}
}
