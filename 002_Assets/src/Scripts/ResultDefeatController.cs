using UnityEngine;

public class ResultDefeatController : MonoBehaviour
{
	public GameObject Gold;

	public bool load;

	public bool dataMgrLoad;

	public GameObject attackTeamView;

	public GameObject buttonLayer;

	public GameObject lastButtonLayer;

	private CommonDataManager GetCommonDataMgr;

	private DataManager DataMgr;

	private DownloadManager DownLoadMgr;

	private BattleDataManager battleDataMgr;

	private int wave = -1;

	private void Start()
	{
		this.InitDataManager();
	}

	private void InitDataManager()
	{
		this.GetCommonDataMgr = MainDataManager.CommonDataMgr();
		this.DataMgr = MainDataManager.DataMgr();
		this.DownLoadMgr = MainDataManager.GetDB();
		this.battleDataMgr = MainDataManager.BattleMgr();
		CommonFunc.DelayAction(this, this.battleEnd, 0.2f);
	}

	private void battleEnd()
	{
		this.wave = this.battleDataMgr.GetMyWave();
		this.stageBattleEnd();
	}

	private void stageBattleEnd()
	{
		this.battleDataMgr.SetBattleBoss(null);
		int intValue = GameCore.PlayerPrefsUtil.GetInt("BATTLE_STAGE");
		int intValue2 = GameCore.PlayerPrefsUtil.GetInt("BATTLE_THEME");
		int battleTime = this.battleDataMgr.GetBattleTime();
		string unitIdxData = BattleScript.instance.GetUnitIdxData();
		this.GetCommonDataMgr.Get_BattleEnd(intValue2, intValue, this.wave, battleTime, unitIdxData, delegate(BattleEndResult br)
		{
			this.DownLoadMgr.Send(DownloadManager.Command.PreLoadUnitViewBill);
			this.DataMgr.Send(DataManager.SendEvent.UpdateMyAccounLevel);
			this.DataMgr.Send(GameCore.PlayerPrefsUtil.GetInt("BATTLE_THEME"));
			this.SetNumber(this.Gold, br.GOLD);
			this.buttonLayer.SetActive(true);
		});
	}

	private void SetNumber(GameObject go, int value)
	{
		go.SetActive(true);
		NumberSpinner component = go.GetComponentInChildren<UILabel>().GetComponent<NumberSpinner>();
		if (component != null)
		{
			component.BeInterpolatedTo(value);
		}
		else
		{
			UILabel componentInChildren = go.GetComponentInChildren<UILabel>();
			string text;
			if (value > 0)
			{
				text = "+" + value;
			}
			else
			{
				text = value + string.Empty;
			}
			componentInChildren.text = text;
		}
	}

	public void ok()
	{
		CommonFunc.DelayAction(this, this.showLastBtn, 1f);
		this.buttonLayer.SetActive(false);
		this.attackTeamView.SendMessage("Send", null, SendMessageOptions.DontRequireReceiver);
	}

	public void showLastBtn()
	{
		this.lastButtonLayer.SetActive(true);
	}

	public void returnToStage()
	{
		this.battleDataMgr.setResultFlag("STAGE_LIST");
		this.WorldMap();
	}

	public void retryStage()
	{
		this.battleDataMgr.setResultFlag("STAGE_RETRY");
		this.WorldMap();
	}

	private void WorldMap()
	{
		MainDataManager.GetLeagueManager().I("BATTLE");
		MainDataManager.LoadSceneLater("LoadingScene");
	}
}
