/*
 * Maps six skill buttons to skill numbers 1 to 6 and opens the shared skill popup for the chosen
 * one.
 */
using UnityEngine;

public class GuildSkillButtonController : MonoBehaviour {
	
	public GameObject		popupGuildSkillLayer;
	public string			related_path;
	
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        
	}

	public void showGuildSkill1() {
		showGuildSkill (1);
	}
	
	public void showGuildSkill2() {
		showGuildSkill (2);
	}
	
	public void showGuildSkill3() {
		showGuildSkill (3);
	}
	
	public void showGuildSkill4() {
		showGuildSkill (4);
	}

	public void showGuildSkill5() {
		showGuildSkill (5);
	}

	public void showGuildSkill6() {
		showGuildSkill (6);
	}

	private void showGuildSkill(int guild_skill_seq) {
		A.DNB guild_info = null;
		bool is_possible_update_skill = false;
		
		// INFO reads the guild from GuildInfoController on this object and allows level-up.
		// RANKING reads it from GuildRankingController and forbids level-up. Any other value
		// passes a null guild with level-up off.
		switch (related_path) {
		case "INFO" :
			guild_info = this.gameObject.GetComponent<GuildInfoController>().getGuildInfo();
			is_possible_update_skill = true;
			break;
		case "RANKING" :
			guild_info = this.gameObject.GetComponent<GuildRankingController>().getGuildInfo();
			is_possible_update_skill = false;
			break;
		}
		
		popupGuildSkillLayer.GetComponent<GuildSkillController> ().showGuildSkill (guild_info, guild_skill_seq, is_possible_update_skill);
	}
}
