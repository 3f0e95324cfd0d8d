using System;
using UnityEngine;

public class QuestPopupController : MonoBehaviour
{
	public GameObject NormalLayer;

	public GameObject DoneLayer;

	public UISprite QuestNpcSprite;

	public UILabel NpcName;

	public GameObject NpcArthur;

	public GameObject NpcEnji;

	public GameObject NpcGwynevere;

	public GameObject NpcKnightingale;

	public GameObject NpcRoki;

	public GameObject NpcHecate;

	public GameObject NpcDane;

	public UISprite QuestDoneNpcSprite;

	public UILabel TitleLabel;

	public UILabel DescLabel;

	public UILabel DoneTitleLabel;

	public UILabel DoneDescLabel;

	public GameObject AcceptBtnLayer;

	public GameObject DoingBtnLayer;

	public GameObject RewardBtnLayer;

	public QuestRewardController reward1;

	public QuestRewardController reward2;

	public QuestRewardController reward3;

	public UILabel ProgressInfoLabel;

	public SliderFade ProgressSlider;

	public GameObject QuestGuideLayer;

	public GameObject ShortcutLayer;

	/// <summary>
	/// Both fields are set by setQuest, and the other set* methods read them, so setQuest must run
	/// first.
	/// </summary>
	private A.UserQuest uq;

	private A.QuestInfo quest;

	private void OnEnable()
	{
		A.UserQuest userQuest = MainDataManager.instance.localUserInfo;
		this.setQuest(userQuest);
	}

	private void setNPC(string name)
	{
	}

	/// <summary>
	/// At most one NPC face object is shown: both Enji sprite names share one object, and an
	/// unknown name hides them all.
	/// </summary>
	private void setNPC2(string name)
	{
		this.NpcArthur.SetActive("NpcFace_Arthur" == name);
		this.NpcEnji.SetActive("NpcFace_Enji" == name || "NpcFace_Enji_2" == name);
		this.NpcGwynevere.SetActive("NpcFace_Gwynevere" == name);
		this.NpcKnightingale.SetActive("NpcFace_Knightingale" == name);
		this.NpcRoki.SetActive("NpcFace_Roki" == name);
		this.NpcHecate.SetActive("NpcFace_Hecate" == name);
		this.NpcDane.SetActive("NpcFace_Dane" == name);
	}

	public void setQuest(A.UserQuest uq)
	{
		this.uq = uq;
		this.quest = MainDataManager.instance.getQuestByIdx(uq.QUEST_IDX);
		// An unknown quest index closes the popup before any quest field is read.
		if (this.quest == null)
		{
			this.closePopup();
			return;
		}
		this.QuestNpcSprite.spriteName = this.quest.SPRITE;
		this.NpcName.text = this.quest.NPC_NAME;
		this.setNPC2(this.quest.SPRITE);
		this.TitleLabel.text = this.quest.TITLE;
		this.NormalLayer.SetActive(false);
		this.DoneLayer.SetActive(false);
		A.UserLoginInfo user = MainDataManager.instance.uInfo;
		if (uq.QUEST_STATUS == "DONE")
		{
			this.DoneLayer.SetActive(true);
			// Every "_NAME_" in the text is replaced by the player's name.
			this.DoneDescLabel.text = this.quest.DONE_DESC.Replace("_NAME_", user.USER_NAME);
			this.DoneTitleLabel.text = this.quest.TITLE;
		}
		else
		{
			this.NormalLayer.SetActive(true);
			this.DescLabel.text = this.quest.DESCRIPTION.Replace("_NAME_", user.USER_NAME);
		}
		// The guide layer needs TUTORIAL equal to Y in any case, and the quest still in DOING.
		this.QuestGuideLayer.SetActive(this.quest.TUTORIAL.ToUpper() == "Y" && uq.QUEST_STATUS == "DOING");
		this.setButton();
		this.setReward();
		this.setProgress();
	}

	private void setButton()
	{
		this.AcceptBtnLayer.SetActive(false);
		this.DoingBtnLayer.SetActive(false);
		this.ShortcutLayer.SetActive(false);
		// WAIT shows the accept button. DOING shows the in-progress button, plus the shortcut for
		// STAGE or DAILY quests. Any other status shows none of these.
		if (this.uq.QUEST_STATUS == "WAIT")
		{
			this.AcceptBtnLayer.SetActive(true);
		}
		else if (this.uq.QUEST_STATUS == "DOING")
		{
			this.DoingBtnLayer.SetActive(true);
			this.ShortcutLayer.SetActive(this.quest.CLEAR_TYPE == "STAGE" || this.quest.CLEAR_TYPE == "DAILY");
		}
	}

