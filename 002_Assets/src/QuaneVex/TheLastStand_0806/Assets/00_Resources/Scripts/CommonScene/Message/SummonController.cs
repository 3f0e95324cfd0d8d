/*
 * Claims a message attachment by its sequence number and, in the callback, runs a summon display:
 * "GACHA_HERO" when REWARD_TYPE is "HERO", otherwise "GACHA_EQUIP". It then reloads the message
 * list.
 */
using UnityEngine;
using DATA;
using DataChef;
using DataChef.TableEngine;

public class SummonController : MonoBehaviour {
	public GameObject summonScreenObject ;
	public MessageListController msgListController;


	void OnEnable() {
		if (msgListController.getIsFirstOpen()) {
			msgListController.setIsFirstOpen(false);
			msgListController.initPosition ();
		}
	}

	public void getAttach(long msg_seq) {
		GameData.Instance.rec_attach (msg_seq,setSummonResult);
	}

	void setSummonResult(A.RankRewardResult summon) {
		if (summon.REWARD_TYPE == "HERO") {
			MainViewController.doSummon (summon, "GACHA_HERO", 1);
		} else {
			MainViewController.doSummon (summon, "GACHA_EQUIP", 1);
		}

		msgListController.loadMessage ();
	}

	void summon_ok() {


	}

}
