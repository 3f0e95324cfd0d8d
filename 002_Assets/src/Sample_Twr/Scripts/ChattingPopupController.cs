/*
 * On each enable, lays out the chat table, asks the parent's WorldmapChattingController to scroll
 * to the last line after 0.4 s, and refreshes the tabs. The party tab is shown only while the
 * league manager's cdd is non-empty. b_battle_id remembers the last cdd, so the parent receives
 * setPartyChatting only when that value changes.
 */
using A;
using System;
using UnityEngine;
using Util;

public class ChattingPopupController : MonoBehaviour
{
    public UITable grid;
    public UIGrid TabGrid;
    public GameObject PartyTabLayer;
    /// <summary>
    /// Last cdd seen. Starting empty means the first non-empty value triggers setPartyChatting.
    /// </summary>
    private string b_battle_id = string.Empty;

    private void OnEnable()
    {
        this.grid.Reposition();
        GameExtensions.InvokeDelayed((MonoBehaviour)MainDataManager.instance, (Action)(() => this.gameObject.transform.parent.GetComponent<WorldmapChattingController>().setScrollLast()), 0.4f);
        this.setTab();
        // setTab runs before the parent's initTab, so the party tab's visibility is already set.
        this.gameObject.transform.parent.SendMessage("initTab");
    }

    private void OnDisable()
    {
    }

    private void setTab()
    {
        this.PartyTabLayer.SetActive(MainDataManager.GetLeagueManager().cdd != string.Empty);
        if (MainDataManager.GetLeagueManager().cdd != string.Empty)
        {
            if (this.b_battle_id != MainDataManager.GetLeagueManager().cdd)
            {
                this.b_battle_id = MainDataManager.GetLeagueManager().cdd;
                this.gameObject.transform.parent.SendMessage("setPartyChatting");
            }
        }
        this.TabGrid.Reposition();
    }
}
