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
		MainDataManager.gfp().J();
	}
	

	public void ShowHelp()
	{
		MainDataManager.gfp().K();
	}
}
