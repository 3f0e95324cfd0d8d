using UnityEngine;

public class ServerInfoSlotController : MonoBehaviour {

    public UILabel serverInfoLabel;
	ServerInfo server;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

    public void setServer(int idx, ServerInfo row)
    {
		server = row;
		serverInfoLabel.text = (row.IS_EXIST_USER? "* ":string.Empty) + row.makeInfoText (idx + 1);
    }

    public void selectServer()
    {
        if (GameObject.Find("ServerInfoLayer") != null)
        {
			var upperServerStatus = server.SERVER_STATUS;
			bool isServerStatusCheck = upperServerStatus == "FULL" || upperServerStatus == "CHECK";
			if (isServerStatusCheck)
				return;
			
			GameObject.Find ("ServerInfoLayer").GetComponent<ServerInfoController> ().enterSelectServer (server.SERVER_ID, serverInfoLabel.text);
        }
    }
}
