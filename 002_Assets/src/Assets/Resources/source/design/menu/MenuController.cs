/*
 * Switches the main menu between full-screen layers, only one of them active at a time, and keeps
 * a back history of the calls that opened them. Every screen opener goes through setGameLayer.
 * setGameLayer activates the chosen layer, hides closeObjectList, schedules a resource panel
 * refresh and pushes the opener onto menuStack. setBack pops that stack and runs the previous
 * opener again. Openers for gated content first ask MainDataManager whether the content is open.
 * If it is not, they show a toast with the unlock requirement and stay put.
 */
using System;
using System.Collections.Generic;
using A;
using UnityEngine;
using Util;

public class MenuController : MonoBehaviour
{
	public GameObject LobbyLayer;
	public GameObject AdventureLayer;
	public GameObject BossLayer;
	public GameObject InfiniteLayer;
	public GameObject DailyLayer;
	public GameObject LeagueLayer;
	public GameObject ArenaLeagueLayer;
	public GameObject ArenaPVPLayer;
	public GameObject TeamLayer;
	public GameObject BookLayer;
	public GameObject InventoryLayer;
	public GameObject BuddyLayer;
	public GameObject ShopLayer;
	public GameObject GachaLayer;
	public GameObject AccountInfoLayer;
	public GameObject MailLayer;
	public GameObject CampLayer;
	public GameObject CameraHero;
	public GameObject MenuTitleLayer;
	public UILabel MenuTitleLabel;
	public GameObject noticeLayer;
	/// <summary>
	/// Filled in Awake in a fixed order and walked by setGameLayer, which calls Equals on each
	/// entry, so every layer field must be assigned.
	/// </summary>
	private List<GameObject> layerList;
	/// <summary>
	/// Back history, in which each entry reopens one screen and the last entry is the screen now
	/// shown. It is created in Start or setLobbyLayerInit, and the openers and setBack assume it
	/// exists.
	/// </summary>
	private List<MenuFunction> menuStack;
	/// <summary>
	/// The layer last passed to setGameLayer; null until the first switch.
	/// </summary>
	private GameObject nowLayer;
	/// <summary>
	/// Set to true by setLeagueLayer2 and setStageLayer2; this class never sets it back to false.
	/// </summary>
	public bool fromTeam;
	public GameObject[] closeObjectList;
	public ResourceViewController resourceViewController;

	/// <summary>
	/// A stored screen opener. Calling one reopens its screen and pushes it onto menuStack again.
	/// </summary>
	public delegate void MenuFunction();

	void Awake()
	{
		layerList = new List<GameObject>();
		layerList.Add(LobbyLayer);
		layerList.Add(AdventureLayer);
		layerList.Add(BossLayer);
		layerList.Add(InfiniteLayer);
		layerList.Add(DailyLayer);
		layerList.Add(LeagueLayer);
		layerList.Add(ArenaLeagueLayer);
		layerList.Add(ArenaPVPLayer);
		layerList.Add(TeamLayer);
		layerList.Add(BookLayer);
		layerList.Add(InventoryLayer);
		layerList.Add(BuddyLayer);
		layerList.Add(ShopLayer);
		layerList.Add(GachaLayer);
		layerList.Add(AccountInfoLayer);
		layerList.Add(MailLayer);
		layerList.Add(CampLayer);
	}

	void Start()
	{
		// When the value from MR.B() differs from the stored LANG_TYPE, that value is passed to B
		// with a callback that ignores its result.
		UserLoginInfo sharedPrefsObject_GAME = MainDataManager.GetEquipCharManager().gmq();
		bool flag = MR.B() != sharedPrefsObject_GAME.LANG_TYPE;
		if (flag)
		{
			MainDataManager.GetEquipCharManager().B(MR.B(), delegate(VLB r)
			{
			}, false);
		}
		MainDataManager.instance.resetUnitTeam();
		// The history is built only on the first Start, so the lobby becomes the root entry once.
		bool flag2 = this.menuStack == null;
		if (flag2)
		{
			this.menuStack = new List<MenuController.MenuFunction>();
			this.setLobbyLayer();
		}
	}

	void OnEnable()
	{
		// menuStack is still null on the first enable, because Start has not run yet. Later
		// re-enables reach setInitScreen, which is empty.
		bool flag = this.menuStack != null;
		if (flag)
		{
			this.setInitScreen();
		}
	}