	private void setReward()
	{
		// A slot whose type is NONE or empty is hidden; the three slots are handled the same way.
		if (this.quest.REWARD1_TYPE == "NONE" || string.IsNullOrEmpty(this.quest.REWARD1_TYPE))
		{
			this.reward1.setHideAll();
		}
		else
		{
			this.reward1.setReward(this.quest.REWARD1_TITLE, this.quest.REWARD1_TYPE, this.quest.REWARD1_VALUE, this.quest.REWARD1_CNT);
		}
		if (this.quest.REWARD2_TYPE == "NONE" || string.IsNullOrEmpty(this.quest.REWARD2_TYPE))
		{
			this.reward2.setHideAll();
		}
		else
		{
			this.reward2.setReward(this.quest.REWARD2_TITLE, this.quest.REWARD2_TYPE, this.quest.REWARD2_VALUE, this.quest.REWARD2_CNT);
		}
		if (this.quest.REWARD3_TYPE == "NONE" || string.IsNullOrEmpty(this.quest.REWARD3_TYPE))
		{
			this.reward3.setHideAll();
		}
		else
		{
			this.reward3.setReward(this.quest.REWARD3_TITLE, this.quest.REWARD3_TYPE, this.quest.REWARD3_VALUE, this.quest.REWARD3_CNT);
		}
	}

	private void setProgress()
	{
		// Progress is a single step: DONE shows "(1/1)" with a full slider, and any other status
		// shows "(0/1)" with zero.
		int num = 1;
		int num2 = (this.uq.QUEST_STATUS != "DONE") ? 0 : num;
		this.ProgressInfoLabel.text = string.Format("({0}/{1})", num2, num);
		this.ProgressSlider.C((float)num2 / (float)num);
	}

	public void AcceptQuest()
	{
		MainDataManager.GetEquipCharManager().K(new Action<A.VLB>(this.cbAcceptQuest));
	}

	public void cbAcceptQuest(A.VLB ret)
	{
		if (!ret.RESULT)
		{
			return;
		}
		MainDataManager.GetEquipCharManager().I(new Action<A.VLB>(this.onAcceptedQuestListLoaded));
	}

	private void loadQuestGuide(string prefab)
	{
		// The instance is named TutorialManager so that the Find checks in this class and in
		// QuestListener can detect a running guide.
		GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("NewTutorial/Quest/" + prefab, typeof(GameObject))) as GameObject;
		gameObject.name = "TutorialManager";
	}

	public void checkQuestGuide()
	{
		// A guide starts only if none is running, and the PlayerPrefs flag is set before loading.
		// The popup closes either way.
		if (this.quest != null && this.quest.TUTORIAL == "Y" && GameObject.Find("TutorialManager") == null)
		{
			GameCore.PlayerPrefsUtil.SetString("QuestGuide", "Y", false, false);
			this.loadQuestGuide(this.quest.TUTORIAL_PREFAB);
		}
		this.closePopup();
	}

	public void closePopup()
	{
		base.gameObject.SetActive(false);
	}

	public void GetReward()
	{
		MainDataManager.GetEquipCharManager().M(new Action<A.VLB>(this.onQuestCompleted));
	}

	public void cbGetReward(A.VLB ret)
	{
		if (!ret.RESULT)
		{
			return;
		}
		MainDataManager.GetEquipCharManager().I(delegate(A.VLB r)
		{
			A.UserQuest userQuest = MainDataManager.instance.localUserInfo;
			this.setQuest(userQuest);
		});
	}

	private void goShortcut()
	{
		// Only STAGE quests close the popup and open the stage in CLEAR_VALUE through the
		// MenuController on 00_Common.
		if (this.quest == null || (this.quest.CLEAR_TYPE != "STAGE" && this.quest.CLEAR_TYPE != "DAILY"))
		{
			return;
		}
		if (this.quest.CLEAR_TYPE == "STAGE")
		{
			this.closePopup();
			MenuController component = GameObject.Find("00_Common").GetComponent<MenuController>();
			if (component == null)
			{
				return;
			}
			component.setStage(this.quest.CLEAR_VALUE);
		}
	}

	private void onAcceptedQuestListLoaded(A.VLB r)
	{
		if (this.quest.TUTORIAL == "Y")
		{
			this.loadQuestGuide(this.quest.TUTORIAL_PREFAB);
		}
		this.closePopup();
	}

	private void onQuestCompleted(A.VLB ret)
	{
		// Each mail button found, in the lobby and in the common title bar, gets the new-mail icon
		// before the reward result is handled.
		GameObject gameObject = CommonTransform.FindGameObject("01_Lobby/01_TopRight/Buttons/01_Button_Mail");
		if (gameObject != null)
		{
			gameObject.GetComponent<MessageCheckController>().setNewIcon(1);
		}
		GameObject gameObject2 = CommonTransform.FindGameObject("00_Common/Menu_Title/Anchor_TopRight/Panel/01_Button_Mail");
		if (gameObject2 != null)
		{
			gameObject2.GetComponent<MessageCheckController>().setNewIcon(1);
		}
		this.cbGetReward(ret);
	}
}
