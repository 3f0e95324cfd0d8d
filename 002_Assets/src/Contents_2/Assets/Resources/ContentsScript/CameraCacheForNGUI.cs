/*
 * Keeps a static list of the cameras carrying this component, sorted by descending depth, adding
 * each one in Awake and removing it in OnDestroy. B returns the first camera whose culling mask
 * includes a layer, which is the deepest match.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Camera))]
public class CameraCacheForNGUI :
	MonoBehaviour
{
	internal static Camera B(int layer)
	{
		// For example, layer 5 becomes mask 32.
		int layerMask = 1 << layer;

		foreach (Camera cam in cameras) {
			if ((cam.cullingMask & layerMask) != 0) {
				return cam;
			}
		}

		// 컬링마스크에 걸리는 카메라 하나도 없네
		return null;
	}

	static readonly List<Camera> cameras		= new List<Camera>();
	void Awake		(){ cameras.Add(camera);			cameras.Sort(CompareCameraDepth); }
	void OnDestroy	(){ cameras.Remove(camera); }

	// 깊이 체크해서 소팅
	private static int CompareCameraDepth(Camera a, Camera b)
	{
		return b.depth.CompareTo(a.depth);
	}
}
