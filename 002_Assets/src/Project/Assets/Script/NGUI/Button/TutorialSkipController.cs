/*
 * Jumps to nextTutoLayer when SkipTutorial is called: NPC contents are hidden first, then the
 * TutorialManager is forced forward. A null nextTutoLayer makes the call do nothing.
 */
using UnityEngine;

public class TutorialSkipController : MonoBehaviour {

	public GameObject nextTutoLayer;

	// Use this for initialization
	void Start () {

	}

	public void SkipTutorial(){

		if( nextTutoLayer == null){
			return;
		}

		GameObject NPCLayer = GameObject.Find ("TutorialManager/00_CommonLayer/NPCLayer");
		if(NPCLayer != null){
			NPCLayer.SendMessage("hideAllContents");
		}
	

		GameObject.Find ("TutorialManager").SendMessage("setNextTutorial",nextTutoLayer);
		GameObject.Find ("TutorialManager").SendMessage("ForceNextTutorial",true);
	}
	
}
