/*
 * Lists the guilds that have invited the current user and rebuilds the grid each time the object
 * is enabled. The list callback clears the grid, and a coroutine creates one slot per record,
 * yielding a frame after every tenth slot.
 */
using System.Collections;
using Util;
using System.Collections.Generic;
using UnityEngine;

public class GuildInvitedListController : MonoBehaviour
{
	public UIGrid GuildGrid;
	public GameObject GuildPrefab;

	private void OnEnable() {
		loadInvitedList();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void loadInvitedList() {
		MainDataManager.GetDropManager().B(setGuildList);
	}

	void setGuildList(List<A.ENB> list) {
		GameExtensions.DestroyChildren(GuildGrid);
		var coroutine = StartCoroutine(lateDraw(list));
	}
	
	private IEnumerator lateDraw(List<A.ENB> list) {
		for(var i = 0; i < list.Count; i++) {
			A.ENB info = list[i];
			makeSlot(info, i);
			
			if(i%10 == 0) {
				yield return null;
			}
		}
		yield return null;
	}
	
	void makeSlot(A.ENB info, int idx) {
		GameObject obj = (GameObject)Instantiate(GuildPrefab);
		obj.transform.parent = GuildGrid.transform;
		obj.transform.localScale = new Vector3(1f, 1f, 1f);
		// Each slot sits one cell below the previous one, e.g. index 3 is placed at -3*cellHeight.
		obj.transform.localPosition = new Vector3(GuildGrid.transform.localPosition.x, GuildGrid.cellHeight*idx*-1, -10);

		GuildInvitedInfoController slot = obj.GetComponent<GuildInvitedInfoController>();
		// A prefab without GuildInvitedInfoController still adds a row, but the row gets no data.
		if(slot != null) slot.setGuildInfo(info);
	}

	/// <summary>
	/// Reached by name through SendMessage, so it can stay private.
	/// </summary>
	private void RepositionGrid() {
		GuildGrid.Reposition();
	}
}
