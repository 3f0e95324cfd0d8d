/*
 * Plays the boss victory reward roll. It fetches the boss result and splits the participants into
 * up to two other players and the local player. After a staged delay it shows each other player's
 * name, picture and dice. Two seconds after the result it lays out three reward cards and counts
 * the label's number down once per second; at zero the local roll is requested and animated. The
 * local rank, found by comparing dice sums, picks the highlighted card, and the reward reply
 * decides whether a hero or an item notice follows.
 */
using UnityEngine;
using System;
using Util;

public class ResultDungeonBossVictoryController : MonoBehaviour {
	public GameObject Step1Layer;
	public GameObject Step2Layer;
	public GameObject Step2BtnLayer;
	public GameObject BtnLayer;
	public StageRewardCardController reward1Controller;
	public StageRewardCardController reward2Controller;
	public StageRewardCardController reward3Controller;
	public GameObject User1DiceLayer;
	public GameObject User2DiceLayer;
	public GameObject MyDiceLayer;
	public GameObject User1Dice1Obj;
	public GameObject User1Dice2Obj;
	public GameObject User2Dice1Obj;
	public GameObject User2Dice2Obj;
	public GameObject MyDice1Obj;
	public GameObject MyDice2Obj;
	public GameObject user1Layer;
	public GameObject user2Layer;
	public UILabel User1DiceLabel;
	public UILabel User2DiceLabel;
	public UILabel User1NameLabel;
	public UILabel User2NameLabel;
	public UILabel MyDiceLabel;
	public UITexture User1Texture;
	public UITexture User2Texture;
	public UILabel RemainTimeLabel;

	A.JLB battleResult;
	A.LLB user1;
	A.LLB user2;
	A.LLB myInfo;
	bool diced = false;
	int my_rank;
	string boss_battle_id = string.Empty;
	
	void OnEnable () {
		getBossResult();
	}
	
	void Start () {
	}
	
	private void getBossResult() {
		boss_battle_id = MainDataManager.GetLeagueManager().GetBossBattleID();
		MainDataManager.GetLeagueManager().B(boss_battle_id, BattleScript.instance.GetBattleTime(),
                                                 new A.EU.US(setBossResult));
	}

	private void setBossResult(A.JLB br) {
		WorldBgmConfig.H();
		A.UserLoginInfo userInfo = MainDataManager.GetEquipCharManager().gmq();

		this.battleResult = br;
		// Entries other than the local player fill user1 first and then user2; a third or later
		// one overwrites user2.
		foreach(A.LLB info in br.user_info) {
			if(info.user_seq != userInfo.USER_SEQ) {
				if(user1 == null) {
					user1 = info;
				}
				else {
					user2 = info;
				}
			}
			else {
				myInfo = info;
			}
		}
		user1Layer.SetActive(user1 != null);
		user2Layer.SetActive(user2 != null);
		if(user1 != null) {
			MainDataManager.GetEquipCharManager().B(user1.user_seq, _setUser1Info);
		}
		if(user2 != null) {
			MainDataManager.GetEquipCharManager().B(user2.user_seq, _setUser2Info);
		}
		GameExtensions.InvokeDelayed(this, new Action(showStep2), 2f);
	}

	private void _setUser1Info(A.UserLoginInfo user1Info) {
		FQ.B(User1Texture, user1Info.IMG_URL, true);
		User1NameLabel.text = user1Info.USER_NAME;
		GameExtensions.InvokeDelayed(this, new Action(throwUser1Dice), 3f);
	}
	private void _setUser2Info(A.UserLoginInfo user2Info) {
		FQ.B(User2Texture, user2Info.IMG_URL, true);
		User2NameLabel.text = user2Info.USER_NAME;
		GameExtensions.InvokeDelayed(this, new Action(throwUser2Dice), 3f);
	}

	private void showStep2() {
		Step1Layer.SetActive(false);
		// rewards must hold at least three entries; index 0 is the card for rank 0.
		reward1Controller.setBossReward(battleResult.rewards[0]);
		reward2Controller.setBossReward(battleResult.rewards[1]);
		reward3Controller.setBossReward(battleResult.rewards[2]);
		Step2Layer.SetActive(true);

		GameExtensions.InvokeDelayed(this, new Action(setRemainTime), 1f);
	}

	private void setRemainTime() {
		string cnt = RemainTimeLabel.text;
		// The label text must parse as an integer. With "3", ticks one second apart show 2, 1 and
		// 0, and the fourth tick reads 0 and calls doDice.
		int timeCnt = System.Convert.ToInt32(cnt);
		
		if(timeCnt > 0) {
			RemainTimeLabel.text = (timeCnt-1)+"";
			GameExtensions.InvokeDelayed(this, new Action(setRemainTime), 1f);	
		}
		else {
			doDice();
		}
	}
	
