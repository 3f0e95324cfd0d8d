/*
 * Shows a stage defeat. Start caches four managers and, 0.2 seconds later, sends the stage result
 * with the wave count. The reply shows the gold gained and the buttons. ok hides those buttons,
 * sends Send to the attack team view and shows the last buttons one second later.
 */
using UnityEngine;

public class ResultDefeatController : MonoBehaviour
{
	public GameObject Gold;

	public bool load;

	public bool dataMgrLoad;

	public GameObject attackTeamView;

	public GameObject buttonLayer;

	public GameObject lastButtonLayer;

	private A.QY GetCommonDataMgr;

	private A.MEB DataMgr;

	private A.TBB DownLoadMgr;

	private A.EU battleDataMgr;

	/// <summary>
	/// Wave count from the league manager, sent in the stage result where the victory screen sends
	/// a grade.
	/// </summary>
	private int wave = -1;

	private void Start()
	{
		this.InitDataManager();
	}

	private void InitDataManager()
	{
		this.GetCommonDataMgr = MainDataManager.GetQuestManager();
		this.DataMgr = MainDataManager.GetEquipCharManager();
		this.DownLoadMgr = MainDataManager.GetBattleManager();
		this.battleDataMgr = MainDataManager.GetLeagueManager();
		Util.GameExtensions.InvokeDelayed(this, this.battleEnd, 0.2f);
	}

	private void battleEnd()
	{
		this.wave = this.battleDataMgr.E();
		this.stageBattleEnd();
	}

	private void stageBattleEnd()
	{
		this.battleDataMgr.SetBattleBoss(null);
		int intValue = GameCore.PlayerPrefsUtil.GetInt("BATTLE_STAGE");
		int intValue2 = GameCore.PlayerPrefsUtil.GetInt("BATTLE_THEME");
		int battleTime = BattleScript.instance.GetBattleTime();
		string unitIdxData = BattleScript.instance.GetUnitIdxData();
		this.GetCommonDataMgr.D(intValue2, intValue, this.wave, battleTime, unitIdxData, delegate(A.FLB br)
		{
			this.DownLoadMgr.B(A.TBB.GZ.B);
			this.DataMgr.B(A.MEB.VBB.G);
			this.GetCommonDataMgr.C(this.GetCommonDataMgr.C(GameCore.PlayerPrefsUtil.GetInt("BATTLE_THEME")));
			this.SetNumber(this.Gold, br.GOLD);
			this.buttonLayer.SetActive(true);
		});
	}

	/// <summary>
	/// Activates the object, then counts up with a NumberSpinner if the label has one. Otherwise it
	/// writes the value with + only when positive, so 0 stays 0.
	/// </summary>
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
		Util.GameExtensions.InvokeDelayed(this, this.showLastBtn, 1f);
		this.buttonLayer.SetActive(false);
		// DontRequireReceiver means no error is logged if nothing handles Send.
		this.attackTeamView.SendMessage("Send", null, SendMessageOptions.DontRequireReceiver);
	}

	public void showLastBtn()
	{
		this.lastButtonLayer.SetActive(true);
	}

	public void returnToStage()
	{
		MainDataManager.GetEquipCharManager().IB("STAGE_LIST");
		this.WorldMap();
	}

	/// <summary>
	/// Same exit path as returnToStage, with STAGE_RETRY as the destination.
	/// </summary>
	public void retryStage()
	{
		MainDataManager.GetEquipCharManager().IB("STAGE_RETRY");
		this.WorldMap();
	}

	private void WorldMap()
	{
		MainDataManager.GetLeagueManager().I("BATTLE");
		MainDataManager.LoadSceneLater("LoadingScene");
	}
}
