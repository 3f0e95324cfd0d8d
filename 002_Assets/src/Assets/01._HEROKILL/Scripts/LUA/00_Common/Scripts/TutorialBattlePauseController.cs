/*
 * Pauses the battle for a tutorial step in one of two ways chosen by pause_type. DELAY waits for
 * BattleScript.instance to exist, then after pauseDelay seconds calls QB on it and sends
 * NextTutorial. SKILL_ON waits for the object at check_path, then checks its UISprite every 0.5
 * seconds until fillAmount reaches 1 before doing the same. If that object has no UISprite, it
 * does so at once.
 */
using A;
using System;
using UnityEngine;
using Util;

public class TutorialBattlePauseController : MonoBehaviour
{
    public enum PAUSE_TYPE
    {
        DELAY,
        SKILL_ON
    }

    public GameObject nextTutoLayer;

    public TutorialBattlePauseController.PAUSE_TYPE pause_type;

    public string check_path = string.Empty;

    public float pauseDelay = 1f;

    /// <summary>
    /// Makes sure DELAY schedules its pause only once.
    /// </summary>
    private bool start;

    /// <summary>
    /// The object found at check_path. Once it is set, Update stops searching and doCheckSkillOn
    /// reschedules itself.
    /// </summary>
    private GameObject go;

    private void Start()
    {
        // Announces nextTutoLayer, so the NextTutorial sent later moves to it.
        GameObject.Find("TutorialManager").SendMessage("setNextTutorial", this.nextTutoLayer);
    }

    private void Update()
    {
        switch (this.pause_type)
        {
        case TutorialBattlePauseController.PAUSE_TYPE.DELAY:
            if (!this.start && BattleScript.instance != null)
            {
                this.start = true;
                this.StartBattlePause();
            }
            break;
        case TutorialBattlePauseController.PAUSE_TYPE.SKILL_ON:
            if (this.go == null)
            {
                this.go = GameObject.Find(this.check_path);
                if (this.go != null)
                {
                    this.doCheckSkillOn();
                }
            }
            break;
        }
    }

    private void StartBattlePause()
    {
        GameExtensions.InvokeDelayed(this, delegate
		{
			BattleScript.instance.QB();
			GameObject.Find("TutorialManager").SendMessage("NextTutorial");
		}, this.pauseDelay);
    }

    private void doCheckSkillOn()
    {
        UISprite component = this.go.GetComponent<UISprite>();
        if (component != null)
        {
            // A fill below 1, or no battle instance yet, schedules another check 0.5 seconds
            // later, e.g. a fill of 0.6 waits.
            if (component.fillAmount >= 1f && BattleScript.instance != null)
            {
                BattleScript.instance.QB();
                GameObject.Find("TutorialManager").SendMessage("NextTutorial");
            }
            else
            {
                GameExtensions.InvokeDelayed(this, new Action(this.doCheckSkillOn), 0.5f);
            }
        }
        else
        {
            BattleScript.instance.QB();
            GameObject.Find("TutorialManager").SendMessage("NextTutorial");
        }
    }
}