	public void setLobbyLayerInit()
	{
		// Discards all history, so once the lobby opens it is the only entry and setBack returns
		// false.
		this.menuStack = new List<MenuController.MenuFunction>();
		this.setLobbyLayer();
	}

	private void setInitScreen()
	{
	}

	private void setGameLayer(GameObject showLayer, MenuController.MenuFunction menu)
	{
		// Frees assets that are no longer referenced before the new layer is shown.
		Resources.UnloadUnusedAssets();
		this.nowLayer = showLayer;
		// Activates showLayer and deactivates every other entry of layerList. A layer that is not
		// in layerList would leave all of them hidden.
		using (List<GameObject>.Enumerator enumerator = this.layerList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				GameObject current = enumerator.Current;
				bool flag = current.Equals(showLayer);
				GameExtensions.SetActiveSafe(current, flag);
			}
		}
		// Defaults for an inner screen are title bar on and hero camera off. The lobby openers
		// flip both after this call.
		this.MenuTitleLayer.SetActive(true);
		this.CameraHero.SetActive(false);
		// Each opener call adds one entry unless the caller trimmed the top first.
		this.menuStack.Add(menu);
		GameObject[] array = this.closeObjectList;
		for (int i = 0; i < array.Length; i++)
		{
			GameObject gameObject = array[i];
			gameObject.SetActive(false);
		}
		// The resource panel refresh runs 0.3 s later, as a delayed invoke on this component.
		GameExtensions.InvokeDelayed(this, new Action(this.setResourcePanel), 0.3f);
	}

	private void setResourcePanel()
	{
		this.resourceViewController.setResourcePanel();
	}

	public void changeBeforeMenuStack(MenuController.MenuFunction menu)
	{
		// Replaces the top entry instead of pushing, so Back from the next screen goes through
		// menu. Example: setTeamLayerFromStage turns the top into setAdventureLayer and then
		// pushes setTeamLayer. Needs at least one entry.
		this.menuStack.RemoveAt(this.menuStack.Count - 1);
		this.menuStack.Add(menu);
	}

	public GameObject getNowLayer()
	{
		return this.nowLayer;
	}

	public bool isLobby()
	{
		return this.nowLayer.Equals(this.LobbyLayer);
	}

	public bool isAdventureLayer()
	{
		return this.nowLayer.Equals(this.AdventureLayer);
	}

	public bool isLeagueLayer()
	{
		bool result;
		// True when the current layer is LeagueLayer, ArenaLeagueLayer or ArenaPVPLayer.
		if (!this.nowLayer.Equals(this.LeagueLayer))
		{
			if (!this.nowLayer.Equals(this.ArenaLeagueLayer))
			{
				result = this.nowLayer.Equals(this.ArenaPVPLayer);
				return result;
			}
		}
		result = true;
		return result;
	}

	public void setLobbyLayer()
	{
		// While the CHECK_LEAD_LINE preference is 1 the lobby is not opened. The method
		// reschedules itself every 0.5 s and pushes nothing until the value changes.
		bool flag = GameCore.PlayerPrefsUtil.GetInt("CHECK_LEAD_LINE", 0, true) == 1;
		if (flag)
		{
			GameExtensions.InvokeDelayed(this, new Action(this.setLobbyLayer), 0.5f);
		}
		else
		{
			int lobby_type;
			// A layer named exactly "01_Lobby" gives lobby type 0; any other name gives 1.
			if (this.LobbyLayer.name == "01_Lobby")
			{
				lobby_type = 0;
			}
			else
			{
				lobby_type = 1;
			}
			MainDataManager.lobby_type = (MainDataManager.LobbyType)lobby_type;
			// Any other CONTENTS_OPEN_BY value, including null, selects DEFAULT.
			string text = MainDataManager.instance.getStaticOption("CONTENTS_OPEN_BY");
			switch (text)
			{
			case "QUEST":
				MainDataManager.open_check_type = MainDataManager.OPEN_CHECK_TYPE.QUEST;
				break;
			case "ACCOUNT_LV":
				MainDataManager.open_check_type = MainDataManager.OPEN_CHECK_TYPE.ACCOUNT_LV;
				break;
			default:
				MainDataManager.open_check_type = MainDataManager.OPEN_CHECK_TYPE.DEFAULT;
				break;
			}
			this.setGameLayer(this.LobbyLayer, new MenuController.MenuFunction(this.setLobbyLayer));
			// Must come after setGameLayer, which turned the title on and the hero camera off.
			this.MenuTitleLayer.SetActive(false);
			this.CameraHero.SetActive(true);
		}
	}

	/// <summary>
	/// Skips the preference wait and option setup of setLobbyLayer. It pushes itself, so going Back
	/// to it shows the notice layer again.
	/// </summary>
	public void setLobbyLayer2()
	{
		this.setGameLayer(this.LobbyLayer, new MenuController.MenuFunction(this.setLobbyLayer2));
		this.MenuTitleLayer.SetActive(false);
		this.CameraHero.SetActive(true);
		this.noticeLayer.SetActive(true);
	}

	public void setTeamLayer()
	{
		this.closeMailbox();
		this.setGameLayer(this.TeamLayer, new MenuController.MenuFunction(this.setTeamLayer));
		this.MenuTitleLabel.text = MR.B("팀");
	}

	/// <summary>
	/// The From* variants differ in history handling. FromLobby and FromBoss push on top of the
	/// current entry. FromStage, FromDaily, FromInfiniDG, FromLeague and FromNotice first replace
	/// the top, so Back returns to the named screen. Only the Lobby, Stage, Daily and Boss variants
	/// send initTeamLayer.
	/// </summary>
	public void setTeamLayerFromLobby()
	{
		this.setTeamLayer();
		this.TeamLayer.SendMessage("initTeamLayer");
	}

	public void setTeamLayerFromStage()
	{
		this.changeBeforeMenuStack(new MenuController.MenuFunction(this.setAdventureLayer));
		this.setTeamLayer();
		this.TeamLayer.SendMessage("initTeamLayer");
	}

	public void setTeamLayerFromDaily()
	{
		this.changeBeforeMenuStack(new MenuController.MenuFunction(this.setDailyLayer));
		this.setTeamLayer();
		this.TeamLayer.SendMessage("initTeamLayer");
	}

	public void setTeamLayerFromBoss()
	{
		this.setTeamLayer();
		this.TeamLayer.SendMessage("initTeamLayer");
	}

	public void setTeamLayerFromInfiniDG()
	{
		this.changeBeforeMenuStack(new MenuController.MenuFunction(this.setInfiniteLayer));
		this.setTeamLayer();
	}

	public void setTeamLayerFromLeague()
	{
		this.changeBeforeMenuStack(new MenuController.MenuFunction(this.setLeagueLayer2));
		this.setTeamLayer();
	}

	public void setTeamLayerFromNotice()
	{
		// The notice layer is hidden here and shown again by setLobbyLayer2 when Back reaches it.
		this.noticeLayer.SetActive(false);
		this.changeBeforeMenuStack(new MenuController.MenuFunction(this.setLobbyLayer2));
		this.setTeamLayer();
	}

	public void endChangeMode()
	{
		// Any component on TeamLayer with an endChangeMode method receives this message.
		bool flag = this.TeamLayer != null;
		if (flag)
		{
			this.TeamLayer.SendMessage("endChangeMode");
		}
	}

	public void setAwakenLayer()
	{
	}

	public void setLeagueLayer()
	{
		// Opens only when content "LEAGUE" with value 1 is open. Otherwise the screen and history
		// are unchanged.
		bool flag = MainDataManager.instance.checkOpenContents("LEAGUE", 1);
		if (flag)
		{
			this.setGameLayer(this.LeagueLayer, new MenuController.MenuFunction(this.setLeagueLayer));
			this.MenuTitleLabel.text = MR.B("경기장");
		}
		else
		{
			// When locked, the unlock option picks the toast. For CHECK_TYPE "STAGE", stage key
			// LEVEL - 1 supplies the name: LEVEL 11 shows stage 10's STAGE_NAME, and there is no
			// toast if that stage is missing. Any other type shows LEVEL as an account level. The
			// boss, infinite, daily and camp openers repeat this branch with their own keys.
			ContentOpenInfo openContentsOption = MainDataManager.instance.getPossibleContentsOption("LEAGUE", 1);
			bool flag2 = openContentsOption.CHECK_TYPE == "STAGE";
			if (flag2)
			{
				StageInfo stageByKey = MainDataManager.instance.tableManager.getStage(openContentsOption.LEVEL - 1);
				bool flag3 = stageByKey != null;
				if (flag3)
				{
					MainViewController.ToastAlert(MR.B("스테이지 [_STAGE_NAME_] 클리어 후 입장 가능합니다.").Replace("_STAGE_NAME_", stageByKey.STAGE_NAME));
				}
			}
			else
			{
				MainViewController.ToastAlert(MR.B("계정LV _LEVEL_이상 입장 가능합니다.").Replace("_LEVEL_", openContentsOption.LEVEL.ToString()));
			}
		}
	}

	public void setArenaLeagueLayer()
	{
		this.setGameLayer(this.ArenaLeagueLayer, new MenuController.MenuFunction(this.setArenaLeagueLayer));
		this.MenuTitleLabel.text = MR.B("대전");
	}

	public void setArenaPVPLayer()
	{
		this.setGameLayer(this.ArenaPVPLayer, new MenuController.MenuFunction(this.setArenaPVPLayer));
		this.MenuTitleLabel.text = MR.B("PVP");
	}

	public void setLeagueLayer2()
	{
		this.fromTeam = true;
		// Pushes setLeagueLayer rather than itself, so Back runs the unlock check again.
		this.setGameLayer(this.LeagueLayer, new MenuController.MenuFunction(this.setLeagueLayer));
		this.MenuTitleLabel.text = MR.B("경기장");
	}

	public void setAdventureLayer()
	{
		this.setGameLayer(this.AdventureLayer, new MenuController.MenuFunction(this.setAdventureLayer));
		this.MenuTitleLabel.text = MR.B("모험");
	}

	public void setBossLayer()
	{
		bool flag = MainDataManager.instance.checkOpenContents("STAGE", 10001);
		if (flag)
		{
			this.setGameLayer(this.BossLayer, new MenuController.MenuFunction(this.setBossLayer));
			this.MenuTitleLabel.text = MR.B("보스레이드");
		}
		else
		{
			ContentOpenInfo openContentsOption = MainDataManager.instance.getPossibleContentsOption("STAGE", 10001);
			bool flag2 = openContentsOption.CHECK_TYPE == "STAGE";
			if (flag2)
			{
				StageInfo stageByKey = MainDataManager.instance.tableManager.getStage(openContentsOption.LEVEL - 1);
				bool flag3 = stageByKey != null;
				if (flag3)
				{
					MainViewController.ToastAlert(MR.B("스테이지 [_STAGE_NAME_] 클리어 후 입장 가능합니다.").Replace("_STAGE_NAME_", stageByKey.STAGE_NAME));
				}
			}
			else
			{
				MainViewController.ToastAlert(MR.B("계정LV _LEVEL_이상 입장 가능합니다.").Replace("_LEVEL_", openContentsOption.LEVEL.ToString()));
			}
		}
	}

	public void setInfiniteLayer()
	{
		bool flag = MainDataManager.instance.checkOpenContents("INFINITE", 20000);
		if (flag)
		{
			this.setGameLayer(this.InfiniteLayer, new MenuController.MenuFunction(this.setInfiniteLayer));
			this.MenuTitleLabel.text = MR.B("무한 던전");
		}
		else
		{
			ContentOpenInfo openContentsOption = MainDataManager.instance.getPossibleContentsOption("INFINITE", 20000);
			bool flag2 = openContentsOption.CHECK_TYPE == "STAGE";
			if (flag2)
			{
				// The stage key here is LEVEL itself rather than LEVEL - 1.
				StageInfo stageByKey = MainDataManager.instance.tableManager.getStage(openContentsOption.LEVEL);
				bool flag3 = stageByKey != null;
				if (flag3)
				{
					MainViewController.ToastAlert(MR.B("스테이지 [_STAGE_NAME_] 클리어 후 입장 가능합니다.").Replace("_STAGE_NAME_", stageByKey.STAGE_NAME));
				}
			}
			else
			{
				MainViewController.ToastAlert(MR.B("계정LV _LEVEL_이상 입장 가능합니다.").Replace("_LEVEL_", openContentsOption.LEVEL.ToString()));
			}
		}
	}

	public void setDailyLayer()
	{
		bool flag = MainDataManager.instance.checkOpenContents("STAGE", 5000);
		if (flag)
		{
			this.setGameLayer(this.DailyLayer, new MenuController.MenuFunction(this.setDailyLayer));
			this.MenuTitleLabel.text = MR.B("요일 던전");
		}
		else
		{
			ContentOpenInfo openContentsOption = MainDataManager.instance.getPossibleContentsOption("STAGE", 5000);
			bool flag2 = openContentsOption.CHECK_TYPE == "STAGE";
			if (flag2)
			{
				StageInfo stageByKey = MainDataManager.instance.tableManager.getStage(openContentsOption.LEVEL - 1);
				bool flag3 = stageByKey != null;
				if (flag3)
				{
					MainViewController.ToastAlert(MR.B("스테이지 [_STAGE_NAME_] 클리어 후 입장 가능합니다.").Replace("_STAGE_NAME_", stageByKey.STAGE_NAME));
				}
			}
			else
			{
				MainViewController.ToastAlert(MR.B("계정LV _LEVEL_이상 입장 가능합니다.").Replace("_LEVEL_", openContentsOption.LEVEL.ToString()));
			}
		}
	}

	public void setMailLayer()
	{
		// Returns early when mail is already shown, so repeated calls add no duplicate entries.
		bool flag = this.nowLayer == this.MailLayer;
		if (!flag)
		{
			this.setGameLayer(this.MailLayer, new MenuController.MenuFunction(this.setMailLayer));
			this.MenuTitleLabel.text = MR.B("우편");
		}
	}

	public void setStageLayer2()
	{
		this.fromTeam = true;
		// Leaves the title label unchanged and pushes itself.
		this.setGameLayer(this.AdventureLayer, new MenuController.MenuFunction(this.setStageLayer2));
	}

	public void setTitle(string title)
	{
		this.MenuTitleLabel.text = title;
	}

	public void setHeroLayer()
	{
	}

	public void setHeroLayer2()
	{
	}

	public void setInventoryLayer()
	{
		this.closeMailbox();
		this.setGameLayer(this.InventoryLayer, new MenuController.MenuFunction(this.setInventoryLayer));
		this.MenuTitleLabel.text = MR.B("장비");
	}

	public void setInventoryLayerFromLobby()
	{
		this.setInventoryLayer();
		this.InventoryLayer.SendMessage("initInventoryLayer");
	}

	public void setInventoryUpgradeLayer()
	{
	}

	public void setBuddyLayer()
	{
		this.setGameLayer(this.BuddyLayer, new MenuController.MenuFunction(this.setBuddyLayer));
		this.MenuTitleLabel.text = MR.B("친구");
	}

	public void setGachaLayer()
	{
		this.MenuTitleLabel.text = MR.B("뽑기");
		this.setGameLayer(this.GachaLayer, new MenuController.MenuFunction(this.setGachaLayer));
	}

	public void setShopLayer()
	{
		this.setShopLayer(MarketInfo.BLACK_MARKET);
	}

	public void setShopLayer(string market_type)
	{
		// The badge market has no layer of its own. It opens through the BossMenuController on
		// LeagueLayer, without touching layers or history.
		bool flag = market_type == MarketInfo.BADGE_MARKET;
		if (flag)
		{
			BossMenuController component = this.LeagueLayer.GetComponent<BossMenuController>();
			bool flag2 = component != null;
			if (flag2)
			{
				component.goBadgeMarket();
			}
		}
		else
		{
			// Pushes the parameterless overload, so Back reopens the black market whatever
			// market_type was.
			this.setGameLayer(this.ShopLayer, new MenuController.MenuFunction(this.setShopLayer));
			this.MenuTitleLabel.text = MR.B("상점");
		}
	}

	public void setAccountInfoLayer()
	{
		this.setGameLayer(this.AccountInfoLayer, new MenuController.MenuFunction(this.setAccountInfoLayer));
		this.MenuTitleLabel.text = MR.B("회원");
	}

	public void setHeroUpgradeLayer()
	{
	}

	public void setBookLayer()
	{
		// Pushes setBookLayer2, which does not call setHeroBookLayer, so Back restores the book
		// without resetting it.
		this.setGameLayer(this.BookLayer, new MenuController.MenuFunction(this.setBookLayer2));
		this.MenuTitleLabel.text = MR.B("도감");
		BookLayerController component = this.BookLayer.GetComponent<BookLayerController>();
		bool flag = component != null;
		if (flag)
		{
			component.setHeroBookLayer();
		}
	}

	public void setBookLayer2()
	{
		this.setGameLayer(this.BookLayer, new MenuController.MenuFunction(this.setBookLayer2));
		this.MenuTitleLabel.text = MR.B("도감");
	}

	public void setItemBookLayerFromEmpty()
	{
		// History is reset first, so the stack becomes lobby then book, and Back from the item
		// book reaches the lobby.
		this.setLobbyLayerInit();
		this.setBookLayer();
		this.BookLayer.SendMessage("setItemBookLayer");
	}

	public void setStage(int stage_seq)
	{
		this.setStage(stage_seq, false);
	}

	public void setStage(int stage_seq, bool change_menu_stack)
	{
		// Loads the stage and its theme into MainDataManager, then routes by THEME_TYPE.
		// DAILY_DUNGEON goes to the daily layer, BOSS_DUNGEON to the boss layer and anything else
		// to adventure, and the target layer then receives a message.
		StageInfo stage = MainDataManager.instance.tableManager.getStage(stage_seq);
		ThemeInfo themeByTheme = MainDataManager.instance.tableManager.getThemeByTheme(stage.THEME);
		MainDataManager.instance.setStageTheme(themeByTheme);
		MainDataManager.instance.setStage(stage);
		// Every theme type except ELITE counts as an adventure stage.
		MainDataManager.instance.isAdventureStage(themeByTheme.THEME_TYPE != "ELITE");
		bool flag = themeByTheme.THEME_TYPE == "DAILY_DUNGEON";
		if (flag)
		{
			// With change_menu_stack the current top is dropped in each branch, so the target
			// replaces the current screen in history instead of stacking on it.
			bool flag2 = change_menu_stack;
			if (flag2)
			{
				this.menuStack.RemoveAt(this.menuStack.Count - 1);
			}
			this.setDailyLayer();
			this.DailyLayer.SendMessage("showStageList");
		}
		else
		{
			bool flag3 = themeByTheme.THEME_TYPE == "BOSS_DUNGEON";
			if (flag3)
			{
				bool flag4 = change_menu_stack;
				if (flag4)
				{
					this.menuStack.RemoveAt(this.menuStack.Count - 1);
				}
				this.setBossLayer();
				this.BossLayer.SendMessage("showBossInfo");
			}
			else
			{
				bool flag5 = change_menu_stack;
				if (flag5)
				{
					this.menuStack.RemoveAt(this.menuStack.Count - 1);
				}
				this.setAdventureLayer();
				this.AdventureLayer.SendMessage("showStageList");
			}
		}
	}

	public void goStage(int stage_seq)
	{
	}

	public void goStageList(int stage_seq)
	{
	}

	public bool setBack()
	{
		bool result;
		// Returns false when only the root is left. Otherwise it closes popups, drops the current
		// entry, then takes the previous one and removes it too, since running it pushes it again.
		// Example: [Lobby, Adventure, Team] becomes [Lobby], and setAdventureLayer leaves [Lobby,
		// Adventure].
		if (this.menuStack.Count == 1)
		{
			result = false;
		}
		else
		{
			MainDataManager.instance.popupManager.closePopup(string.Empty);
			this.menuStack.RemoveAt(this.menuStack.Count - 1);
			MenuController.MenuFunction menuFunction = this.menuStack[this.menuStack.Count - 1];
			this.menuStack.RemoveAt(this.menuStack.Count - 1);
			menuFunction();
			result = true;
		}
		return result;
	}

	private void closeMailbox()
	{
		// Looks the mail popup up by hierarchy path on each call; if nothing is found, nothing
		// happens.
		GameObject gameObject = GameObject.Find("99_PopUp/03_Center_PopUp/Popup_Mail");
		bool flag = gameObject != null;
		if (flag)
		{
			gameObject.SetActive(false);
		}
	}

	public void setCampLayer()
	{
		bool flag = MainDataManager.instance.checkOpenContents("CAMP_INSTALL", 1);
		if (flag)
		{
			this.setGameLayer(this.CampLayer, new MenuController.MenuFunction(this.setCampLayer));
			this.MenuTitleLabel.text = MR.B("캠프");
		}
		else
		{
			ContentOpenInfo openContentsOption = MainDataManager.instance.getPossibleContentsOption("CAMP_INSTALL", 1);
			bool flag2 = openContentsOption.CHECK_TYPE == "STAGE";
			if (flag2)
			{
				StageInfo stageByKey = MainDataManager.instance.tableManager.getStage(openContentsOption.LEVEL - 1);
				bool flag3 = stageByKey != null;
				if (flag3)
				{
					MainViewController.ToastAlert(MR.B("스테이지 [_STAGE_NAME_] 클리어 후 입장 가능합니다.").Replace("_STAGE_NAME_", stageByKey.STAGE_NAME));
				}
			}
			else
			{
				MainViewController.ToastAlert(MR.B("계정LV _LEVEL_이상 입장 가능합니다.").Replace("_LEVEL_", openContentsOption.LEVEL.ToString()));
			}
		}
	}
}
