/*
 * Fills the guild skill popup for one skill of a given guild and levels that skill up when the
 * master confirms. showGuildSkill stores the guild, the skill number and the update flag.
 * getGuildSkillLevel, the icon loop and the level-up callback all read these stored values later.
 * After a successful level-up, the callback increments the matching field on the stored guild and
 * saves it through setMyGuild. It then calls showGuildSkill again, so the labels and the button
 * reflect the new level.
 */
using UnityEngine;
using GameCore;

public class GuildSkillController : MonoBehaviour {

	public GameObject	btnClose;
	public GameObject iconGuildSkill1;
	public GameObject iconGuildSkill2;
	public GameObject iconGuildSkill3;
	public GameObject iconGuildSkill4;
	public GameObject iconGuildSkill5;
	public GameObject iconGuildSkill6;
	public UILabel	guildSkillName;
	public UILabel	guildSkillLevel;
	public UILabel	curGuildSkillDesc;
	public UILabel	nextGuildSkillDesc;
	public GameObject	btnLevelUp;
	public UILabel	remainPoint;
	public GameObject	guildInfoLayer;
	
	private A.DNB	guild_info;
	private int			guild_skill_seq;
	private bool		is_possible_update_skill;
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        
	}

	public void showGuildSkill(A.DNB guild_info, int guild_skill_seq, bool is_possible_update_skill) {
		this.is_possible_update_skill = is_possible_update_skill;
		// The button is hidden first because the popup is reused across skills. It is turned back
		// on only when every level-up condition below holds.
		this.btnLevelUp.SetActive (false);
		this.guild_info = guild_info;
		this.guild_skill_seq = guild_skill_seq;

		A.FNB tableGuild = MainDataManager.instance.getTableGuild (guild_skill_seq);

		int guild_skill_level = getGuildSkillLevel();
		this.guildSkillLevel.text = guild_skill_level.ToString();
		this.guildSkillName.text = tableGuild.GUILD_SKILL_NAME;
		// [POINT] in the description becomes level times POINT_PER_LEVEL. At level 2 with 5 per
		// level, the current text shows 10 and the next-level text shows 15.
		this.curGuildSkillDesc.text = tableGuild.GUILD_SKILL_DESC.Replace("[POINT]", ((guild_skill_level) * tableGuild.POINT_PER_LEVEL).ToString());

		if (guild_skill_level >= tableGuild.MAX_LEVEL) {
			this.nextGuildSkillDesc.text = Localizer.Translate("최대 레벨입니다.");
		} else {
			this.nextGuildSkillDesc.text = tableGuild.GUILD_SKILL_DESC.Replace("[POINT]", ((guild_skill_level + 1) * tableGuild.POINT_PER_LEVEL).ToString());

			bool isMasterUser = guild_info.MASTER_USER_SEQ == MainDataManager.instance.getRecvFBS().USER_SEQ;
			int remain_point = guild_info.B();
			
			// Level-up requires three things: the signed-in user is the guild master, the caller
			// allows updates, and guild_info.B() is above zero. The remainPoint label is written
			// only when the button is shown.
			if (isMasterUser && is_possible_update_skill && remain_point > 0) {
				this.remainPoint.text = "(" + remain_point + ")";
				this.btnLevelUp.SetActive(true);
			}
		}

		showGuildSkillIcon ();

		this.gameObject.SetActive (true);
	}

	private void showGuildSkillIcon() {
		for (int i = 1; i <= MainDataManager.instance.getGuildSkillCnt (); i++) {
			GameObject icon_obj = null;
			switch (i) {
			case 1:
				icon_obj = this.iconGuildSkill1;
				break;
			case 2:
				icon_obj = this.iconGuildSkill2;
				break;
			case 3:
				icon_obj = this.iconGuildSkill3;
				break;
			case 4:
				icon_obj = this.iconGuildSkill4;
				break;
			case 5:
				icon_obj = this.iconGuildSkill5;
				break;
			case 6:
				icon_obj = this.iconGuildSkill6;
				break;
			}

			// Only the icon whose number equals the current skill stays active; every other icon
			// in the loop is switched off.
			icon_obj.SetActive(this.guild_skill_seq == i);
		}
	}

	private int getGuildSkillLevel() {
		int guildSkillLevel = 0;
		// Skill numbers 1 to 6 each read one level field of guild_info; any other number yields
		// level 0.
		switch (this.guild_skill_seq) {
			case 1:
				guildSkillLevel = guild_info.SKILL_STAGE_GOLD;
				break;
			case 2:
				guildSkillLevel = guild_info.SKILL_GROW_EXP;
				break;
			case 3:
				guildSkillLevel = guild_info.SKILL_HP;
				break;
			case 4:
				guildSkillLevel = guild_info.SKILL_JOB_CHANGE_GOLD;
				break;
			case 5:
				guildSkillLevel = guild_info.SKILL_ENCHANT_GOLD;
				break;
			case 6:
				guildSkillLevel = guild_info.SKILL_UPGRADE_GOLD;
				break;
		}

		return guildSkillLevel;
	}

	public void levelUpGuildSkill() {
		GameObject.Find(NGUIPath.path_00_Common).GetComponent<MainViewController>().confirm (Localizer.Translate("길드 스킬을 레벨업하시겠습니까?"), delegate() {
			MainDataManager.instance.upgradeGuildSkill(guild_info.GUILD_SEQ, this.guild_skill_seq, this.cbLevelUpGuildSkill);
		});
	}

	private void cbLevelUpGuildSkill(A.VLB result) {
		if (result.RESULT) {
			switch(guild_skill_seq) {
				case 1:
					guild_info.SKILL_STAGE_GOLD++;
					break;
				case 2:
					guild_info.SKILL_GROW_EXP++;
					break;
				case 3:
					guild_info.SKILL_HP++;
					break;
				case 4:
					guild_info.SKILL_JOB_CHANGE_GOLD++;
					break;
				case 5:
					guild_info.SKILL_ENCHANT_GOLD++;
					break;
				case 6:
					guild_info.SKILL_UPGRADE_GOLD++;
					break;
			}

			MainDataManager.instance.setMyGuild(guild_info);
			showGuildSkill (guild_info, guild_skill_seq, is_possible_update_skill);
			
			if (guildInfoLayer != null) {
				guildInfoLayer.GetComponent<GuildInfoController>().setGuildSkillLevel(guild_info);
			}
		} else {
			string msg;

			// Known error codes get specific messages, which are passed through
			// Localizer.Translate only when shown; any other code gets the generic failure text.
			switch (result.RESULT_CODE) {
				case "E_GUILD_NOT_MASTER":
					msg = "길드 마스터가 아닙니다.";
					break;
				case "E_GUILD_DISABLE_SKILL_POINT":
					msg = "길드 스킬 레벨업 가능한 포인트가 없습니다.";
					break;
				case "E_GUILD_SKILL_MAX_LEVEL":
					msg = "최대 레벨인 길드 스킬입니다.";
					break;
				default:
					msg = "길드 스킬 레벨업 도중 오류가 발생했습니다.";
					break;
			}

			GameObject.Find(NGUIPath.path_00_Common).GetComponent<MainViewController>().alert(Localizer.Translate(msg));
		}
	}
}
