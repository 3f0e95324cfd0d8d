using UnityEngine;
using System.Collections.Generic;

public class DailyStageThemeController : MonoBehaviour {
	
	public GameObject	stageParent;
	public GameObject	stageTemplate;

	DAILY_STAGE_GROUP thisTheme = null;
	
	private List<GameObject> stageObjList;
	
	public void setTheme(DAILY_STAGE_GROUP theme)
	{
		thisTheme = theme;
		
		this.gameObject.name = "Stage_Theme_" + theme.THEME;
		this.gameObject.SetActive(				true);

		drawStage();

		MainDataManager.instance.NotifyView(MainDataEvent.DAILY_SET_FINISH);
	}

	private void drawStage()
	{
		stageObjList = new List<GameObject>();

		_drawStage();
	}

	private void _drawStage()
	{
		List<DAILY_STAGE> stageList = MainDataManager.instance.get_daily_stage_list_by_theme(thisTheme.THEME);

		foreach(DAILY_STAGE stage in stageList)
		{
			makeStage(stage);
		}
		
		this.gameObject.SendMessage("ResetPosition");
	}

	private void makeStage(DAILY_STAGE stage)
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
