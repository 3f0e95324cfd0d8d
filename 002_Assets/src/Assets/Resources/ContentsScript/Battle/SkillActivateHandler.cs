/*
 * Makes this button its own message target: OnEnable sets a click trigger that calls
 * OnReceiveMessage here. That method raises onActivate and then onActivate2 with this object,
 * skipping either one when it has no subscriber.
 */
using UnityEngine;

public class SkillActivateHandler : UIButtonMessage
{
	public delegate void VN();
	public delegate void WN (GameObject go);

	public A.QRB activate = null;
	public bool clicked = false;
	public int handlerId = 0;
	
	public event VN onActivate = null;
	public event WN onActivate2 = null;
    
    private void OnEnable()
    {
        target = gameObject;
        functionName = "OnReceiveMessage";
        trigger = Trigger.OnClick;
    }

    void OnReceiveMessage ()
	{
		if (onActivate != null)
			onActivate ();

		if (onActivate2 != null)
			onActivate2 (gameObject);
    }
}
