/*
 * Fetches the user's guild on start and shows either the enabled layer or the no-guild layer. A
 * GUILD_SEQ of 0 means no guild and clears the stored guild to null.
 */
using UnityEngine;
public class MyGuildController : MonoBehaviour {

	public GameObject	EnableLayer;
	public GameObject	DisableLayer;
	
	// Use this for initialization
	void Start () {
		LoadGuildInfo ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Although private, this can be reached by SendMessage under the name LoadGuildInfo, which
	/// reruns the fetch.
	/// </summary>
	private void LoadGuildInfo() {
		MainDataManager.instance.getMyGuild (this.cbLoadGuildInfo);
	}
	
	private void cbLoadGuildInfo(A.DNB guildInfo) {
		if (guildInfo.GUILD_SEQ == 0) {
			// 길드 없음
			MainDataManager.instance.setMyGuild(null);
			showNoGuild();
		}
		else {
			// 길드 있음
			MainDataManager.instance.setMyGuild(guildInfo);
			showGuildInfo();
		}
	}
	
	private void showNoGuild() {
		EnableLayer.SetActive (false);
		DisableLayer.SetActive (true);
	}
	
	private void showGuildInfo() {
		EnableLayer.SetActive (true);
		DisableLayer.SetActive (false);
	}
}
