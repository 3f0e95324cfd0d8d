using UnityEngine;
using System.Collections.Generic;

public class DailyStageThemeController : MonoBehaviour {
	
	public GameObject	stageParent;
	public GameObject	stageTemplate;

	A.ThemeInfo thisTheme = null;
	
	private List<GameObject> stageObjList;
	
	public void setTheme(A.ThemeInfo theme)
	{
		thisTheme = theme;
		
		this.gameObject.name = "Stage_Theme_" + theme.THEME;
		this.gameObject.SetActive(				true);

		drawStage();

		MainDataManager.instance.Notify(MainDataEvent.DAILY_SET_FINISH);
	}

	private void drawStage()
	{
		stageObjList = new List<GameObject>();

		_drawStage();
	}

	private void _drawStage()
	{
		List<A.StageInfo> stageList = MainDataManager.instance.get_daily_stage_list_by_theme(thisTheme.THEME);

		foreach(A.StageInfo stage in stageList)
		{
			makeStage(stage);
		}
		
		this.gameObject.SendMessage("ResetPosition");
	}

	private void makeStage(A.StageInfo stage)
	{
		GameObject stageObject = Instantiate(stageTemplate) as GameObject;
		stageObject.transform.parent = stageParent.transform;

		Vector3 pos = new Vector3((float)stage.POSITION_X, (float)stage.POSITION_Y, -1);

		stageObject.transform.localPosition = pos;
		stageObject.transform.localScale = new Vector3(1 , 1, 1);
		stageObject.SetActive(				true);
		
		DailyStageController stageController = stageObject.GetComponent<DailyStageController>();
		stageController.setStageInfo(stage);
		
		stageObjList.Add(stageObject); 
	}
	
}
