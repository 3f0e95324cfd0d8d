/*
 * Rebuilds the server list whenever this object is enabled, placing one slot per row in the grid.
 * It then checks the saved SERVERID. If that ID is in the list and its status is neither FULL nor
 * CHECK, the selected-server panel opens; otherwise the full list is shown. Slots call
 * enterSelectServer when clicked. selectServerDone passes the stored ID to the IDChecker on the
 * "Center" object and hides this layer.
 */
using System.Collections.Generic;
using UnityEngine;

public class ServerInfoController : MonoBehaviour {

    public UIGrid serverListGrid;
    public GameObject serverInfoSlot;
    public GameObject serverListLayer, selectedServerLayer;
    public UILabel selectedServerInfoLable;

    float cellHeight;
    int idx;
    int serverId;

    List<A.WLB> serverInfoList = null;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        // Registering on each enable means the list is refetched and rebuilt every time the layer
        // is shown.
        MainDataManager.GetStageManager().B(cbSetServerList);
    }

	void cbSetServerList(List<A.WLB> list)
    {
		serverInfoList = list;

		// Reset so slot indices and positions restart at zero after the old children are
		// destroyed.
		idx = 0;
		Util.GameExtensions.DestroyChildren(serverListGrid);
		foreach (A.WLB row in list)
		{
			makeServerSlot(row);
		}

		serverListGrid.Reposition();

		checkPrevSelectServer();
    }

    void makeServerSlot(A.WLB row)
    {
        // Cached after the first read; a grid cellHeight of 0 is simply re-read for each slot.
        if (cellHeight == 0)
            cellHeight = serverListGrid.GetComponent<UIGrid>().cellHeight;

        GameObject obj = (GameObject)GameObject.Instantiate(serverInfoSlot);

        obj.transform.parent = serverListGrid.transform;
        obj.transform.localScale = new Vector3(1, 1, 1);
        // Stacks slots downward: with cellHeight 40, the slot at idx 2 sits at y = -80.
        obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, (cellHeight * idx) * -1, -10);

        ServerInfoSlotController container = obj.GetComponent<ServerInfoSlotController>();
        container.setServer(idx, row);

        ++idx;
    }

    void checkPrevSelectServer()
    {
        serverId = GameCore.PlayerPrefsUtil.GetInt("SERVERID");
		// A saved 0 or a list not yet received both fall back to the full list.
		if (serverId == 0 || serverInfoList == null) {
			showServerListLayer ();
			return;
		}

		string selStatus = string.Empty;
		int selServerIdx = 0;
		A.WLB selServer = null;

		foreach (A.WLB row in serverInfoList)
		{
			// Incremented before the match test, so the index is 1-based, matching the idx + 1
			// used in slot labels.
			++selServerIdx;
			if (row.SERVER_ID == serverId)
			{
				selServer = row;
				break;
			}
		}

		if (selServer == null) {
			showServerListLayer ();
			return;
		}
		var upperServerStatus = selServer.SERVER_STATUS;
		// Exact string comparison, so these statuses must match case.
		bool isServerStatusCheck = upperServerStatus == "FULL" || upperServerStatus == "CHECK";
		if (isServerStatusCheck) {
			showServerListLayer ();
		} else {
			selStatus = selServer.B (selServerIdx);
			enterSelectServer (serverId, selStatus);
		}
    }

    public void showServerListLayer()
    {
        selectedServerLayer.SetActive(false);
        serverListLayer.SetActive(true);
    }

    public void enterSelectServer(int serverId, string serverText)
    {
        serverListLayer.SetActive(false);
        // Stored so selectServerDone later sends this ID.
        this.serverId = serverId;
		selectedServerInfoLable.text = serverText;
        selectedServerLayer.SetActive(true);
    }

    public void selectServerDone()
    {
        // Requires an active object named "Center" carrying IDChecker; setServerId saves the ID
        // and starts the connection.
        GameObject.Find("Center").GetComponent<IDChecker>().setServerId(serverId);
        selectedServerLayer.SetActive(false);
        gameObject.SetActive(false);
    }
}
