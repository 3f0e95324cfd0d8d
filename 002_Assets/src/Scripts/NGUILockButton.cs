/*
 * Global click lock: while locked, IsAbleToClick passes only colliders carrying NGUINoLockButton
 * or NGUILockButton; while unlocked, every collider passes.
 */
using UnityEngine;

public class NGUILockButton : MonoBehaviour
{
	public static bool locked = false;
	public static void setLock(bool locked)
	{
		NGUILockButton.locked = locked;
	}

	public static bool IsAbleToClick(Collider gameObject)
	{
		if (!locked)
			return true;
		if (gameObject.GetComponent<NGUINoLockButton>() != null)
			return true;
		NGUILockButton button = gameObject.GetComponent<NGUILockButton>();
		if (button == null)
			return false;
		return true;
	}

	public void OnEnable()
	{

	}

	public void OnDisable()
	{

	}
}
