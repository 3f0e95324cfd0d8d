/*
 * Shows one server row, prefixed with "* " when IS_EXIST_USER is set. On click it forwards the
 * server's ID and label text to ServerInfoController, unless the status is FULL or CHECK.
 */
using UnityEngine;

public class ServerInfoSlotController : MonoBehaviour {

    public UILabel serverInfoLabel;
	A.WLB server;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

    public void setServer(int idx, A.WLB row)
    {
		server = row;
		// Adds 1 so displayed numbering starts at 1.
		serverInfoLabel.text = (row.IS_EXIST_USER? "* ":string.Empty) + row.B (idx + 1);
    }

    public void selectServer()
    {
        // GameObject.Find returns only active objects, so clicks are ignored while that layer is
        // inactive.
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
