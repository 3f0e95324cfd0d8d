/*
 * Maps lobby buttons and the lobby root, keyed by Layer, to scene-hierarchy paths in two lobby
 * layouts (classic and new). getNewPath takes a path from either layout, finds its Layer by exact
 * string match, and returns the path for the layout in MainDataManager.lobby_type. In the new
 * layout it also slides the lobby background panel toward that button's side and may redraw the
 * theme background. Both path tables are shared static state, built together on the first lookup.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Layer path util
/// Converts lobby object paths between the classic lobby and the new lobby.
/// </summary>
public static class LayerPathUtil
{
	/// <summary>
	/// Classic-layout table. A null value here or in dicNewPath means the tables are not built yet,
	/// and any lookup then calls initDic first.
	/// </summary>
	private static Dictionary<Layer,string> dicClassicPath = null;
	private static Dictionary<Layer,string> dicNewPath;
	/// <summary>
	/// EMPTY is what getLayer returns for an unknown path. PVP, BOOK and INVENTORY have no table
	/// entries, so getPath returns an empty string for them.
	/// </summary>
	public enum Layer
	{
		EMPTY,
		LOBBY,
		ADVENTURE,
		BOSS,
		INFINITE,
		DAILY,
		LEAGUE,
		PVP, 
		TEAM,
		BOOK,
		INVENTORY,
		SHOP,
		CAMP,
		MEMBERSHIP
	}
	
	enum LobbyPosition
	{
		LEFT,
		CENTER,
		RIGHT
	}
	
	/// <summary>
	/// Both tables hold the same ten keys, and their paths differ only in the lobby root segment.
	/// Dictionary.Add throws on a repeated key, so this must run only while the tables are unbuilt,
	/// which the null checks in the callers ensure.
	/// </summary>
	private static void initDic ()
	{
		dicClassicPath = new Dictionary<Layer, string> ();
		dicClassicPath.Add (Layer.LOBBY, "World/Scene/UI Root (2D)/Camera/01_Lobby");
		dicClassicPath.Add (Layer.ADVENTURE, "World/Scene/UI Root (2D)/Camera/01_Lobby/11_BottomRight/Grid_V/01_Button_Adventure");
		dicClassicPath.Add (Layer.TEAM, "World/Scene/UI Root (2D)/Camera/01_Lobby/09_BottomLeft/Grid/01_Button_Team");
		dicClassicPath.Add (Layer.SHOP, "World/Scene/UI Root (2D)/Camera/01_Lobby/09_BottomLeft/Grid/05_Button_Shop");
		dicClassicPath.Add (Layer.CAMP, "World/Scene/UI Root (2D)/Camera/01_Lobby/09_BottomLeft/Grid/04_BaseCamp");
		dicClassicPath.Add (Layer.LEAGUE, "World/Scene/UI Root (2D)/Camera/01_Lobby/11_BottomRight/Grid_V/02_Button_League_New");										
		dicClassicPath.Add (Layer.DAILY, "World/Scene/UI Root (2D)/Camera/01_Lobby/11_BottomRight/Grid_V/05_Button_DailyDungeon");
		dicClassicPath.Add (Layer.BOSS, "World/Scene/UI Root (2D)/Camera/01_Lobby/11_BottomRight/Grid_V/03_Button_Boss");
		dicClassicPath.Add (Layer.INFINITE, "World/Scene/UI Root (2D)/Camera/01_Lobby/11_BottomRight/Grid_V/06_Button_Infinite");
		dicClassicPath.Add (Layer.MEMBERSHIP, "World/Scene/UI Root (2D)/Camera/01_Lobby/00_TopLeft/03_Button_Membership");
		
		dicNewPath = new Dictionary<Layer, string> ();
		dicNewPath.Add (Layer.LOBBY, "World/Scene/UI Root (2D)/Camera/01_New2_Lobby");
		dicNewPath.Add (Layer.ADVENTURE, "World/Scene/UI Root (2D)/Camera/01_New2_Lobby/11_BottomRight/Grid_V/01_Button_Adventure");
		dicNewPath.Add (Layer.TEAM, "World/Scene/UI Root (2D)/Camera/01_New2_Lobby/09_BottomLeft/Grid/01_Button_Team");
		dicNewPath.Add (Layer.SHOP, "World/Scene/UI Root (2D)/Camera/01_New2_Lobby/09_BottomLeft/Grid/05_Button_Shop");
		dicNewPath.Add (Layer.CAMP, "World/Scene/UI Root (2D)/Camera/01_New2_Lobby/09_BottomLeft/Grid/04_BaseCamp");
		dicNewPath.Add (Layer.LEAGUE, "World/Scene/UI Root (2D)/Camera/01_New2_Lobby/11_BottomRight/Grid_V/02_Button_League_New");										
		dicNewPath.Add (Layer.DAILY, "World/Scene/UI Root (2D)/Camera/01_New2_Lobby/11_BottomRight/Grid_V/05_Button_DailyDungeon");
		dicNewPath.Add (Layer.BOSS, "World/Scene/UI Root (2D)/Camera/01_New2_Lobby/11_BottomRight/Grid_V/03_Button_Boss");
		dicNewPath.Add (Layer.INFINITE, "World/Scene/UI Root (2D)/Camera/01_New2_Lobby/11_BottomRight/Grid_V/06_Button_Infinite");
		dicNewPath.Add (Layer.MEMBERSHIP, "World/Scene/UI Root (2D)/Camera/01_New2_Lobby/00_TopLeft/03_Button_Membership");

	}
	
	/// <summary>
	/// Gets the path.
	/// </summary>
	/// <returns>The path.</returns>
	/// <param name="l">Layer</param>
	private static string getPath (Layer l)
	{
		// Resolves against whichever lobby layout MainDataManager.lobby_type currently names.
		return getPath (l, MainDataManager.lobby_type);
	}
	
	private static string getPath (Layer l, MainDataManager.LobbyType lt)
	{
		// Stays empty when the layer has no entry, or when lt is neither NEW nor CLASSIC.
		string ret = string.Empty;
		if (dicClassicPath == null || dicNewPath == null) {
			initDic ();
		}
		
		if (lt == MainDataManager.LobbyType.NEW) {
			//当前大厅类型为天2时，检查dicNewPath
			if (dicNewPath.ContainsKey (l)) {
				ret = dicNewPath [l];
			}
		} else if (lt == MainDataManager.LobbyType.CLASSIC) {
			//当前大厅类型为天1时，检查dicClassicPath
			if (dicClassicPath.ContainsKey (l)) {
				ret = dicClassicPath [l];
			}
		}
		return ret;
	}
	
	/// <summary>
	/// Gets the layer.
	/// </summary>
	/// <returns>The layer.</returns>
	/// <param name="path">Path.</param>
	private static Layer getLayer (string path)
	{
		return getLayer (path, MainDataManager.lobby_type);
	}
	
	private static Layer getLayer (string path, MainDataManager.LobbyType lt)
	{
		// Matching is exact string equality, so a path with a trailing slash or different case
		// yields EMPTY. The classic table is checked first, then the new one, so a path from
		// either layout resolves.
		Layer ret = Layer.EMPTY;
		
		if (dicClassicPath == null || dicNewPath == null) {
			initDic ();
		}
		
		if (dicClassicPath.ContainsValue (path)) {
			foreach (KeyValuePair<Layer,string> kv in dicClassicPath) {
				if (kv.Value == path) {
					ret = kv.Key;
					break;
				}
			}
		} else if (dicNewPath.ContainsValue (path)) {
			foreach (KeyValuePair<Layer,string> kv in dicNewPath) {
				if (kv.Value == path) {
					ret = kv.Key;
					break;
				}
			}
		}
		
		return ret;
	}
	
	/// <summary>
	/// Gets the new path.
	/// </summary>
	/// <returns>The new path.</returns>
	/// <param name="path">Path.</param>
	public static string getNewPath (string path)
	{
		// A path found in neither table comes back unchanged, and the lobby is not moved.
		string ret = path;
		Layer pl = getLayer (path);
		if (pl != Layer.EMPTY) {
			// Example: with lobby_type NEW, the classic Boss button path resolves to BOSS, becomes
			// the 01_New2_Lobby Boss path, and the background is shifted right.
			ret = getPath (pl);
			checkLobbyTransform (pl);
		}
		return ret;
	}
	
	/// <summary>
	/// Checks the tranform.
	/// </summary>
	/// <param name="layer">Layer.</param>
	private static void checkLobbyTransform (Layer layer)
	{
		// The classic layout is never shifted or redrawn.
		if (MainDataManager.lobby_type == MainDataManager.LobbyType.CLASSIC) {
			return;
		}
		// Any layer other than CAMP, BOSS, INFINITE and DAILY centres the lobby, at x = 0.
		LobbyPosition lp = LobbyPosition.CENTER;

		switch (layer) {
			case Layer.CAMP:
				lp = LobbyPosition.LEFT;
				break;
			case Layer.BOSS:
			case Layer.INFINITE:
			case Layer.DAILY:
				lp = LobbyPosition.RIGHT;
				break;
			default:
				break;
		}

		moveLobbyTransform (lp);
		
		if (layer == Layer.LOBBY)
			checkBG ();
	}
	
	
	/// <summary>
	/// Moves the tranform.
	/// </summary>
	/// <param name="lp">Lp.</param>
	private static void moveLobbyTransform (LobbyPosition lp)
	{
		// Reads dicNewPath without a null check. That works here because this is reached only
		// through getNewPath, whose getLayer call has already built the tables. If the background
		// layer is not in the scene, nothing moves.
		GameObject lobbyBG = GameObject.Find (dicNewPath [Layer.LOBBY] + "/00_BG_Layer");
		if (lobbyBG == null)
			return;

		int x = 0;
		if (lp == LobbyPosition.LEFT) {
			x = 390;
		} else if (lp == LobbyPosition.RIGHT) {
			x = -256;
		}

		UIPanel panel = lobbyBG.GetComponent<UIPanel> ();
		if (panel != null) {
			lobbyBG.transform.localPosition = new Vector3 (x, lobbyBG.transform.localPosition.y, lobbyBG.transform.localPosition.z);
			// The clip centre is set to the negated offset, so the clipped window stays over the
			// same screen area while the panel slides. Example: LEFT gives localPosition.x 390 and
			// clip centre -390, and RIGHT gives -256 and 256. Width and height come from
			// ScreenUtil, so its instance must already be initialised.
			panel.clipRange = new Vector4 (x*-1, 0, ScreenUtil.C(), ScreenUtil.gbs());
		}
	}
	
	private static void checkBG ()
	{
		// The theme background is redrawn only when this BG object is absent. It then finds
		// Camera_for_Theme and calls drawLast on its LobbyBgController, adding that component if
		// it is missing.
		GameObject lobbyBG = GameObject.Find ("World/Scene/UI Root (2D)/BG");
		if (lobbyBG == null) {
			GameObject clientObj = GameObject.Find ("Camera_for_Theme");
			if (clientObj != null) {
				LobbyBgController clientCtrl = Util.GameExtensions.GetOrAddComponent<LobbyBgController> (clientObj);
				if (clientCtrl != null) {
					clientCtrl.drawLast ();
				}
			}
		}
	}
}
