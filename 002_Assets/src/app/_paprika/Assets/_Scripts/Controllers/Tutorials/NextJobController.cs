/*
 * Shows tutorial layers 0 and 1 on start. doJobChange asks the job tree popup to run changeJob2
 * with _doJobChange as its callback, and that callback sends BTN_next to this GameObject.
 */
using UnityEngine;

using A;
public class NextJobController : MonoBehaviour {

	public GameObject[] tutorialLayers;
	
	JobChangeTreeController jobDescController;
	
	#region MonoBehaviour Functions
	void Start() {
		jobDescController = RR
			.B("Camera/05_02_HeroJobChange/Popup_JobTree")
			.GetComponent<JobChangeTreeController>();
		setFirst();
	}
	
	void Update() {
	}
	#endregion
	
	#region priate Functions
	
	private void setFirst() {
		tutorialLayers[0].SetActive(true);
		tutorialLayers[1].SetActive(true);
	}
	
	private void setJobChangeBtnLayer() {
		tutorialLayers[0].SetActive(true);
		tutorialLayers[1].SetActive(true);
	}
	
	private void closeJobPopup() {
		tutorialLayers[0].SetActive(true);
		tutorialLayers[1].SetActive(true);
	}
	
	public void doJobChange() {
		jobDescController.changeJob2(_doJobChange);
	}
	
	private void _doJobChange() {
		this.SendMessage("BTN_next");
	}
	#endregion
}
