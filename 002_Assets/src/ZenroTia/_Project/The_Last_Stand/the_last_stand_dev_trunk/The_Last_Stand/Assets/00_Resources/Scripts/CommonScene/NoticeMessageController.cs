/*
 * Fills one row of a notice list from a push message and handles taps on it. setMessage stores the
 * message and, based on its type string, fills the name, star and description labels from hero,
 * equipment or accessory lookups. showNotiInfo reuses the stored message to open the matching
 * detail view through the MainViewController on "00_Common". showUserInfo, _showUserInfo and
 * visitFriend form a chain: fetch the sender, confirm, request their defence team, then change
 * scene. setMessage must run before any tap handler.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DATA;
using DataChef;
using DataChef.TableEngine;

public class NoticeMessageController : MonoBehaviour {


	public UILabel FromUserNameLabel;
	public UISprite RankSprite;
	public UILabel NameLabel;
	public UILabel DescLabel;
	public Table MessageTable;

	/// <summary>
	/// Set by setMessage and read by every tap handler, so it stays null until setMessage runs.
	/// </summary>
	PushMessage msg;


	public void setMessage(PushMessage message) 
	{
		msg = message;
		

		// The type checks are separate ifs with distinct strings, so at most one block fills the
		// labels. An unknown type leaves the labels unchanged.
		if (message.type == "HERO_COMPOUND") {
			FromUserNameLabel.text = GameData.Instance.getLocalizeString("_USER_NAME_님이").Replace("_USER_NAME_", message.message);

			int heroIdx = System.Convert.ToInt32 (message.hero_idx);
			UnitInfo heroUnitInfo = GameData.Instance.GetHeroUnitInfo(heroIdx);

			// The sprite name is built from the rank; for example, RANK 3 gives "Icon_Star_03".
			RankSprite.spriteName = "Icon_Star_0"+ heroUnitInfo.RANK; 
			NameLabel.text = heroUnitInfo.HERO_NAME;

			DescLabel.text = GameData.Instance.getLocalizeString(" 영웅을 합성으로 얻었습니다.");

			// Label contents changed, so the table is asked to lay out its rows again.
			MessageTable.repositionNow = true;
		}

		if (message.type == "HERO_SUMMON") {
			FromUserNameLabel.text = GameData.Instance.getLocalizeString("_USER_NAME_").Replace("_USER_NAME_", message.message);

			int heroIdx = System.Convert.ToInt32 (message.hero_idx);
			UnitInfo heroUnitInfo = GameData.Instance.GetHeroUnitInfo(heroIdx);

			// Unlike the other types, this star uses the rank carried in the message rather than
			// the table rank.
			RankSprite.spriteName = "Icon_Star_0"+ msg.rank; 
			// NGUI colour tags make the name yellow for RARE 3 and blue for any other rarity;
			// "[-]" closes the colour.
			if (heroUnitInfo.HERO.RARE == 3) {
				NameLabel.text = "[FFFF00]" + heroUnitInfo.HERO_NAME + "[-]";
			} else {
				NameLabel.text = "[0052F4]" + heroUnitInfo.HERO_NAME + "[-]";
			}

			DescLabel.text = " " + GameData.Instance.getLocalizeString("영웅 획득!");

			MessageTable.repositionNow = true;
		}

		if (message.type == "ACCESSORY_SUMMON") {
			FromUserNameLabel.text = GameData.Instance.getLocalizeString("_USER_NAME_님이").Replace("_USER_NAME_", message.message);

			int itemIdx = System.Convert.ToInt32 (message.item_idx);
			A.BMB acc = GameData.Instance.GetAccessory (itemIdx);

			RankSprite.spriteName = "Icon_Star_0" + acc.GRADE; 
			NameLabel.text = acc.NAME;

			DescLabel.text = GameData.Instance.getLocalizeString(" 장신구를 뽑았습니다.");

			MessageTable.repositionNow = true;
		}

		if (message.type == "ITEM_SUMMON") {
			FromUserNameLabel.text = GameData.Instance.getLocalizeString("_USER_NAME_님이").Replace("_USER_NAME_", message.message);

			int itemIdx = System.Convert.ToInt32 (message.item_idx);
			Item item = GameData.Instance.GetEquipItem (itemIdx);

			RankSprite.spriteName = "Icon_Star_0" + item.RANK; 
			NameLabel.text = item.NAME;

			DescLabel.text = GameData.Instance.getLocalizeString(" 장비를 뽑았습니다.");

			MessageTable.repositionNow = true;
		}

		if (message.type == "HERO_ITEM_SUMMON") {
			FromUserNameLabel.text = GameData.Instance.getLocalizeString("_USER_NAME_님이").Replace("_USER_NAME_", message.message);

			int itemIdx = System.Convert.ToInt32 (message.item_idx);
			Item item = GameData.Instance.GetEquipItem (itemIdx);

			RankSprite.spriteName = "Icon_Star_0" + item.RANK; 
			NameLabel.text = item.NAME;

			DescLabel.text = GameData.Instance.getLocalizeString(" 장비를 제작했습니다.");

			MessageTable.repositionNow = true;
		}

		if (message.type == "BOSS_ITEM") {
			FromUserNameLabel.text = GameData.Instance.getLocalizeString("_USER_NAME_님이 보스를 잡고").Replace("_USER_NAME_", message.message);

			int itemIdx = System.Convert.ToInt32 (message.item_idx);
			Item item = GameData.Instance.GetEquipItem (itemIdx);

			RankSprite.spriteName = "Icon_Star_0" + item.RANK; 
			NameLabel.text = item.NAME;

			DescLabel.text = GameData.Instance.getLocalizeString(" 장비를 뽑았습니다.");

			MessageTable.repositionNow = true;
		}
		 
	}


	public void showNotiInfo() {

		// 영웅정보 보여줌
		if (msg.type == "HERO_COMPOUND" || msg.type == "HERO_SUMMON") {
			// The rank from the message is written into the looked-up hero data before it is
			// shown, so the detail view uses the announced rank.
			int heroIdx = System.Convert.ToInt32 (msg.hero_idx);
			int rank = System.Convert.ToInt32 (msg.rank);


			A.KNB heroData = GameData.Instance.GetHeroData (heroIdx);
			heroData.RANK = rank;
			GameObject.Find ("00_Common").GetComponent<MainViewController> ().setHero (heroData);
		}

		// 장비 정보보여줌
		if (msg.type == "HERO_ITEM_SUMMON" || msg.type == "ITEM_SUMMON" || msg.type== "BOSS_ITEM") {
			int itemIdx = System.Convert.ToInt32 (msg.item_idx);
			Item item = GameData.Instance.GetEquipItem (itemIdx);

			GameObject.Find ("00_Common").GetComponent<MainViewController> ().setItem ( item );
		}

		// 장신구 정보보여줌
		if (msg.type == "ACCESSORY_SUMMON") {
			int itemIdx = System.Convert.ToInt32 (msg.item_idx);
			A.BMB acc = GameData.Instance.GetAccessory (itemIdx);

			GameObject.Find ("00_Common").GetComponent<MainViewController> ().setAccessory ( acc );
		}
	}


	public void showUserInfo() {
		// Does nothing while a battle instance exists, and does nothing when the message came from
		// the player themself.
		if( BattleScript.instance != null ) {
			return;
		}

		A.UserLoginInfo myInfo = GameData.Instance.getUserInfo ();
		long userSeq = System.Convert.ToInt64 (msg.user_seq);
		if( myInfo.USER_SEQ == userSeq ) {
			return;
		}

		// _showUserInfo runs as the callback with the sender's info.
		GameData.Instance.getFriendInfo (userSeq, _showUserInfo);
	}

	public void _showUserInfo(A.UserLoginInfo cUserInfo) {
		string clickedMsg = GameData.Instance.getLocalizeString ("[00FF00]_USER_NAME_[-]을 방문 하시겠습니까?\n(해당 유저의 로비에서 친구 신청을 할 수 있습니다.)").Replace ("_USER_NAME_", cUserInfo.USER_NAME);
		GameObject.Find ("00_Common").GetComponent<MainViewController> ().alert_buddy (clickedMsg,visitFriend);
	}


	/// <summary>
	/// Stores the sender's sequence as a string in SceneManager.nickname and requests their defence
	/// team with showDefenceTeam as the callback. It also hides the chat popup if one is found.
	/// </summary>
	void visitFriend() {
		long userSeq = System.Convert.ToInt64 (msg.user_seq);

		SceneManager.nickname = userSeq.ToString ();

		GameData.Instance.req_setting_Defence_team( userSeq, showDefenceTeam );


		GameObject chatting_obj = A.RR.B ("ChattingManager/Chatting_Popup");
		if (chatting_obj != null)
			chatting_obj.SetActive (false);
		
	}

	/// <summary>
	/// The received list is not read here; the method only sets the play type "WORLDMAP_BUDDY" and
	/// loads "LoadingScene".
	/// </summary>
	public void showDefenceTeam(List<UnitInfo> defenceList) {
		GameData.Instance.setPlayType ("WORLDMAP_BUDDY");
		SceneManager.ChangeScene("LoadingScene");
	}


}