	private void throwUser1Dice() {
		bool isSucceed = User1DiceLayer.GetComponent<Animation>().Play();
		GameExtensions.InvokeDelayed(this, new Action(stopUser1), 0.7f);
	}

	private void throwUser2Dice() {
		bool isSucceed = User2DiceLayer.GetComponent<Animation>().Play();
		GameExtensions.InvokeDelayed(this, new Action(stopUser2), 0.7f);
	}

	private void stopUser1() {
		User1DiceLayer.GetComponent<Animation>().Stop();
		// Scheduled only from _setUser1Info, which runs only when user1 was found.
		setDice(User1Dice1Obj, user1.dice1);
		setDice(User1Dice2Obj, user1.dice2);
		User1DiceLabel.text = (user1.dice1 + user1.dice2) + "";
	}
	
	private void stopUser2() {
		User2DiceLayer.GetComponent<Animation>().Stop();
		setDice(User2Dice1Obj, user2.dice1);
		setDice(User2Dice2Obj, user2.dice2);
		User2DiceLabel.text = (user2.dice1 + user2.dice2) + "";
	}

	private void doDice() {
		// The diced flag makes the roll run once even if doDice is reached again.
		if(diced) {
			return;
		}
		diced = true;

		MainDataManager.GetLeagueManager().B(boss_battle_id, 
            new A.EU.MS(setRewardResult));

		bool isSucceed = MyDiceLayer.GetComponent<Animation>().Play();
		Step2BtnLayer.SetActive(false);
		GameExtensions.InvokeDelayed(this, new Action(stopMyDice), 0.7f);
	}

	private void setRewardResult(A.VLB result) {
		// Result codes other than HERO and ITEM take no action here.
		if(result.RESULT_CODE.Equals("HERO")) {
			MainDataManager.GetBattleManager().B(A.TBB.GZ.B);
		}
		else if(result.RESULT_CODE.Equals("ITEM")) {
			// The item message uses the reward picked by getMyRank, so it depends on myInfo and
			// the opponents' dice already being stored.
			GameObject.Find("ChattingManager").SendMessage("SendBossItemMessage", battleResult.rewards[getMyRank()].REWARD_VALUE);
			MainDataManager.GetBattleManager().B(A.TBB.GZ.E);
		}
	}

	private int getMyRank() {
		// Rank starts at last (2) and improves by one for each opponent that is missing or has a
		// strictly lower sum; ties do not count. Example: my 9 against 7 and 10 gives rank 1, the
		// second card.
		int rank = 2;
		if(user1 == null || (myInfo.dice1+myInfo.dice2 > user1.dice1+user1.dice2)) {
			rank--;
		}
		if(user2 == null || (myInfo.dice1+myInfo.dice2 > user2.dice1+user2.dice2)) {
			rank--;
		}
		return rank;
	}

	private void stopMyDice() {
		MyDiceLayer.GetComponent<Animation>().Stop();
		setDice(MyDice1Obj, myInfo.dice1);
		setDice(MyDice2Obj, myInfo.dice2);
		MyDiceLabel.text = (myInfo.dice1 + myInfo.dice2) + "";

		int rank = getMyRank();

		// Ranks 0 to 2 highlight the first to third card, matching the rewards index used in
		// showStep2.
		if(rank == 0) {
			reward1Controller.select(null);
		}
		else if(rank == 1) {
			reward2Controller.select(null);
		}
		else if(rank == 2) {
			reward3Controller.select(null);
		}

		my_rank = rank;
		BtnLayer.SetActive(true);
	}
	
	private void setDice(GameObject diceObj, int num) {
		// Faces 1 to 6 map to fixed rotations; face 3 and any other value leave the die at zero
		// rotation.
		Vector3 rot = new Vector3(0f,0f,0f);
		if(num == 1) {
			rot = new Vector3(270f,0f,0f);
		}
		else if(num == 2) {
			rot = new Vector3(270f,90f,0f);
		}
		else if(num == 3) {
			rot = new Vector3(0f,0f,0f);
		}
		else if(num == 4) {
			rot = new Vector3(180f,0f,0f);
		}
		else if(num == 5) {
			rot = new Vector3(270f,270f,0f);
		}
		else if(num == 6) {
			rot = new Vector3(90f,0f,0f);
		}
		
		diceObj.transform.eulerAngles = rot;
	}

	private void getReward() {
	}

	void returnToStage() {
		WorldMap();
	}
	void retryStage() {
		WorldMap();
	}

	void WorldMap() {
		MainDataManager.GetLeagueManager().I("BATTLE");
		MainDataManager.LoadScene("LoadingScene");
	}
}
