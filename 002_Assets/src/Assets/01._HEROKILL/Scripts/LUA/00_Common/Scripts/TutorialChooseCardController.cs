/*
 * Locks the three reward card backs on the victory result screen for a tutorial step. Start
 * announces the next layer and, when end_totrial is set, the tutorial index that ends. Update
 * looks up each card by its fixed path until that card is found. Each found card gets an
 * NGUILockButton 1.5 seconds later if it has none, so the three cards are found and locked
 * independently.
 */
using A;
using UnityEngine;
using Util;

public class TutorialChooseCardController : MonoBehaviour
{
    public GameObject nextTutoLayer;

    public string[] Add_btn_path;

    public bool end_totrial;

    public int tutorial_idx;

    private GameObject button1;

    private GameObject button2;

    private GameObject button3;

    /// <summary>
    /// These paths start at the cloned victory result object, so they only match while that screen
    /// exists in the scene.
    /// </summary>
    private string btn_path1 = "New_Result_Victory(Clone)/02_Summon_Card/Card_Back/01_Reward_Card_Back";

    private string btn_path2 = "New_Result_Victory(Clone)/02_Summon_Card/Card_Back/02_Reward_Card_Back";

    private string btn_path3 = "New_Result_Victory(Clone)/02_Summon_Card/Card_Back/03_Reward_Card_Back";

    private void Start()
    {
        GameObject.Find("TutorialManager").SendMessage("setNextTutorial", this.nextTutoLayer);
        if (this.end_totrial)
        {
            GameObject.Find("TutorialManager").SendMessage("setEndTutorial", this.tutorial_idx);
        }
    }

    private void Update()
    {
        if (this.button1 == null)
        {
            this.button1 = RR.B(this.btn_path1);
            if (this.button1 != null)
            {
                this.setDelay(this.button1);
            }
        }
        if (this.button2 == null)
        {
            this.button2 = RR.B(this.btn_path2);
            if (this.button2 != null)
            {
                this.setDelay(this.button2);
            }
        }
        if (this.button3 == null)
        {
            this.button3 = RR.B(this.btn_path3);
            if (this.button3 != null)
            {
                this.setDelay(this.button3);
            }
        }
    }

    /// <summary>
    /// Re-checks for an existing NGUILockButton when the delay ends, so a card locked meanwhile
    /// does not get a second one.
    /// </summary>
    private void setDelay(GameObject btn)
    {
        GameExtensions.InvokeDelayed(this, delegate
		{
			if (btn.GetComponent<NGUILockButton>() == null)
			{
				NGUILockButton lockButton = btn.AddComponent<NGUILockButton>();
			}
		}, 1.5f);
    }
}
