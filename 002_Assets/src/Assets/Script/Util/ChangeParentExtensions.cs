using UnityEngine;

// go.changeParent(parent): puts the object under parent keeping its placement, as Util.GameExtensions.AttachTo does.
// Callers use it without a using, so it stands in the global namespace.
public static class ChangeParentExtensions
{
	public static void changeParent(this GameObject go, GameObject parent)
	{
		Util.GameExtensions.AttachTo(go, parent);
	}
}
