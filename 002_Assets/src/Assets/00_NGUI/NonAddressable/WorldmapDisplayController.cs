/*
 * Switches the shared 3D world on and off through static calls. These act on the first instance
 * registered in OnEnable once MainDataManager exists. enterWorld removes the loading root, turns
 * on both layers, notifies SceneManager and reinitialises each active WorldMap2. outWorld calls
 * OutWorld on every WorldMap2 and hides only the scene layer.
 */
using UnityEngine;

public class WorldmapDisplayController : MonoBehaviour {

	/*
	 * SceneLayer -> 3D world 표시 Layer
	 * UIRootLayer -> UI Layer
	 * 
	 * 모든 3d World를 하나로 하기로 결정하여
	 * Load를 하지 않고 active on/off로 제어
	 */
	public GameObject SceneLayer;
	public GameObject UIRootLayer;

	public GameObject FullScreenCollider;

	public static WorldmapDisplayController instance;
	public static bool first = true;

	void Awake()
	{
	}

	void OnEnable()
	{
		if(MainDataManager.instance != null)
		{
			// Only the first instance is kept, so later copies never replace it.
			if(instance == null)
			{
				
				instance = this;
			}
		}
		
		FullScreenCollider.SetActive(true);
	}

	public static void enterWorld () 
	{
		if(instance != null)
		{		
			Destroy(GameObject.Find("LoadingSceneRoot"));
			
			instance.SceneLayer.SetActive(true);
			instance.UIRootLayer.SetActive(true);
			GameObject.Find("SceneManager").SendMessage("ReturnToWorld");
	
			// FindObjectsOfTypeAll also returns inactive objects, so only those active in the
			// hierarchy are initialised.
			Object[] worldObject = Resources.FindObjectsOfTypeAll(typeof(WorldMap2));
			foreach (Object obj in worldObject)
			{
				WorldMap2 w = obj as WorldMap2;
				if(w == null)continue;
				
				
				if(w.gameObject.activeInHierarchy)
				{
					w.InitWorld();
				}


			}
		}
	}

	public static void outWorld () 
	{
		if(instance != null)
		{
			Object[] worldObject = Resources.FindObjectsOfTypeAll(typeof(WorldMap2));
			foreach (Object obj in worldObject)
			{
				WorldMap2 w = obj as WorldMap2;
				if(w == null)continue;
				
				w.OutWorld();

			}
			
			instance.SceneLayer.SetActive(false);
		}
	}

	void Update()
	{

		// Holding the s key loads the MakeThumbnail scene.
		if(Input.GetKey("s"))
		{
			Application.LoadLevel("MakeThumbnail");

		}
	}

	public static void DestroyWorld()
	{
		GameObject.Find("World").SendMessage("DestoryThis");
	}
}
