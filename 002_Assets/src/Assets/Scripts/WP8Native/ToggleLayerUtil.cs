/*
 * Attached to an NGUI widget, it reacts to one chosen input event by running Send. Send optionally
 * asks a condition receiver whether to proceed, then Execute calls a preload message, applies one
 * action (toggle, show, hide or clone) to every target, and calls a postload message. The file
 * also defines RR, which walks or builds slash-separated hierarchy paths by child names.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using A;

/// <summary>
/// This class is used by UI selected showing / unshow control.
/// Usually take effect on some UIButton.
/// When the trigger fires, the targets are toggled, shown, hidden or instantiated.
/// An optional condition function decides whether to run,
/// preload and postload functions are called before and after.
/// </summary>
public class ToggleLayerUtil : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		OnDoubleClick
	}

	public enum ToggleAction
	{
		Toggle,
		Hide,
		Show,
		Instantiate
	}

	public GameObject[] targets;
	public Trigger trigger;
	public ToggleAction action;
	public GameObject InstantiateParent;
	public GameObject preloadTarget;
	public string preloadFunction;
	public GameObject postloadTarget;
	public string postloadFunction;
	public GameObject exeConditionTarget;
	public string exeConditionFunction;

	/// <summary>
	/// started blocks OnEnable's hover replay before Start has run, and highlighted records the
	/// last hover state seen while enabled.
	/// </summary>
	private bool started;
	private bool highlighted;

	void Start ()
	{
		started = true;
	}

	void OnEnable ()
	{
		// Re-enabling a widget that was hovered re-checks the real hover state, so an OnMouseOut
		// trigger can fire if the pointer left while the component was disabled.
		if (started && highlighted) {
			OnHover (UICamera.IsHighlighted (gameObject));
		}
	}

	void OnHover (bool isOver)
	{
		if (enabled) {
			if ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut)) {
				Send ();
			}
			// Updated after Send, so the action runs from the transition itself and does not
			// depend on the stored state.
			highlighted = isOver;
		}
	}

	void OnPress (bool isPressed)
	{
		if (enabled) {
			if ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease)) {
				Send ();
			}
		}
	}

	void OnClick ()
	{
		if (enabled && trigger == Trigger.OnClick) {
			Send ();
		}
	}

	void OnDoubleClick ()
	{
		if (enabled && trigger == Trigger.OnDoubleClick) {
			Send ();
		}
	}

	public void Send ()
	{
		// With no condition target or function set, the action runs unconditionally.
		if (exeConditionFunction == null || exeConditionTarget == null) {
			Execute ();
			return;
		}
		Dictionary<string, bool> result = new Dictionary<string, bool> ();
		// The receiver gets an empty dictionary and must store a bool under "RESULT"; the action
		// runs only if that value is true.
		exeConditionTarget.SendMessage (exeConditionFunction, result);
		if (result ["RESULT"]) {
			Execute ();
		}
	}

	private void Execute ()
	{
		if (!string.IsNullOrEmpty (preloadFunction)) {
			if (preloadTarget == null) {
				// A missing preload target falls back to this object and is stored, so later runs
				// reuse it.
				preloadTarget = gameObject;
			}
			preloadTarget.SendMessage (preloadFunction);
		}

		if (action == ToggleAction.Toggle) {
			foreach (GameObject target in targets) {
				if (target != null) {
					// Each null entry is logged and skipped, so the remaining targets are still
					// processed.
					target.SetActive (!target.activeSelf);
				} else {
					GameLog.Print("############## TOGGLE TARGET LOST!!!! " + gameObject.name);
				}
			}
		} else if (action == ToggleAction.Show) {
			foreach (GameObject target in targets) {
				if (target != null) {
					target.SetActive (true);
				} else {
					GameLog.Print("############## TOGGLE TARGET LOST!!!! " + gameObject.name);
				}
			}
		} else if (action == ToggleAction.Hide) {
			foreach (GameObject target in targets) {
				if (target != null) {
					target.SetActive (false);
				} else {
					GameLog.Print("############## TOGGLE TARGET LOST!!!! " + gameObject.name);
				}
			}
		} else if (action == ToggleAction.Instantiate) {
			foreach (GameObject target in targets) {
				if (target != null) {
					GameObject clone = Instantiate (target) as GameObject;
					if (InstantiateParent != null) {
						clone.transform.parent = InstantiateParent.transform;
						// The clone takes the parent's world x and y but keeps its own z. Without
						// a parent, it stays where Instantiate placed it and is not re-parented.
						clone.transform.position = new Vector3 (InstantiateParent.transform.position.x, InstantiateParent.transform.position.y, clone.transform.position.z);
					}
				} else {
					GameLog.Print("############## TOGGLE TARGET LOST!!!! " + gameObject.name);
				}
			}
		}

		if (!string.IsNullOrEmpty (postloadFunction)) {
			if (postloadTarget == null) {
				postloadTarget = gameObject;
			}
			postloadTarget.SendMessage (postloadFunction);
		}
	}
}

namespace A {
	public sealed class RR {
		public static GameObject B (string path)
		{
			// The first segment is found by GameObject.Find and each later one by a direct child
			// name. Example: "World/Scene" finds World, then its child Scene. A missing
			// intermediate child returns null, and if the first Find fails the loop skips
			// everything and returns null.
			string[] pathElem = path.Split ('/');
			GameObject ret = null;
			if (pathElem.Length > 0) {
				ret = GameObject.Find (pathElem [0]);
				for (int i=1; i<pathElem.Length; i++) {
					if (ret != null) {
						Transform searched = ret.transform.FindChild (pathElem [i]);
						if (searched == null) {
							return null;
						} else {
							ret = searched.gameObject;
						}
					}
				}
			}
			return ret;
		}
		
		public static GameObject B (GameObject parent, string path)
		{
			string[] pathElem = path.Split ('/');
			// Every segment, the first included, is a child name under parent. A null parent makes
			// every step a no-op, so null is returned.
			GameObject ret = parent;
			if (pathElem.Length > 0) {
				for (var i=0; i<pathElem.Length; i++) {
					if (ret != null) {
						Transform searched = ret.transform.FindChild (pathElem [i]);
						if (searched == null) {
							return null;
						} else {
							ret = searched.gameObject;
						}
					}
				}
			}
			return ret;
		}
		
		//假设存在如下一段的object列表
		//a/b/c/d
		//则获取d的路径，如果containRootPath的值为false,则路径为b/c/d,否则为a/b/c/d
		public static string B (GameObject target, bool containRootPath)
		{
			var stack = new System.Collections.Generic.Stack<string> ();
			Transform current = target.transform;
			while (current != null) {
				if (current == target.transform.root) {
					if (containRootPath) {
						stack.Push (current.name);
					}
					break;
				} else {
					stack.Push (current.name);
				}
				current = current.parent;
			}
			
			System.Text.StringBuilder sb = null;
			// Stack enumeration starts from the last pushed name, which is the one nearest the
			// root, so names are joined root-first. When target is itself the root, the result is
			// an empty string if containRootPath is false, or just its own name if it is true.
			foreach (string name in stack) {
				if (sb == null) {
					sb = new System.Text.StringBuilder (name);
					continue;
				}
				sb.Append ("/" + name);
			}
			
			if (sb != null) {
				return sb.ToString ();
			} else {
				return string.Empty;
			}
		}
	}
}
