/*
 * Waits for a scene object to reach a wanted active state and then advances the tutorial after a
 * delay. Start registers nextTutoLayer and, if set, the end index. Each Update adds missing
 * NGUILockButtons to the Add_btn_path objects. The first Update after enabling starts the
 * checkObject coroutine, or advances at once when toWaitObjectPath is empty.
 */
using UnityEngine;
using System.Collections;
using A;

public class TutorialWaitObjectController : MonoBehaviour {

	public GameObject nextTutoLayer;

	public string toWaitObjectPath;

	public string[] Add_btn_path;

	public bool end_totrial;
	public int tutorial_idx;
    public bool checkActiveStatus = true;

    public float checkPeriod = 1;
    public float delayToNext = 2;

    private bool waitStarted;

    void OnDisable () {
        // Stopping the coroutine and clearing waitStarted makes the wait start over on the next
        // enable.
        StopCoroutine("checkObject");
        waitStarted = false;
    }

	// Use this for initialization
	void Start () {
		GameObject.Find ("TutorialManager").SendMessage("setNextTutorial",nextTutoLayer);

		if(end_totrial){
			GameObject.Find ("TutorialManager").SendMessage("setEndTutorial",tutorial_idx);
		}

	}
	
	// Update is called once per frame
	void Update () {

		foreach( string btn_path in Add_btn_path ){
			
			GameObject btn = RR.B(btn_path);
			
			if(btn!= null){	
				if(btn.GetComponent<NGUILockButton>() == null){
					NGUILockButton lb = btn.AddComponent<NGUILockButton>();
				}
			}	
			
		}

        if (waitStarted)
            return;
        waitStarted = true;

        if (!string.IsNullOrEmpty(toWaitObjectPath))
        {
            Coroutine check = StartCoroutine("checkObject");
        }
        else 
            goNext();

		
	}
    IEnumerator checkObject()
    {
        string wait_path = toWaitObjectPath;

        if (MainDataManager.lobby_type == MainDataManager.LobbyType.NEW)
        {
            wait_path = LayerPathUtil.getNewPath(wait_path);
		}

        var target = GameObject.Find(wait_path);

        // The check runs every checkPeriod seconds. Once the object is found it is kept, and only
        // its activeInHierarchy is compared with checkActiveStatus. With the defaults, the advance
        // comes at least 2 seconds after the match.
        while (target == null || target.activeInHierarchy != checkActiveStatus)
        {
            yield return new WaitForSeconds(checkPeriod);
            if (target == null)
                target = GameObject.Find(wait_path);
        }

        yield return new WaitForSeconds(delayToNext);
        
        goNext();
    }

    void goNext()
    {
        GameObject.Find("TutorialManager").SendMessage("NextTutorial");
    }
}
