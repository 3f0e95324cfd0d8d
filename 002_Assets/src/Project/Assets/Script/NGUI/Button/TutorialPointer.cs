/*
 * Keeps a tutorial pointer on a target UI object and shows a copy of that target that cannot be
 * used, in front of the tutorial layer. Each Update resolves targetPath, using the new-lobby path
 * when needed. It then moves the pointer to the target plus the translate offset, builds the copy
 * once and activates the guide comment child. If the target is not found in a frame, nothing
 * happens, so the pointer simply waits for it to appear.
 */
using UnityEngine;
using A;

public class TutorialPointer : MonoBehaviour {

	public string targetPath;

	public Vector3 translate;

	public string copyTargetPath = string.Empty;
	public bool copyTarget = true;
	private GameObject copyTargetObj = null;
	public bool loadBg = true;

	// Use this for initialization
	void Start () {

		if(loadBg){
			// The guide background is created once, as a sibling of the pointer under the same
			// parent.
			GameObject bgObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("NewTutorial/Tutu_Guide_Bg", typeof(GameObject)));
			bgObj.transform.parent = gameObject.transform.parent;
		}

	}
	
	// Update is called once per frame
	void Update () {

		string target = targetPath;


		if(MainDataManager.lobby_type == MainDataManager.LobbyType.NEW) {
			target = LayerPathUtil.getNewPath(target);
		}

		GameObject targetObj = RR.B(target);

		if (targetObj == null) {
			return;
		}

		transform.position = targetObj.transform.position;
		// The pointer first snaps to the target's world position; the offset is then applied in
		// the pointer's own local space.
		transform.Translate (translate);

		if( copyTarget){
			setCopyObj();
		}

		setDialog ();

	}

	private void setCopyObj () {
		// copyTargetObj works as a once-only guard. A failed lookup leaves it null, so the copy is
		// tried again next frame.
		if (copyTargetObj != null) {
			return;
		}

		string copyTarget_ = copyTargetPath;

		// An empty copyTargetPath means the object being pointed at is the one copied.
		if (copyTargetPath == string.Empty) {
			copyTarget_ = targetPath;
		}

		string target = copyTarget_;

		if(MainDataManager.lobby_type == MainDataManager.LobbyType.NEW) {
			target = LayerPathUtil.getNewPath(target);
		}

		GameObject targetObj = RR.B(target);

		if (targetObj == null) {
			return;
		}

		copyTargetObj = (GameObject)UnityEngine.Object.Instantiate ( targetObj);
		// The copy is parented under the original and given its local position and scale, so it
		// takes the same placement before it moves under the pointer.
		copyTargetObj.transform.parent = targetObj.transform.parent;

		copyTargetObj.transform.localPosition = new Vector3 (targetObj.transform.localPosition.x,
		                                                     targetObj.transform.localPosition.y,
		                                                     targetObj.transform.localPosition.z);

		copyTargetObj.transform.localScale = new Vector3 (targetObj.transform.localScale.x,
		                                                     targetObj.transform.localScale.y,
		                                                     targetObj.transform.localScale.z);

		copyTargetObj.transform.parent = gameObject.transform;
		// Only z changes, to -10, which puts the copy in front of the original along z while
		// keeping x and y.
		copyTargetObj.transform.localPosition = new Vector3 (copyTargetObj.transform.localPosition.x,
		                                                     copyTargetObj.transform.localPosition.y, -10);

		setShape (copyTargetObj);

	}

	private void setShape(GameObject obj){
		// Button messages, colliders and sliders are removed so the copy cannot be clicked or
		// dragged. Sprite depths are raised by 20, so a sprite at depth 5 becomes 25.
		UIButtonMessage[] buttonMsgs =  obj.GetComponentsInChildren<UIButtonMessage>();
		foreach(UIButtonMessage buttonMsg in buttonMsgs){
			Destroy(buttonMsg);
		}

		BoxCollider[] collider = obj.GetComponentsInChildren<BoxCollider> ();
		foreach (BoxCollider col in collider) {
			Destroy(col);
		}

		UISprite[] sprites = obj.GetComponentsInChildren<UISprite> ();
		foreach (UISprite sprite in sprites) {
			sprite.depth = sprite.depth + 20;
		}

		UISlider[] sliders = obj.GetComponentsInChildren<UISlider>();
		foreach(UISlider slider in sliders){
			Destroy(slider);
		}
	}	

	private void setDialog(){
		Transform commentTransform = gameObject.transform.FindChild("Layer_Guide_Comment");
		if(commentTransform != null){
			commentTransform.gameObject.SetActive(true);
		}
	}
}
