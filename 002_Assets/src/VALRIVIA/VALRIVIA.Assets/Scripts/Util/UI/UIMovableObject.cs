/*
 * Lets a UI object be dragged with the mouse, moving it by the pointer's offset from where the
 * press began.
 */
using UnityEngine;

public class UIMovableObject : MonoBehaviour {
	public Transform target;
		
	public float x;
	public float y;

	private bool mPressed = false;
	private Vector3 initPosition;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnPress (bool pressed)
	{				
		mPressed = pressed;
		
		if (pressed)
		{
			x = Input.mousePosition.x;
			y = Input.mousePosition.y;			
			
			initPosition = this.gameObject.transform.localPosition;		
		}
	}
	
	/// <summary>
	/// Uses the current mouse position against the press-time snapshot rather than adding up delta,
	/// so the object keeps a fixed offset from the pointer.
	/// </summary>
	void OnDrag (Vector2 delta)
	{
		if (mPressed)
		{
			var moveX = Input.mousePosition.x;
			var moveY = Input.mousePosition.y;
			
			
			this.gameObject.transform.localPosition = new Vector3(initPosition.x + (moveX - x), initPosition.y + (moveY - y), initPosition.z);		
		}
	}
}
