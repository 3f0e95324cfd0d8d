/*
 * Handles the create-guild form. OnEnable clears the emblem choice and the name and shows the gold
 * cost. makeGuild checks the emblem, the name, the name's width and the player's gold, then waits
 * for confirmation before calling the drop manager's B with the emblem and name. cbMakeGuild is
 * that call's callback. On success it closes the form, turns off the guild-registration badge and
 * tells MyGuildLayer to load guild info. On failure it turns the result code into an alert.
 */
using UnityEngine;

public class NewGuildController : MonoBehaviour {
	public UICheckbox[] emblemCheckboxList;
	public UIInput guildNameInput;
	public GameObject MyGuildLayer;
	public UILabel CreateCostLabel;
	
	void OnEnable() {
		foreach(UICheckbox ck in emblemCheckboxList) {
			ck.isChecked = false;
		}
		
		guildNameInput.text	= string.Empty;
		CreateCostLabel.text	= string.Format("{0:#,0}", MainDataManager.GetStageManager().cjf.guildCreateGoldCost);
	}
	
	/// <summary>
	/// Counts characters below 128 as one and all others as two, so "AB" plus one Korean letter
	/// gives 4. makeGuild caps the result at 14, which allows 7 Korean or 14 ASCII letters.
	/// </summary>
	public static int GetStringLength(string s)
	{        
		int len = 0;
	
		foreach(char c in s) {
			int num = (int)c;
			if (num < 128) {
				len++;
			}
			else {
				len += 2;
			}
		}
		return len;
	}
	
	void makeGuild() {
		// 선택된 엠블럼 확인
		string emblem	= string.Empty;
		// If several boxes are checked, the last one in the list wins. The emblem value is the
		// checkbox's object name.
		foreach(UICheckbox ck in emblemCheckboxList) {
			if(ck.isChecked) {
				emblem	= ck.name;
			}
		}
		
		if(emblem == string.Empty) {
			UnityEngine.GameObject.Find("00_Common").GetComponent<MainViewController>().alert(MainDataManager.instance.paragraphData.GetParagraphByGuid("LGxerLLc", "길드 엠블럼을 선택하세요."));
			return;
		}
		
		// 길드 이름
		string guildName	= guildNameInput.text.Trim();

		if(guildName == string.Empty) {
			UnityEngine.GameObject.Find("00_Common").GetComponent<MainViewController>().alert(MainDataManager.instance.paragraphData.GetParagraphByGuid("uK41cD6f", "길드 이름을 입력하세요."));
			return;
		}
		
		// 길드 이름 최대 길이 계산
		if(GetStringLength(guildName) > 14) {
			UnityEngine.GameObject.Find("00_Common").GetComponent<MainViewController>().alert(MainDataManager.instance.paragraphData.GetParagraphByGuid("vQ3eDaLX", "길드 이름은 최대 한글 7자, 영어 14자까지 가능합니다."));
			return;
		}
		
		// 유저 정보
		A.UserInfo user	= MainDataManager.instance.getUserInfo();
		
		// 창설 골드 확인
		int createGold	= MainDataManager.GetStageManager().cjf.guildCreateGoldCost;
		
		// 보유 골드 확인
		if(user.GOLD < createGold) {
			UnityEngine.GameObject.Find("00_Common").GetComponent<MainViewController>().alert(MainDataManager.instance.paragraphData.GetParagraphByGuid("pkuoBg5N", "길드 창설을 위한 골드가 부족합니다."));
			return;
		}
		
		// Nothing is sent until the player confirms. The confirm text fills in the cost and the
		// guild name.
		UnityEngine.GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(MainDataManager.instance.paragraphData.GetParagraphByGuid("UC2EmFiM", "_GOLD_골드를 사용하여 [_GUILD_NAME_] 길드를 생성하시겠습니까?").Replace("_GOLD_", createGold.ToString()).Replace("_GUILD_NAME_", guildName), delegate () {
				MainDataManager.GetDropManager().B(emblem, guildName, cbMakeGuild);
			});
	}
	
	void cbMakeGuild(A.VLB ret) {
		if(ret.RESULT) {
			this.gameObject.SetActive(false);
			MainDataManager.GetDropManager().GuildBadgeOff(A.MainJson.BadgeType.GUILD_REG);
			MyGuildLayer.SendMessage("LoadGuildInfo");
		}
		else {
			// Any other result code falls through to the generic error alert.
			if(ret.RESULT_CODE == "EXIST_SAME_GUILD") {
				UnityEngine.GameObject.Find("00_Common").GetComponent<MainViewController>().alert(MainDataManager.instance.paragraphData.GetParagraphByGuid("CHAcUMvZ", "같은 이름의 길드가 이미 존재합니다. 다른 이름을 입력하세요."));
			}
			else if(ret.RESULT_CODE == "E_GUILD_NO_NAME") {
				UnityEngine.GameObject.Find("00_Common").GetComponent<MainViewController>().alert(MainDataManager.instance.paragraphData.GetParagraphByGuid("uK41cD6f", "길드 이름을 입력하세요."));
			}
			else if(ret.RESULT_CODE == "E_GUILD_PROHIBITE") {
				UnityEngine.GameObject.Find("00_Common").GetComponent<MainViewController>().alert(MainDataManager.instance.paragraphData.GetParagraphByGuid("V2nVRztR", "길드 이름에 금칙어가 포함되어 있습니다. 다른 이름을 입력하세요."));
			}
			else {
				UnityEngine.GameObject.Find("00_Common").GetComponent<MainViewController>().alert(MainDataManager.instance.paragraphData.GetParagraphByGuid("Za9D9pdH", "길드 생성 중 오류가 발생했습니다. 잠시후 다시 시도하세요."));
			}
		}
	}
	
	void cbLoadGuildInfo(A.DNB guildInfo) {
		MainDataManager.GetDropManager().B(guildInfo);
	}
}
