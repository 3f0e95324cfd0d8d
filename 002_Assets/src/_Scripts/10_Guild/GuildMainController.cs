/*
 * Switches the guild screen between its my-guild, ranking and invite-friend layers and opens
 * member lists. Start shows the my-guild layer. Each of the three show methods enables one main
 * layer and hides the other two. The member-list methods enable their layer and forward the
 * request by SendMessage; the other-guild list also receives the guild sequence.
 */
using UnityEngine;
using A;

public class GuildMainController : MonoBehaviour {

	public GameObject MyGuildLayer;
	public GameObject GuildRankingLayer;
	public GameObject GuildMemberLayer;
	public GameObject GuildMember2Layer;
	public GameObject GuildInviteFriendLayer;

	// Use this for initialization
	void Start () {
		showMyGuild();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void showMyGuild() {
		MyGuildLayer.SetActive(true);
		GuildRankingLayer.SetActive(false);
		GuildInviteFriendLayer.SetActive(false);
	}

	private void showGuildRanking() {
		MyGuildLayer.SetActive(false);
		GuildRankingLayer.SetActive(true);
		GuildInviteFriendLayer.SetActive(false);
	}

	private void showInviteFriend() {
		MyGuildLayer.SetActive(false);
		GuildRankingLayer.SetActive(false);
		GuildInviteFriendLayer.SetActive(true);
	}

	private void showMyGuildMemberList() {
		// Activated before the message is sent, so the member list is visible when it is filled.
		GuildMemberLayer.SetActive(true);
		GuildMemberLayer.SendMessage("showMyGuildMemberList");
	}

	private void showGuildMemberList(long guild_seq) {
		GuildMember2Layer.SetActive(true);
		GuildMember2Layer.SendMessage("showGuildMemberList", guild_seq);
	}

	private void findGuild() {
		GameObject.Find("00_Common").GetComponent<MainViewController>().alert(MR.B("길드 랭킹 메뉴에서 길드를 검색해보세요."), delegate() {
			// Runs after the alert closes: it shows the ranking layer and checks its tab so the
			// tab bar matches the visible layer.
			showGuildRanking();
			GameObject.Find("10_Guild/Tab/04_Button_Ranking").GetComponent<UICheckbox>().isChecked = true;
		}, 0);
	}
}
