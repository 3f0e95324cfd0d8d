/*
 * Runs one tutorial step that shows, hides or destroys a list of scene objects and then advances
 * the TutorialManager. Start registers nextTutoLayer as the next step. The first Update walks
 * target_objs once, with flag guarding against repeats.
 */
using UnityEngine;
using A;


public class TutorialObjectController : MonoBehaviour {

	public GameObject nextTutoLayer;

	public string[] target_objs;

	private bool flag = false;

	public OnOff onoff = OnOff.OFF;

	public bool destroy = false;

	// Use this for initialization
	void Start () {
		GameObject.Find ("TutorialManager").SendMessage("setNextTutorial", nextTutoLayer);

	}
	
	// Update is called once per frame
	void Update () {

		if(!flag){
			flag = true;

			foreach(string obj in target_objs) {
				string obj_path = obj;
				
				if(MainDataManager.lobby_type == MainDataManager.LobbyType.NEW) {
					obj_path = LayerPathUtil.getNewPath(obj);
				}
				
				GameObject g = RR.B(obj_path);
				
				if( g != null ) {
					// An object is destroyed only when onoff is OFF and destroy is also set; in
					// every other case it is just switched on or off.
					if(this.onoff == OnOff.OFF && destroy) {
						Destroy(g);
					}else {
						g.SetActive( this.onoff == OnOff.ON );				
					}
				}
			}
						
			GameObject.Find ("TutorialManager").SendMessage("NextTutorial");
		}
	}

	public enum OnOff{
		ON,OFF
	}
}
