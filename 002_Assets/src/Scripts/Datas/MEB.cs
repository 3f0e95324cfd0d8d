/*
 * Caches one player's server-side state on the client (login and account info, resources, stage
 * and theme progress, essences, store and market products, try counts, quests, achievements and
 * message counts) and wraps the server paths that read or change it. B(Action) empties the stage
 * and product caches and registers the first batch of paths on a KP, whose completion invokes the
 * caller's onLoaded; later refreshes go through B(VBB) or the individual request methods. Response
 * handlers parse JSON with LitJson2's JsonMapper, then overwrite or merge the matching field and
 * usually call Notify with a WBB event. Notify runs the callbacks that objects registered through
 * B(WBB, GameObject, YBB), pruning entries whose owner GameObject is gone. Many purchase, reward
 * and exchange paths end by calling B(VBB.C), which re-requests resources so WBB.B listeners see
 * the new totals.
 */
namespace A {
  using System;
using LitJson2;
  using System.Collections;
  using System.Collections.Generic;
  using UnityEngine;
  using GameCore;
  using Util;
  public sealed class MEB : FU {
    public bool crq = true;

    public bool crr = true;

    /// <summary>
    /// Notices cached per display location, holding only entries whose STORE_TYPE is "AOS"; nothing
    /// in this class removes entries, so each location is fetched from the server once per
    /// instance.
    /// </summary>
    private Dictionary<string, List<ULB>> notices = new Dictionary<string, List<ULB>>();

    /// <summary>
    /// Free text set through EB and read back through gnu; this class stores it without using it.
    /// </summary>
    private string savedText = string.Empty;

    /// <summary>
    /// Set by OnResource; gmp may return null before that, while gns and B(string, int) dereference
    /// it, so they need at least one resource reply first.
    /// </summary>
    private UserInfo resource = null;

    /// <summary>
    /// Null until the first OnUserInfo; that null check is how OnUserInfo detects a first login,
    /// and P resets it so the next reply is treated as first again.
    /// </summary>
    private UserLoginInfo userInfo = null;

    /// <summary>
    /// Filled from RESULT_MSG by OnEssenceLastAt; once non-empty, U switches from a full essence
    /// download to an incremental one that sends it as last_at.
    /// </summary>
    private string essenceLastAt = string.Empty;

    /// <summary>
    /// Flow marker stored by DB and read by gmw; nothing in this class acts on it.
    /// </summary>
    private string pendingFlow;

    private List<StoreProductInfo> gemProducts = new List<StoreProductInfo>();

    /// <summary>
    /// OnPopupProducts appends to this list and to eventPopupProducts instead of replacing them, so
    /// only the Clear calls in B(Action) keep repeated O calls from adding the same products again.
    /// </summary>
    private List<StoreProductInfo> popupProducts = new List<StoreProductInfo>();

    private List<StoreProductInfo> eventPopupProducts = new List<StoreProductInfo>();

    private List<StoreProductInfo> goldProducts = new List<StoreProductInfo>();

    private List<StoreProductInfo> ticketProducts = new List<StoreProductInfo>();

    private List<StoreProductInfo> leagueTicketProducts = new List<StoreProductInfo>();

    /// <summary>
    /// Stage progress keyed first by theme number, then by stage number; filled by OnUserStages and
    /// by the cached-theme loader B(int, ZBB).
    /// </summary>
    private Dictionary<int, Dictionary<int, UserStageInfo>> userStages = new Dictionary<int, Dictionary<int, UserStageInfo>>();

    /// <summary>
    /// Theme clear results keyed by theme string; only true results are stored, so a false answer
    /// is asked again on the next check.
    /// </summary>
    private Dictionary<string, bool> themeClears = new Dictionary<string, bool>();

    private Dictionary<int, StageClearInfo> userThemes = new Dictionary<int, StageClearInfo>();

    /// <summary>
    /// Presence of a theme key means its stages are already in userStages; B(int, ZBB) uses it to
    /// skip the request, and B(int) removes the key to force a reload.
    /// </summary>
    private Dictionary<int, bool> loadedThemes = new Dictionary<int, bool>();

    /// <summary>
    /// Progress of the try-count download: None means not requested or empty, Loading means a
    /// request from Y is out, Loaded means tryCounts is filled.
    /// </summary>
    private enum LoadState {

      None, Loading, Loaded, 
    }

    private LoadState questState = LoadState.None;

    private DateTime serverTime;

    private DateTime clientTime;

    /// <summary>
    /// Client clock minus server clock, set on each resource reply; for a server CURRENT_AT of
    /// 12:00:00 read when the device shows 12:00:05, this holds +5 seconds.
    /// </summary>
    public TimeSpan cre = default(TimeSpan);

    private UserAccount userAccount = null;

    private int lastTheme;

    private int messageCount = 0;

    /// <summary>
    /// Null until OnResetTime runs; gnb dereferences it without a null check.
    /// </summary>
    private Dictionary<string, ResetTimeInfo> resetTimes;

    private MNB maxKill = null;

    public TimeSpan crj = default(TimeSpan);

    public enum VBB {

      B, C, D, E, G, H, I, 
    }

    public enum WBB {

      B, C, D, E, G, H, I, J, K, M, N, O, P, Q, R, S, 
    }

    /// <summary>
    /// One subscription: Callback runs when Notify receives Event, for as long as Owner has not
    /// been destroyed.
    /// </summary>
    private sealed class Listener {
      public WBB Event;
      public YBB Callback;
      public GameObject Owner;
    }

    private List<Listener> listeners = new List<Listener>();

    /// <summary>
    /// Summon products keyed by string; ParseSummonProduct stores entries under TARGET_KEY
    /// converted to a string, and the summon methods look up IDX through the same key.
    /// </summary>
    private Dictionary<string, SummonProductInfo> summonProducts;

    /// <summary>
    /// Set by W on a "READY" state and cleared by B(string, Action&lt;string&gt;) when that type's
    /// list is fetched again; goa reports it.
    /// </summary>
    private bool achievementReady;

    private bool dailyMissionReady;

    private List<UserAchievement> achievements;

    private List<UserAchievement> dailyMissions;

    private List<UserEssence> essenceList;

    /// <summary>
    /// Lookup by ESSENCE_IDX over the same objects as essenceList; BB and B(UserEssence) rebuild
    /// essenceList from this map so both stay in step.
    /// </summary>
    private Dictionary<int, UserEssence> essences;

    private Dictionary<string, MarketInfo> markets;

    /// <summary>
    /// Per resource type, whether the cached exchange info must be fetched again; a missing type is
    /// added as true by EnsureExchangeEntry.
    /// </summary>
    private Dictionary<string, bool> exchangeNeedsRefresh;

    private ResourceChargeInfo ticketExchange = null;

    private ResourceChargeInfo leagueTicketExchange = null;

    private ResourceChargeInfo goldExchange = null;

    private List<MMB> packages = null;

    private bool optionFlag;

    /// <summary>
    /// Try-count results keyed by KeyName, which gou builds as the quest key alone or the key plus
    /// "_" and an order number.
    /// </summary>
    private Dictionary<string, TryCountResult> tryCounts = new Dictionary<string, TryCountResult>();

    private UserQuest quest = null;

    private string savedCode = string.Empty;

    /// <summary>
    /// One-shot quest outcome: LB sets it to "DONE" and goe returns it and empties it.
    /// </summary>
    private string questResult = string.Empty;

    private int storedValueA = 0;

    private int storedValueB = 0;

    private int storedValueC = 0;

    private UserAchievement selectedAchievement;

    private int lastNormalStage = 0;

    private int selectedIndex = 0;

    /// <summary>
    /// Starts a full reload. Stage, theme and product caches are emptied first so entries left from
    /// an earlier load cannot mix with the new replies; each path is then registered on the KP with
    /// the handler that stores its reply. Essences are not reset here, so BB merges the new list
    /// into the existing map instead of rebuilding it.
    /// </summary>
    public void B(Action onLoaded) {
      this.userStages.Clear();
      this.themeClears.Clear();
      this.userThemes.Clear();
      this.loadedThemes.Clear();
      this.gemProducts.Clear();
      this.popupProducts.Clear();
      this.eventPopupProducts.Clear();
      this.goldProducts.Clear();
      this.ticketProducts.Clear();
      this.leagueTicketProducts.Clear();
      var requests = new KP();
      requests.D("user_resource/login", new Action<string>(this.OnLogin));
      requests.D("user_resource/user_account", new Action<string>(this.OnUserAccount));
      requests.D("user_resource/get_bulk_msg", new Action<string>(this.OnBulkMessage));
      requests.D("user_resource/update_ticket", new Action<string>(this.OnTicketUpdated));
      requests.D("user_resource/resource", new Action<string>(this.OnResource));
      requests.D("user_resource/reset_time", new Action<string>(this.OnResetTime));
      requests.D("user_resource/max_kill", new Action<string>(this.OnMaxKill));
      requests.D("theme/user_theme", new Action<string>(this.OnUserTheme));
      requests.D("user_resource/essence_list", new Action<string>(this.BB));
      requests.D("store/summon_product_list", new Action<string>(this.OnSummonProducts));
      requests.D("market/load_user_market_list", new Action<string>(this.OnMarkets));
      requests.D("user_resource/get_all_try_cnt_cooltime", new Action<string>(this.OnTryCounts));
      requests.D("quest/user_quest", new Action<string>(this.OnQuest));
      requests.D("achievement/user_achievement_achievement", new Action<string>(this.OnAchievements));
      requests.D("achievement/user_achievement_daily_mission", new Action<string>(this.OnDailyMissions));
      requests.D("user_resource/message_cnt", new Action<string>(this.OnMessageCount));
      requests.D("stage/user_last_normal_stage", new Action<string>(this.MB));
      // The bool given to this delegate is ignored, so onLoaded runs whatever value the KP
      // reports.
      requests.B(new Action<bool>(delegate(bool a) {
        onLoaded();
      }));
    }

    private void Login() {
      QP request = new QP("user_resource/login");
      request.B(new Action<string>(this.OnLogin), 5, null);
    }

    /// <summary>
    /// The login reply itself is not read; receiving it only chains into G, which fetches the user
    /// info.
    /// </summary>
    private void OnLogin(string response) {
      this.G();
    }

    private void RequestBulkMessage() {
      QP request = new QP("user_resource/get_bulk_msg");
      request.B(new Action<string>(this.OnBulkMessage), 5, null);
    }

    /// <summary>
    /// Schedules the next bulk-message request 300 seconds after each reply, so once started this
    /// polls every five minutes for as long as replies keep arriving.
    /// </summary>
    private void OnBulkMessage(string response) {
      GameExtensions.InvokeDelayed((MonoBehaviour) global::MainDataManager.instance, new Action(this.RequestBulkMessage), 300f);
    }

    /// <summary>
    /// D and E post different ticket paths but share OnTicketUpdated, which re-reads resources.
    /// </summary>
    public void D() {
      QP request = new QP("user_resource/update_ticket");
      request.B(new YO.VO(this.OnTicketUpdated), null);
    }

    public void E() {
      QP request = new QP("user_resource/update_league_ticket");
      request.B(new YO.VO(this.OnTicketUpdated), null);
    }

    /// <summary>
    /// Waits half a second and then re-requests resources, so the updated ticket totals reach WBB.B
    /// listeners through OnResource.
    /// </summary>
    private void OnTicketUpdated(string response) {
      GameExtensions.InvokeDelayed((MonoBehaviour) global::MainDataManager.instance, new Action(this.RequestResource), 0.5f);
    }

    /// <summary>
    /// Fetches the login info with new_channel fixed to "N"; the reply lands in OnUserInfo.
    /// </summary>
    public void G() {
      QP request = new QP("user_resource/user_info");

      request.C(@"new_channel", @"N");

      request.B(new YO.VO(this.OnUserInfo), null);
    }

    private void OnUserInfo(string response) {
      // The stored SERVERID is read before the reply is parsed and written back afterwards, so it
      // holds the same value after the call.
      int serverId = PlayerPrefsUtil.GetInt("SERVERID", 0, false);
      bool isFirst = this.userInfo == null;
      this.userInfo = JsonMapper.ToObject<UserLoginInfo>(response);
      PlayerPrefsUtil.SetInt("SERVERID", serverId, false);
      // One-time setup runs only when no login info was cached before this reply, which is the
      // first reply or the first after P; later replies just replace userInfo and notify.
      if (isFirst) {
        global::ProgramVersion version = Resources.Load("ver") as global::ProgramVersion;
        string versionName = version.model.B;
        global::PerftestManager.J("PERFTEST_APP_KEY", this.userInfo.USER_SEQ.ToString(), "LineFantasyStars", versionName);
        FX.chr.B(this.userInfo);
        FX.chs.B(this.userInfo.USER_SEQ, false);
        // The channel name is saved to preferences only when the reply marks a positive
        // NEW_CHANNEL.
        if (this.userInfo.NEW_CHANNEL > 0) {
          PlayerPrefsUtil.SetString("CHANNEL_NM", this.userInfo.CHANNEL_NAME, false, false);
        }
      }
      this.Notify(MEB.WBB.E);
    }

    private void RequestResource() {
      QP request = new QP("user_resource/resource");
      request.B(new YO.VO(this.OnResource), null);
    }

    /// <summary>
    /// Stores the resource snapshot, stamps it with the local receive time and derives cre.
    /// Example: CURRENT_AT parsed as 10:00:00 while DateTime.Now reads 10:00:03 gives cre = +3 s.
    /// DateTime.Parse throws if CURRENT_AT is not a parseable date, before listeners are notified.
    /// </summary>
    private void OnResource(string response) {
      this.resource = JsonMapper.ToObject<UserInfo>(response);
      this.resource.CLIENT_CURRENT_AT = System.DateTime.Now;
      this.serverTime = DateTime.Parse(resource.CURRENT_AT);
      this.clientTime = DateTime.Now;
      this.cre = clientTime - serverTime;

      this.Notify(MEB.WBB.B);
    }

    private void RequestUserAccount() {
      QP request = new QP("user_resource/user_account");
      request.B(new YO.VO(this.OnUserAccount), null);
    }

    /// <summary>
    /// Listeners for WBB.H run before the two S_NOW values are handed to OR.B, so they see the new
    /// account object first.
    /// </summary>
    private void OnUserAccount(string response) {
      this.userAccount = JsonMapper.ToObject<UserAccount>(response);
      Notify(WBB.H);
      OR.B(userAccount.S_NOW);
      OR.B(userAccount.S_NOW2);
    }

    public UserAccount gmn() {
      return this.userAccount;
    }

    // 컨텐츠가 다음에 열리는 때 (CONT_TYPE 마다). "DAILY_*" 는 하루 한 번: 처음 물으면 지금 열려 있다.
    private Dictionary<string, global::MainDataManager.OpenInfo> openInfos = new Dictionary<string, global::MainDataManager.OpenInfo>();

    /// <summary>
    /// Returns the cached open info for a content type. A "DAILY_" type asked for the first time
    /// gets an entry opened now and stored; any other unknown type returns null because nothing
    /// else in this class fills openInfos.
    /// </summary>
    public global::MainDataManager.OpenInfo findOpenInfoByContType(string contType) {
      global::MainDataManager.OpenInfo info;
      if (!this.openInfos.TryGetValue(contType, out info) && contType.StartsWith("DAILY_")) {
        info = new global::MainDataManager.OpenInfo();
        info.CONT_TYPE = contType;
        info.OPEN_AT = DateTime.Now;
        this.openInfos[contType] = info;
      }
      return info;
    }

    // 오늘 접속했음을 서버에 적고, 하루 한 번 열리는 "DAILY_00" 을 내일 0 시로 미룬다
    public void myConnectRecordDaily() {
      QP request = new QP("user_resource/connect_record_daily");
      request.B(new YO.VO(delegate(string response) {
      }), null);
      global::MainDataManager.OpenInfo info = this.findOpenInfoByContType("DAILY_00");
      info.OPEN_AT = DateTime.Today.AddDays(1);
    }

    /// <summary>
    /// Forces a fresh stage download for one theme: the loaded flag is removed first and restored
    /// by OnUserStages, which also sends WBB.D; lastTheme records the theme for gmo.
    /// </summary>
    public void B(int theme) {
      this.loadedThemes.Remove(theme);
      this.lastTheme = theme;
      QP request = new QP("stage/user_stage");
      request.B("theme", theme);
      request.B(new Action<List<UserStageInfo>>(this.OnUserStages), 5, null);
    }

    public int gmo() {
      return this.lastTheme;
    }

    /// <summary>
    /// Cache-aware stage loader. A theme already marked loaded answers RESULT = true at once
    /// without a request. Otherwise the reply is merged into userStages and the theme is marked
    /// loaded only if at least one stage came back, so an empty reply still reports RESULT = true
    /// but is requested again next time.
    /// </summary>
    public void B(int theme, ZBB callback) {

      if (this.loadedThemes.ContainsKey(theme)) {
        VLB cached = new VLB();
        cached.RESULT = true;
        callback(cached);
        return;
      }

      QP request = new QP("stage/user_stage");
      request.B("theme", theme);
      request.B(new Action<List<UserStageInfo>>(delegate(List<UserStageInfo> a) {
        bool found = false;
        foreach (UserStageInfo stage in a) {
          Dictionary<int, UserStageInfo> stages;
          // Stages are grouped by their own THEME field rather than by the requested theme, so a
          // reply holding several themes fills several inner maps.
          if (!this.userStages.TryGetValue(stage.THEME, out stages)) { // 캐싱 되어 있지 않은 값
            stages = new Dictionary<int, UserStageInfo>();
            this.userStages.Add(stage.THEME, stages);
          }
          stages[stage.STAGE] = stage;
          found = true;
        }
        if (found) {
          this.loadedThemes[theme] = true;
        }
        VLB result = new VLB();
        result.RESULT = true;
        callback(result);
      }), 5, null);
    }


    /// <summary>
    /// Theme-clear check with a cache of positive answers only: a cached true returns at once,
    /// while a false reply is passed on without caching.
    /// </summary>
    public void B(string theme, ZBB callback) {

      if (this.themeClears.ContainsKey(theme)) {
        bool cleared = this.themeClears[theme];
        VLB cached = new VLB();
        cached.RESULT = cleared;
        callback(cached);
        return;
      }

      QP request = new QP("stage/check_theme_clear");
      request.C("theme", theme);
      request.B(new Action<VLB>(delegate(VLB a) {
        if (a.RESULT) {
          this.themeClears[theme] = true;
        }
        callback(a);
      }), 5, null);
    }

    /// <summary>
    /// Reads only the cache filled by B(string, ZBB); a theme not checked yet, or checked as not
    /// cleared, returns false.
    /// </summary>
    public bool gna(string theme) {

      if (this.themeClears.ContainsKey(theme)) {
        return this.themeClears[theme];
      }
      return false;
    }

    public void J() {
      QP request = new QP("user_resource/reset_time");
      request.B(new Action<string>(this.OnResetTime), 5, null);
    }

    /// <summary>
    /// Rebuilds resetTimes from scratch on every reply; if two entries share a RESET_TYPE, the
    /// later one wins.
    /// </summary>
    private void OnResetTime(string response) {
      List<ResetTimeInfo> list = JsonMapper.ToObject<List<ResetTimeInfo>>(response);
      this.resetTimes = new Dictionary<string, ResetTimeInfo>();
      foreach (var entry in list) {
        this.resetTimes[entry.RESET_TYPE] = entry;
      }
      this.Notify(MEB.WBB.P);
    }

    /// <summary>
    /// Null when the type is missing from the last reply.
    /// </summary>
    public ResetTimeInfo gnb(string resetType) {
      ResetTimeInfo entry;
      if (this.resetTimes.TryGetValue(resetType, out entry)) {
        return entry;
      }
      return null;
    }

    public void K() {
      QP request = new QP("user_resource/max_kill");
      request.B(new Action<string>(this.OnMaxKill), 5, null);
    }

    /// <summary>
    /// Replaces the cached record without notifying; B(Action&lt;MNB&gt;) and gms read it.
    /// </summary>
    private void OnMaxKill(string response) {
      this.maxKill = JsonMapper.ToObject<MNB>(response);
    }
    public void M() {
      QP request = new QP("theme/user_theme");
      request.B(new Action<string>(this.OnUserTheme), 5, null);
    }

    /// <summary>
    /// Merges themes by THEME number without clearing, so themes absent from a reply keep their
    /// earlier values; WBB.G is sent afterwards.
    /// </summary>
    private void OnUserTheme(string response) {
      List<StageClearInfo> list = JsonMapper.ToObject<List<StageClearInfo>>(response);
      foreach (var theme in list) {
        this.userThemes[theme.THEME] = theme;
      }

      this.Notify(MEB.WBB.G);
    }

    public void N() {
      QP request = new QP("store/hsp_product_list");
      request.C("store_type", @"GEM");
      // The route is "AOS", or "AOS_NA" when PatchFileScript.market equals the one store value
      // checked here; O and the user check use the same test.
      string suffix = global::PatchFileScript.market == "naver" ? "_NA" : string.Empty;
      request.C("route", @"AOS" + suffix);
      request.B(new YO.VO(this.OnGemProducts), null);
    }

    private void OnGemProducts(string response) {
      this.gemProducts = JsonMapper.ToObject<List<StoreProductInfo>>(response);
    }

    public void O() {
      QP request = new QP("store/hsp_popup_product_list");
      string suffix = global::PatchFileScript.market == "naver" ? "_NA" : string.Empty;
      request.C("route", @"AOS" + suffix);
      request.B(new YO.VO(this.OnPopupProducts), null);
    }

    /// <summary>
    /// Splits the popup catalogue: products with STORE_SEQ 24 go to eventPopupProducts and read
    /// through gow, all others to popupProducts and read through gov. The null checks recreate a
    /// list only if one was set to null.
    /// </summary>
    private void OnPopupProducts(string response) {

      List<StoreProductInfo> list = JsonMapper.ToObject<List<StoreProductInfo>>(response);
      if (this.popupProducts == null) {
        this.popupProducts = new List<StoreProductInfo>();
      }
      if (this.eventPopupProducts == null) {
        this.eventPopupProducts = new List<StoreProductInfo>();
      }

      foreach (var product in list) {

        if (product.STORE_SEQ == 24) {
          this.eventPopupProducts.Add(product);
        }
        else {
          this.popupProducts.Add(product);
        }
      }
    }

    /// <summary>
    /// The callback receives a new VLB with default fields once the gold list is stored, so it
    /// signals completion rather than a server result; C and D follow the same pattern for ticket
    /// lists.
    /// </summary>
    public void B(Action<VLB> callback) {
      QP request = new QP("store/product_list");
      request.C("store_type", @"GOLD");
      request.B(new YO.VO(delegate(string a) {
        this.OnGoldProducts(a);
        callback(new VLB());
      }), null);
    }

    private void OnGoldProducts(string response) {
      this.goldProducts = JsonMapper.ToObject<List<StoreProductInfo>>(response);
    }

    public void C(Action<VLB> callback) {
      QP request = new QP("store/product_list");
      request.C("store_type", @"TICKET");
      request.B(new YO.VO(delegate(string a) {
        this.OnTicketProducts(a);
        callback(new VLB());
      }), null);
    }

    private void OnTicketProducts(string response) {
      this.ticketProducts = JsonMapper.ToObject<List<StoreProductInfo>>(response);
    }

    public void D(Action<VLB> callback) {
      QP request = new QP("store/product_list");
      request.C("store_type", @"L_TICKET");
      request.B(new YO.VO(delegate(string a) {
        this.OnLeagueTicketProducts(a);
        callback(new VLB());
      }), null);
    }

    private void OnLeagueTicketProducts(string response) {
      this.leagueTicketProducts = JsonMapper.ToObject<List<StoreProductInfo>>(response);
    }

    public void R(string status) {
      QP request = new QP("user_resource/set_stat");
      request.C("status", status);
      request.B(new YO.VO(delegate(string a) {
      }), delegate(string a) {
      });
    }
    public void B(long userSeq, Action<UserLoginInfo> callback) {
      this.RequestUserInfo(userSeq, callback);
    }

    private void RequestUserInfo(long userSeq, Action<UserLoginInfo> callback) {
      QP request = new QP("user_resource/get_user_info");
      request.B("srch_user_seq", userSeq);
      request.B(callback, 5, null);
    }

    /// <summary>
    /// Collects callbacks inside RemoveAll and runs them only after it finishes, so a callback that
    /// adds or removes listeners does not change the list while it is being scanned. Listeners
    /// whose Owner compares equal to null, which in Unity includes destroyed GameObjects, are
    /// removed here and never called.
    /// </summary>
    private void Notify(WBB type) {

      Queue<YBB> callbacks = new Queue<YBB>();
      this.listeners.RemoveAll(delegate(Listener listener) {
        if (listener.Owner == null) {
          return true;
        }

        if (type == listener.Event) {
          callbacks.Enqueue(listener.Callback);
        }

        return false;
      });

      foreach (var callback in callbacks) {
        callback();

      }
    }

    /// <summary>
    /// Each matching branch is an independent if, and each VBB value matches exactly one branch, so
    /// one call starts at most one refresh.
    /// </summary>
    public void B(VBB type) {

      if (type == VBB.C) {
        this.RequestResource();

      }
      if (type == VBB.E) {
        this.M();

      }
      if (type == VBB.B) {
        this.G();
      }
      if (type == VBB.G) {
        this.RequestUserAccount();
      }

      if (type == VBB.D) {
        this.U();
      }

      if (type == VBB.H) {
        this.Y();
      }
      if (type == VBB.I) {
        this.Notify(WBB.Q);
      }
    }

    /// <summary>
    /// No duplicate check: registering the same event, owner and callback twice makes Notify call
    /// it twice, and C removes one copy per call.
    /// </summary>
    public void B(WBB type, GameObject owner, YBB callback) {

      Listener listener = new Listener();
      listener.Callback = callback;
      listener.Event = type;
      listener.Owner = owner;

      this.listeners.Add(listener);
    }

    /// <summary>
    /// Removes the first listener matching all three values; the break right after Remove is needed
    /// because continuing a foreach over a List that was just changed throws
    /// InvalidOperationException.
    /// </summary>
    public void C(WBB type, GameObject owner, YBB callback) {

      foreach (Listener listener in this.listeners) {
        if (listener.Event == type) {
          if (listener.Owner == owner) {
            if (listener.Callback == callback) {
              this.listeners.Remove(listener);
              break;
            }
          }
        }
      }
    }

    public UserInfo gmp() {
      return this.resource;
    }

    /// <summary>
    /// Adjusts the cached resource locally without a server call; only "GOLD" changes a value (a
    /// negative amount subtracts), but WBB.B is sent for any type.
    /// </summary>
    public void B(string resourceType, int amount) {
      switch (resourceType) {
        case "GOLD":
          this.resource.GOLD += amount;
          break;
        default:
          break;
      }

      this.Notify(WBB.B);
    }

    public void P() {
      this.userInfo = null;
    }
    public UserLoginInfo gmq() {
      return this.userInfo;
    }

    // the user's server location and default channel, from the login info; null before login
    public global::ClusterInfo GetCurrentCluster() {
      if (this.userInfo == null) {
        return null;
      }
      global::ClusterInfo cluster = new global::ClusterInfo();
      cluster.LOCATION = this.userInfo.LOCATION;
      cluster.Name = this.userInfo.CHANNEL_NAME;
      return cluster;
    }

    /// <summary>
    /// Makes a per-user key: with USER_SEQ 1234, "KEY" becomes "KEY_1234"; before login the key is
    /// returned unchanged.
    /// </summary>
    public string gnc(string key) {
      if (this.userInfo == null) {
        return key;
      }
      return key + "_" + this.userInfo.USER_SEQ;
    }

    /// <summary>
    /// Null when the theme has not been loaded or the stage is absent from it.
    /// </summary>
    public UserStageInfo B(int theme, int stage) {
      Dictionary<int, UserStageInfo> stages;
      if (!this.userStages.TryGetValue(theme, out stages)) {
        return null;
      }

      UserStageInfo result;
      if (stages.TryGetValue(stage, out result)) {
        return result;
      }
      return null;
    }

    /// <summary>
    /// Overwrites one stage entry under value.THEME; if that theme has no inner map yet the value
    /// is dropped and only a log line is written.
    /// </summary>
    public void B(int stage, UserStageInfo value) {

      Dictionary<int, UserStageInfo> stages;
      if (!this.userStages.TryGetValue(value.THEME, out stages)) {
        GameLog.Print("theme 에 해당하는 user_stage 없다");
        return;
      }

      stages[stage] = value;
    }

    public StageClearInfo gon(int theme) {
      StageClearInfo result;
      if (this.userThemes.TryGetValue(theme, out result)) {
        return result;
      }
      return null;
    }

    public int gns() {
      return this.resource.GOLD;
    }

    public void B(Action<WalletInfo> callback) {
      QP request = new QP("store/purchase_info");
      request.C(callback, null);
    }

    public void B(string storeType, int productIdx, BCB callback) {
      this.RequestProduct(storeType, productIdx, null, callback);
    }

    /// <summary>
    /// A null or empty route is left out of the request; the public B(string, int, BCB) passes
    /// null.
    /// </summary>
    private void RequestProduct(string storeType, int productIdx, string route, BCB callback) {

      QP request = new QP("store/product");
      request.C("store_type", storeType);
      request.B("product_idx", productIdx);
      if (!string.IsNullOrEmpty(route)) {

        request.C("route", route);
      }

      request.B(new YO.VO(delegate(string a) {
        callback(ParseProduct(a));
      }), null);
    }

    /// <summary>
    /// Fills display placeholders with grouped numbers: PAYMENT_VALUE 12000 turns "[PAYMENT_VALUE]"
    /// into "12,000" under a culture that groups with commas. Null display strings would throw
    /// here.
    /// </summary>
    private StoreProductInfo ParseProduct(string response) {
      StoreProductInfo product = JsonMapper.ToObject<StoreProductInfo>(response);
      product.PAYMENT_DP_VALUE = product.PAYMENT_DP_VALUE.Replace("[PAYMENT_VALUE]", string.Format("{0:#,0}", product.PAYMENT_VALUE));
      product.PRODUCT_DP_NAME = product.PRODUCT_DP_NAME.Replace("[PRODUCT_VALUE]", string.Format("{0:#,0}", product.PRODUCT_VALUE));
      return product;
    }

    public void Q() {
      QP request = new QP("store/summon_product_list");
      request.B(new YO.VO(this.OnSummonProducts), null);
    }

    private void OnSummonProducts(string response) {
      this.summonProducts = JsonMapper.ToObject<Dictionary<string, SummonProductInfo>>(response);
    }

    /// <summary>
    /// Copies the dictionary values into a new list, in the dictionary's enumeration order; it
    /// dereferences summonProducts, so Q or the initial load must have filled it.
    /// </summary>
    public List<SummonProductInfo> gmr() {
      List<SummonProductInfo> result = new List<SummonProductInfo>();
      foreach (var pair in this.summonProducts) {
        result.Add(pair.Value);
      }
      return result;
    }

    /// <summary>
    /// The null-safe lookup: returns null both before the list is loaded and for an unknown key,
    /// unlike gnv and B(string, Action), which read the dictionary directly.
    /// </summary>
    public SummonProductInfo gne(string key) {
      if (this.summonProducts != null) {
        if (this.summonProducts.ContainsKey(key)) {
          return this.summonProducts[key];
        }
      }
      return null;
    }

    public void B(string key, Action<SummonProductInfo> callback) {
      callback.Invoke(this.summonProducts[key]);
    }
    public SummonProductInfo gnv(string key) {

      if (this.summonProducts.ContainsKey(key)) {
        return this.summonProducts[key];
      }
      return null;
    }

    /// <summary>
    /// An unknown key sends idx 0; the reply replaces the cached entry through ParseSummonProduct.
    /// </summary>
    public void C(string key, Action<SummonProductInfo> callback) {
      int idx = 0;
      if (this.summonProducts.ContainsKey(key)) {
        idx = this.summonProducts[key].IDX;
      }

      QP request = new QP("store/summon_product");
      request.B("idx", idx);
      request.B(new YO.VO(delegate(string a) {

        callback.Invoke(this.ParseSummonProduct(a));
      }), null);
    }

    private SummonProductInfo ParseSummonProduct(string response) {
      SummonProductInfo product = JsonMapper.ToObject<SummonProductInfo>(response);
      this.summonProducts[product.TARGET_KEY.ToString()] = product;
      return product;
    }

    public void B(string key, bool isFree, bool isTutorial, Action<RankRewardResult> callback) {
      this.RequestSummon(key, isFree, isTutorial, callback);
    }

    /// <summary>
    /// Sends the product IDX looked up by key (0 if unknown) and the two flags as 1 or 0.
    /// </summary>
    private void RequestSummon(string key, bool isFree, bool isTutorial, Action<RankRewardResult> callback) {
      int idx = 0;
      if (this.summonProducts.ContainsKey(key)) {
        idx = this.summonProducts[key].IDX;
      }

      QP request = new QP("store/set_summon_product");
      request.B("idx", idx);
      request.B("is_free", isFree ? 1 : 0);
      request.B("is_tutorial", isTutorial ? 1 : 0);
      request.B(new YO.VO(delegate(string a) {
        callback(this.ParseSummonResult(a));
      }), null);
    }

    /// <summary>
    /// Refreshes happen only when RESULT is true: the reward type picks which collection the battle
    /// manager reloads, or U for essences, and resources are re-read afterwards in every successful
    /// case.
    /// </summary>
    private RankRewardResult ParseSummonResult(string response) {
      RankRewardResult result = JsonMapper.ToObject<RankRewardResult>(response);
      if (result.RESULT) {

        if (result.REWARD_TYPE.Equals("HERO")) {
          global::MainDataManager.GetBattleManager().B(TBB.GZ.B);
        }
        else if (result.REWARD_TYPE.Equals("ITEM")) {
          global::MainDataManager.GetBattleManager().B(TBB.GZ.E);
        }
        else if (result.REWARD_TYPE.Equals("ACCESSORY")) {
          global::MainDataManager.GetBattleManager().B(TBB.GZ.G);
        }
        else if (result.REWARD_TYPE.Equals("ESSENCE")) {
          this.U();
        }

        this.B(VBB.C);
      }

      return result;
    }

    public void B(string key, Action<RankRewardResult[]> callback) {

      int idx = 0;
      if (this.summonProducts.ContainsKey(key)) {
        idx = this.summonProducts[key].IDX;
      }

      QP request = new QP("store/set_summon_pack");
      request.B("idx", idx);
      request.B(new YO.VO(delegate(string a) {
        callback(this.ParseSummonPackResult(a));
      }), null);
    }

    /// <summary>
    /// A pack fails as a whole: the first entry with RESULT false returns an empty array with no
    /// refresh. Otherwise each reward kind triggers at most one reload; a pack of 3 HERO and 7 ITEM
    /// results makes two battle manager calls and one resource refresh.
    /// </summary>
    private RankRewardResult[] ParseSummonPackResult(string response) {
      RankRewardResult[] results = JsonMapper.ToObject<RankRewardResult[]>(response);

      var hasHero = false;
      var hasItem = false; var hasAccessory = false; var hasEssence = false;
      foreach (var result in results) {
        if (!result.RESULT) {
          return new RankRewardResult[0];
        }

        var rewardType = result.REWARD_TYPE;
        switch (rewardType) {
          case "HERO":
            hasHero = true;
            break;
          case "ITEM":
            hasItem = true;
            break;
          case "ACCESSORY":
            hasAccessory = true;
            break;
          case "ESSENCE":
            hasEssence = true;
            break;
          default:
            break;
        }
      }

      if (hasHero) {
        global::MainDataManager.GetBattleManager().B(TBB.GZ.B);
      }

      if (hasItem) {
        global::MainDataManager.GetBattleManager().B(TBB.GZ.E);
      }

      if (hasAccessory) {
        global::MainDataManager.GetBattleManager().B(TBB.GZ.G);
      }

      if (hasEssence) {
        this.U();
      }

      this.B(VBB.C);

      return results;
    }

    public void B(CCB callback) {
      this.RequestHeroProducts(callback);
    }

    private void RequestHeroProducts(CCB callback) {
      QP request = new QP("store/product_hero_list");
      request.B(new YO.VO(delegate(string a) {
        callback(this.ParseHeroProducts(a));
      }), null);
    }

    /// <summary>
    /// Sorts by RANK through CompareHero, so ranks 0 to 999 come out in ascending numeric order.
    /// </summary>
    private List<HeroProductInfo> ParseHeroProducts(string response) {
      List<HeroProductInfo> list = JsonMapper.ToObject<List<HeroProductInfo>>(response);
      list.Sort(new Comparison<HeroProductInfo>(this.CompareHero));
      return list;
    }

    public void B(int productHeroSeq, Action<HeroProductInfo> callback) {
      QP request = new QP("store/product_hero_info");
      request.B("product_hero_seq", productHeroSeq);
      request.C(callback, null);
    }

    public void B(Action<SMB> callback) {
      QP request = new QP("store/one_more_summon_cost");
      request.C(callback, null);
    }

    /// <summary>
    /// Left-pads to three digits by keeping the last three characters: 7 becomes "007", 42 becomes
    /// "042", and 1234 becomes "234".
    /// </summary>
    public string goo(int value) {
      var padded = "000" + value;
      return padded.Substring(padded.Length - 3);
    }

    public void B(DCB callback) {
      this.RequestItemProducts(callback);
    }

    private void RequestItemProducts(DCB callback) {
      QP request = new QP("store/product_item_list");
      request.B(new Action<string>(delegate(string a) {
        callback(this.ParseItemProducts(a));
      }), 5, null);
    }

    private List<ItemProductInfo> ParseItemProducts(string response) {
      List<ItemProductInfo> list = JsonMapper.ToObject<List<ItemProductInfo>>(response);
      list.Sort(new Comparison<ItemProductInfo>(this.CompareItem));
      return list;
    }

    public void buyHero(int product_hero_seq, ZBB rcb) {
      this.RequestBuyHero(product_hero_seq, rcb);
    }

    private void RequestBuyHero(int productHeroSeq, ZBB callback) {

      QP request = new QP("store/buy_hero");
      request.B("product_hero_seq", productHeroSeq);
      request.B(new YO.VO(delegate(string a) {
        callback(this.ParseBuyHero(a));
      }), null);
    }

    /// <summary>
    /// Refreshes resources and the hero collection whatever RESULT says, then returns the parsed
    /// result.
    /// </summary>
    private VLB ParseBuyHero(string response) {
      VLB result = JsonMapper.ToObject<VLB>(response);
      this.B(VBB.C);
      global::MainDataManager.GetBattleManager().B(TBB.GZ.B);
      return result;
    }


    public void E(Action<VLB> callback) {
      QP request = new QP("tutorial/review_reward");
      request.C(callback, null);
    }

    public void D(int productItemSeq, ZBB callback) {
      this.RequestBuyItem(productItemSeq, callback);
    }

    private void RequestBuyItem(int productItemSeq, ZBB callback) {

      QP request = new QP("store/buy_item");
      request.B("product_item_seq", productItemSeq);
      request.B(new YO.VO(delegate(string a) {
        callback(this.ParseBuyItem(a));
      }), null);
    }

    private VLB ParseBuyItem(string response) {
      VLB result = JsonMapper.ToObject<VLB>(response);
      this.B(VBB.C);
      global::MainDataManager.GetBattleManager().B(TBB.GZ.E);
      return result;
    }


    /// <summary>
    /// Passes the callback straight to the request, so ParseBuyProduct's refresh and message
    /// handling do not run for this path.
    /// </summary>
    public void B(int productSeq, Action<VLB> callback) {
      QP request = new QP("store/buy_product");
      request.B("product_seq", productSeq);
      request.C(callback, null);
    }

    /// <summary>
    /// Shared by cash purchases and both inventory extensions. On success the message is empty
    /// unless RESULT_CODE is "STORE_EVENT_GIFT", and it is passed through MR.B either way. When the
    /// equip char manager's gmw is "Payment", user info is re-requested and DB("Payment") is called
    /// on that manager before the resource refresh.
    /// </summary>
    private VLB ParseBuyProduct(string response) {
      VLB result = JsonMapper.ToObject<VLB>(response);
      if (result.RESULT) {

        string message = string.Empty;
        switch (result.RESULT_CODE) {
          case "STORE_EVENT_GIFT":
            message = "이벤트 선물이 도착했으니 편지함을 확인해 주세요.";
            break;
          default:
            break;
        }

        result.RESULT_MSG = MR.B(message);

        if (global::MainDataManager.GetEquipCharManager().gmw() == "Payment") {

          this.B(VBB.B);
          global::MainDataManager.GetEquipCharManager().DB("Payment");
        }
        this.B(VBB.C);
      }
      return result;
    }

    private RLB ParseResult(string response) {
      RLB result = JsonMapper.ToObject<RLB>(response);
      this.B(VBB.C);
      return result;
    }

    public void G(int productSeq, ZBB callback) {

      QP request = new QP("store/buy_cash_product");
      request.B("product_seq", productSeq);
      request.B(new YO.VO(delegate(string a) {
        callback(this.ParseBuyProduct(a));
      }), null);
    }

    /// <summary>
    /// The token, device OS and store fields are added only when the ACCESS_TOKEN setting is
    /// non-empty; the store value is "NA" under the same market test as the product routes,
    /// otherwise "GG".
    /// </summary>
    public void B(string userId, ECB callback) {

      QP request = new QP("user_resource/check_user");
      request.C("user_id", userId);
      if (!string.IsNullOrEmpty(global::MainDataManager.GetSetting("ACCESS_TOKEN"))) {
        request.C("accessToken", global::MainDataManager.GetSetting("ACCESS_TOKEN"));
        request.C("device_os", "AOS");
        request.C("store", global::PatchFileScript.market == "naver" ? "NA" : "GG");
      }
      request.B(new YO.VO(delegate(string a) {
        callback(this.ParseUserInfo(a));
      }), null);
    }

    private UserLoginInfo ParseUserInfo(string response) {
      UserLoginInfo result = JsonMapper.ToObject<UserLoginInfo>(response);
      return result;
    }

    /// <summary>
    /// Answers synchronously from the cached count set by OnMessageCount or C(int); no request is
    /// made.
    /// </summary>
    public void B(ACB callback) {
      callback(this.messageCount);
    }

    /// <summary>
    /// ACB carries an int: B(ACB) passes the cached message count and C(ACB) the INT_VALUE of the
    /// login_ready reply.
    /// </summary>
    public delegate void ACB(int cost);
    public delegate void BCB(StoreProductInfo product);
    public delegate void CCB(List<HeroProductInfo> product);
    public delegate void DCB(List<ItemProductInfo> item);
    public delegate void ECB(UserLoginInfo userInfo);
    public delegate void FCB(SummonInfo summonType);
    public delegate void GCB(RewardResult summon);
    public delegate void HCB(List<MailInfo> list);
    public delegate void ICB(SMB cost);
    public delegate void JCB(List<CMB> list);
    public delegate void KCB(List<RewardResult> list);
    public delegate void LCB(OMB attend);
    public delegate void MCB(MNB result);
    public delegate void NCB(RLB result);
    public delegate void OCB(CNB result);
    /// <summary>
    /// YBB is the parameterless listener callback run by Notify; ZBB receives a VLB result from the
    /// request wrappers.
    /// </summary>
    public delegate void YBB();
    public delegate void ZBB(VLB result);

    /// <summary>
    /// Compares zero-padded rank strings, which matches numeric order for ranks 0 to 999: rank 5
    /// gives "RANK__005" and rank 12 gives "RANK__012", so 5 sorts first. CompareItem applies the
    /// same rule to items.
    /// </summary>
    private int CompareHero(HeroProductInfo a, HeroProductInfo b) {
      
      var first = "RANK__" + goo(a.RANK);
      var second = "RANK__" + goo(b.RANK);
			return first.CompareTo(second);
    }

    private int CompareItem(ItemProductInfo a, ItemProductInfo b) {
      
      var first = "RANK__" + goo(a.RANK);
      var second = "RANK__" + goo(b.RANK);

			return first.CompareTo(second);
    }

    /// <summary>
    /// Stores the count from the initial load without notifying; only C(int) sends WBB.O.
    /// </summary>
    private void OnMessageCount(string response) {
      this.messageCount = JsonMapper.ToObject<VLB>(response).INT_VALUE;
    }

    public void C(int count) {
      this.messageCount = count;
      this.Notify(WBB.O);
    }

    public void B(string messageType, int page, HCB callback) {
      QP request = new QP("user_resource/message_list");
      request.C("message_type", messageType);
      request.B("page", page);
      request.B(new Action<string>(delegate(string a) {
        callback(this.ParseMessages(a));
      }), 5, null);
    }


    public void B(string messageType, Action<VLB> callback) {
      QP request = new QP("user_resource/message_list_cnt");
      request.C("message_type", messageType);
      request.B(callback, 5, null);
    }

    public void B(HCB callback) {
      QP request = new QP("user_resource/help_log_message_list");
      request.B(new Action<string>(delegate(string a) {
        callback(this.ParseMessages(a));
      }), 5, null);
    }

    public void C(ACB callback) {
      QP request = new QP("user_resource/login_ready");
      request.B(new YO.VO(delegate(string a) {
        callback(this.ParseCount(a));
      }), null);
    }

    private int ParseCount(string response) {
      VLB result = JsonMapper.ToObject<VLB>(response);
      return result.INT_VALUE;
    }

    private List<MailInfo> ParseMessages(string response) {
      List<MailInfo> list = JsonMapper.ToObject<List<MailInfo>>(response);
      return list;
    }

    public void B(ZBB callback) {
      QP request = new QP("user_resource/last_login");
      request.B(new YO.VO(delegate(string a) {
        callback(this.ParseLastLogin(a));
      }), null);
    }

    /// <summary>
    /// Three overloads post get_msg_attach: this one hands the typed reply to the callback, the ICB
    /// one parses an SMB and then refreshes resources, and the RankRewardResult one reloads the
    /// collection named by REWARD_TYPE.
    /// </summary>
    public void B(long messageSeq, Action<CNB> callback) {
      QP request = new QP("user_resource/get_msg_attach");
      request.B("message_seq", messageSeq);
      request.C(callback, null);
    }

    public SMB gnn(string response) {
      SMB result = JsonMapper.ToObject<SMB>(response);
      return result;
    }

    public void B(long messageSeq, ICB callback) {
      QP request = new QP("user_resource/get_msg_attach");
      request.B("message_seq", messageSeq);
      request.B(new YO.VO(delegate(string a) {
        callback(this.gny(a));
        this.B(VBB.C);
      }), null);
    }

    public SMB gny(string response) {
      SMB result = JsonMapper.ToObject<SMB>(response);
      return result;
    }

    public void B(long messageSeq, Action<RankRewardResult> callback) {
      QP request = new QP("user_resource/get_msg_attach");
      request.B("message_seq", messageSeq);
      request.B(new YO.VO(delegate(string a) {
        callback(this.ParseAttachment(a));
      }), null);
    }

    /// <summary>
    /// Reloads the collection matching REWARD_TYPE with empty callbacks; resources are re-read only
    /// in the final else branch, so a HERO, ITEM, ACCESSORY or ESSENCE attachment leaves resource
    /// totals as cached.
    /// </summary>
    private RankRewardResult ParseAttachment(string response) {
      RankRewardResult result = JsonMapper.ToObject<RankRewardResult>(response);

      if (result.REWARD_TYPE.Equals("HERO")) {
        global::MainDataManager.GetBattleManager().B(new Action<VLB>(delegate(VLB a) {
        }));
      }
      else if (result.REWARD_TYPE.Equals("ITEM")) {
        global::MainDataManager.GetBattleManager().C(new Action<VLB>(delegate(VLB a) {
        }));
      }
      else if (result.REWARD_TYPE.Equals("ACCESSORY")) {
        global::MainDataManager.GetBattleManager().D(new Action<VLB>(delegate(VLB a) {
        }));
      }
      else if (result.REWARD_TYPE.Equals("ESSENCE")) {
        this.G(new Action<VLB>(delegate(VLB a) {
        }));
      }
      else {
        this.B(VBB.C);
      }
      return result;
    }

    /// <summary>
    /// The callback runs before the resource refresh is requested, so it sees the previous resource
    /// totals.
    /// </summary>
    public void B(string messageType, OCB callback) {
      QP request = new QP("user_resource/get_all_msg_attach");
      request.C("message_type", messageType);
      request.B(new YO.VO(delegate(string a) {
        callback(this.ParseAllAttachments(a));
        this.B(VBB.C);
      }), null);
    }

    private CNB ParseAllAttachments(string response) {
      CNB result = JsonMapper.ToObject<CNB>(response);
      return result;
    }

    public void R() {
      QP request = new QP("league/leage_info");
      request.B(new YO.VO(this.OnLeagueInfo), null);
    }

    private void OnLeagueInfo(string response) {
    }

    /// <summary>
    /// Expects "TYPE|STATUS", for example "ACHIEVEMENT|READY" sets the achievement flag and
    /// "DAILY_MISSION|DONE" reloads the daily list through X. A string without '|' makes parts[1]
    /// throw IndexOutOfRangeException.
    /// </summary>
    public void W(string state) {
      string[] parts = state.Split(new char[] {'|'});
      if (parts[1] == "READY") {
        if (parts[0] == "ACHIEVEMENT") {
          this.achievementReady = true;
        }
        else if (parts[0] == "DAILY_MISSION") {
          this.dailyMissionReady = true;
        }
      }
      else if (parts[1] == "DONE") {
        this.X(parts[0]);
      }
    }

    /// <summary>
    /// Any type other than "ACHIEVEMENT" reads the daily-mission flag.
    /// </summary>
    public bool goa(string type) {
      if (type == "ACHIEVEMENT") {
        return this.achievementReady;
      }
      return this.dailyMissionReady;
    }

    /// <summary>
    /// Null until the matching list has been loaded; like goa, any type other than "ACHIEVEMENT"
    /// returns the daily missions.
    /// </summary>
    public List<UserAchievement> gnp(string type) {
      if (type == "ACHIEVEMENT") {
        return this.achievements;
      }
      return this.dailyMissions;
    }

    public void X(string type) {
      if (type == "ACHIEVEMENT") {
        this.B(type, new Action<string>(this.OnAchievements));
      }
      else if (type == "DAILY_MISSION") {
        this.B(type, new Action<string>(this.OnDailyMissions));
      }
    }

    /// <summary>
    /// The ready flag for the type is cleared before the callback parses the list, so listeners
    /// woken by WBB.M already see it as false.
    /// </summary>
    public void B(string type, Action<string> callback) {
      QP request = new QP("achievement/user_achievement");
      request.C("type", type);
      request.B(new YO.VO(delegate(string a) {
        if (type == "ACHIEVEMENT") {
          this.achievementReady = false;
        }
        else if (type == "DAILY_MISSION") {
          this.dailyMissionReady = false;
        }
        callback(a);
      }), null);
    }

    /// <summary>
    /// Both lists share WBB.M, so a listener cannot tell from the event alone which list changed.
    /// </summary>
    private void OnAchievements(string response) {
      this.achievements = JsonMapper.ToObject<List<UserAchievement>>(response);
      this.Notify(MEB.WBB.M);
    }

    private void OnDailyMissions(string response) {
      this.dailyMissions = JsonMapper.ToObject<List<UserAchievement>>(response);
      this.Notify(MEB.WBB.M);
    }

    public void B(long userAchievSeq, Action<VLB> callback) {
      QP request = new QP("achievement/reward");
      request.B("user_achiev_seq", userAchievSeq);
      request.C(callback, null);
    }

    public void C(string achievType, Action<VLB> callback) {
      QP request = new QP("achievement/reward_all");
      request.C("achiev_type", achievType);
      request.C(callback, null);
    }

    public void B(Action<EMB> callback) {
      GameLog.Print("이거 나오면 에러");
      QP request = new QP("achievement/done_cnt");
      request.C(callback, null);
    }

    public void C(ZBB callback) {
      QP request = new QP("user_resource/extend_hero_inventory");
      request.B(new YO.VO(delegate(string a) {
        callback(this.ParseBuyProduct(a));
      }), null);
    }

    public void D(ZBB callback) {
      QP request = new QP("user_resource/extend_item_inventory");
      request.B(new YO.VO(delegate(string a) {
        callback(this.ParseBuyProduct(a));
      }), null);
    }

    private VLB ParseLastLogin(string response) {
      VLB result = JsonMapper.ToObject<VLB>(response);

      return result;
    }

    /// <summary>
    /// Notifies WBB.R after the callback has handled the attendance reply.
    /// </summary>
    public void B(string attendType, LCB callback) {
      QP request = new QP("user_resource/continue_attend2");
      request.C("attend_type", attendType);
      request.B(new YO.VO(delegate(string a) {
        var attend = JsonMapper.ToObject<OMB>(a);
        callback(attend);
        this.Notify(WBB.R);
      }), null);
    }

    public void B(Action<MNB> callback) {
      callback(this.maxKill);
    }

    public MNB gms() {
      return this.maxKill;
    }

    public void B(int page, Action<QNB> callback) {
      QP request = new QP("user_resource/world_kill_list");
      request.B("page", page);
      request.C(callback, null);
    }

    public void B(Action<QNB> callback) {
      QP request = new QP("user_resource/my_kill_list");
      request.C(callback, null);
    }

    public void C(string couponCode, ZBB callback) {
      this.RequestCoupon(couponCode, callback);
    }

    private void RequestCoupon(string couponCode, ZBB callback) {
      QP request = new QP("coupon/process");
      request.C("coupon_code", couponCode);
      request.B(new YO.VO(delegate(string a) {
        callback(this.ParseCoupon(a));
      }), null);
    }

    private VLB ParseCoupon(string response) {
      VLB result = JsonMapper.ToObject<VLB>(response);
      return result;
    }

    /// <summary>
    /// Serves a location from the cache when present; otherwise fetches it, keeps only notices with
    /// STORE_TYPE "AOS", caches that filtered list (empty if none match) and passes it on.
    /// </summary>
    public void B(string location, Action<List<ULB>> callback) {

      if (this.notices.ContainsKey(location)) {
        callback(this.notices[location]);
        return;
      }

      QP request = new QP("user_resource/get_noti_list");
      request.C("dp_location", location);
      request.B(new YO.VO(delegate(string a) {
        List<ULB> all = JsonMapper.ToObject<List<ULB>>(a);
        List<ULB> filtered = new List<ULB>();
        foreach (var notice in all) {
          if (notice.STORE_TYPE == "AOS") {
            filtered.Add(notice);
          }
        }
        this.notices[location] = filtered;
        callback(filtered);
      }), null);
    }

    /// <summary>
    /// Posts the withdraw path and returns the parsed VLB; W posts update_withdraw_at and shows the
    /// result itself.
    /// </summary>
    public void E(ZBB callback) {
      QP request = new QP("user_resource/withdraw");
      request.B(new YO.VO(delegate(string a) {
        callback(this.ParseWithdraw(a));
      }), null);
    }

    private VLB ParseWithdraw(string response) {
      VLB result = JsonMapper.ToObject<VLB>(response);
      return result;
    }

    /// <summary>
    /// Takes a 1-based index, so gop(1) returns the first gem product and an index past the end
    /// returns null. Placeholder replacement changes the cached object, so later calls find no
    /// placeholder left and return it unchanged. D, E and G repeat this for gold, ticket and league
    /// ticket lists.
    /// </summary>
    public StoreProductInfo gop(int index) {
      index--;

      StoreProductInfo product = this.gemProducts.Count > index ? this.gemProducts[index] : null;

      if (product != null) {
        product.PAYMENT_DP_VALUE = product.PAYMENT_DP_VALUE.Replace("[PAYMENT_VALUE]", string.Format("{0:#,0}", product.PAYMENT_VALUE));
        product.PRODUCT_DP_NAME = product.PRODUCT_DP_NAME.Replace("[PRODUCT_VALUE]", string.Format("{0:#,0}", product.PRODUCT_VALUE));
      }
      return product;
    }

    /// <summary>
    /// Matches both STORE_SEQ and PRODUCT_SEQ in the non-event popup list and fills its display
    /// placeholders.
    /// </summary>
    public StoreProductInfo gov(int storeSeq, int productSeq) {

      StoreProductInfo found = null;
      foreach (var product in popupProducts) {
        if (product.STORE_SEQ == storeSeq) {
          if (product.PRODUCT_SEQ == productSeq) {
            found = product;
            break;
          }
        }
      }

      if (found != null) {
        found.PAYMENT_DP_VALUE = found.PAYMENT_DP_VALUE.Replace("[PAYMENT_VALUE]", string.Format("{0:#,0}", found.PAYMENT_VALUE));
        found.PRODUCT_DP_NAME = found.PRODUCT_DP_NAME.Replace("[PRODUCT_VALUE]", string.Format("{0:#,0}", found.PRODUCT_VALUE));
      }

      return found;
    }

    /// <summary>
    /// Searches the event popup list by PRODUCT_SEQ only and, unlike gov, leaves the display
    /// strings as received.
    /// </summary>
    public StoreProductInfo gow(int productSeq) {
      StoreProductInfo found = null;
      foreach (var product in eventPopupProducts) {
        if (product.PRODUCT_SEQ == productSeq) {
          found = product;
          break;
        }
      }

      return found;
    }

    public StoreProductInfo D(int index) {
      index--;

      StoreProductInfo product = this.goldProducts.Count > index ? this.goldProducts[index] : null;
      if (product != null) {
        product.PAYMENT_DP_VALUE = product.PAYMENT_DP_VALUE.Replace("[PAYMENT_VALUE]", string.Format("{0:#,0}", product.PAYMENT_VALUE));
        product.PRODUCT_DP_NAME = product.PRODUCT_DP_NAME.Replace("[PRODUCT_VALUE]", string.Format("{0:#,0}", product.PRODUCT_VALUE));
      }

      return product;
    }

    public StoreProductInfo E(int index) {
      index--;

      StoreProductInfo product = this.ticketProducts.Count > index ? this.ticketProducts[index] : null;
      if (product != null) {
        product.PAYMENT_DP_VALUE = product.PAYMENT_DP_VALUE.Replace("[PAYMENT_VALUE]", string.Format("{0:#,0}", product.PAYMENT_VALUE));
        product.PRODUCT_DP_NAME = product.PRODUCT_DP_NAME.Replace("[PRODUCT_VALUE]", string.Format("{0:#,0}", product.PRODUCT_VALUE));
      }

      return product;
    }

    public StoreProductInfo G(int index) {
      index--;

      StoreProductInfo product = this.leagueTicketProducts.Count > index ? this.leagueTicketProducts[index] : null;
      if (product != null) {
        product.PAYMENT_DP_VALUE = product.PAYMENT_DP_VALUE.Replace("[PAYMENT_VALUE]", string.Format("{0:#,0}", product.PAYMENT_VALUE));
        product.PRODUCT_DP_NAME = product.PRODUCT_DP_NAME.Replace("[PRODUCT_VALUE]", string.Format("{0:#,0}", product.PRODUCT_VALUE));
      }

      return product;
    }

    /// <summary>
    /// Line 유저 설정
    /// </summary>
    public void B(bool sendLineMessage, Action<VLB> callback) {
      QP request = new QP("user_resource/set_send_line_message");
      request.C("send_line_message", sendLineMessage ? "Y" : "N");
      request.C(callback, null);
    }

    public void C(bool showPhoto, Action<VLB> callback) {
      QP request = new QP("user_resource/set_show_photo");
      request.C("is_show_photo", showPhoto ? "Y" : "N");
      request.C(callback, null);
    }

    private VLB ParseSetting(string response) {
      VLB result = JsonMapper.ToObject<VLB>(response);
      return result;
    }

    public void B(bool value) {
      this.optionFlag = value;
    }

    public bool gmt() {
      return this.optionFlag;
    }

    /// <summary>
    /// Sends the two values; the reply is only written to the log.
    /// </summary>
    public void S(string cd, string acsd) {
      QP request = new QP("user_resource/client_hash");
      request.C("cd", cd);
      request.C("acsd", acsd);
      request.B(new YO.VO(this.OnClientHash), null);
    }

    private void OnClientHash(string response) {
      GameLog.Print("cbClientHash // data : " + response);
    }

    /// <summary>
    /// Chooses between an incremental download through G when essenceLastAt is known and a full
    /// download otherwise; both replies go through BB.
    /// </summary>
    public void U() {
      if (!string.IsNullOrEmpty(this.essenceLastAt)) {
        this.G(new Action<VLB>(delegate (VLB a) {
        }));
        return;
      }

      QP request = new QP("user_resource/essence_list");
      request.B(new YO.VO(this.BB), null);
    }

    /// <summary>
    /// Sends last_at and reports RESULT = true to the callback after BB has merged the reply,
    /// without inspecting the response.
    /// </summary>
    public void G(Action<VLB> callback) {
      QP request = new QP("user_resource/essence_list");
      request.C("last_at", this.essenceLastAt);
      request.B(new YO.VO(delegate (string a) {
        this.BB(a);
        VLB result = new VLB();
        result.RESULT = true;
        callback(result);
      }), null);
    }

    /// <summary>
    /// The first reply builds both the list and the map. Later replies are merged by ESSENCE_IDX,
    /// so entries missing from an incremental reply keep their old values; the list is then rebuilt
    /// from the map in its enumeration order. WBB.C is sent in both cases.
    /// </summary>
    public void BB(string response) {
      if (this.essenceList == null) {
        this.essenceList = JsonMapper.ToObject<List<UserEssence>>(response);
        this.essences = new Dictionary<int, UserEssence>();
        foreach (var essence in this.essenceList) {
          this.essences[essence.ESSENCE_IDX] = essence;
        }
      }
      else {

        List<UserEssence> updated = JsonMapper.ToObject<List<UserEssence>>(response);
        foreach (UserEssence essence in updated) {
          this.essences[essence.ESSENCE_IDX] = essence;
        }

        updated = new List<UserEssence>();
        foreach (KeyValuePair<int, UserEssence> pair in this.essences) {
          updated.Add(pair.Value);
        }
        this.essenceList = updated;
      }
      this.Notify(MEB.WBB.C);
    }

    /// <summary>
    /// Applies one local essence change the same way a merged reply would, including the WBB.C
    /// notification.
    /// </summary>
    public void B(UserEssence essence) {
      this.essences[essence.ESSENCE_IDX] = essence;

      List<UserEssence> list = new List<UserEssence>();
      foreach (var pair in this.essences) {
        list.Add(pair.Value);
      }
      this.essenceList = list;
      this.Notify(MEB.WBB.C);
    }

    private void RequestCurrentEssence() {
      QP request = new QP("unit/current");
      request.B(new YO.VO(this.OnEssenceLastAt), null);
    }

    private void OnEssenceLastAt(string response) {
      VLB result = JsonMapper.ToObject<VLB>(response);
      this.essenceLastAt = result.RESULT_MSG;
    }

    /// <summary>
    /// Count of one essence, or 0 when it is unknown; like goq and goy it needs essences to be
    /// loaded.
    /// </summary>
    public int gox(int essenceIdx) {
      if (essences.ContainsKey(essenceIdx)) {
        return essences[essenceIdx].CNT;
      }
      return 0;
    }

    public List<UserEssence> gmu() {
      return this.essenceList;
    }

    public UserEssence goq(int essenceIdx) {
      if (essences.ContainsKey(essenceIdx)) {
        return essences[essenceIdx];
      }
      return null;
    }

    /// <summary>
    /// Unlike goq, an unknown index returns a new zero-count essence that is not stored in the map.
    /// </summary>
    public UserEssence goy(int essenceIdx) {
      if (essences.ContainsKey(essenceIdx)) {
        return essences[essenceIdx];
      }
      return new UserEssence {ESSENCE_IDX = essenceIdx};
    }
    public UserEssence gmv() {
      return goy(32);
    }

    /// <summary>
    /// Adds the counts of essences 31, 30, 29 and 28, treating missing ones as 0 through goy.
    /// </summary>
    public int gob() {
      UserEssence first = goy(31);
      UserEssence second = goy(30);
      UserEssence third = goy(29);
      UserEssence fourth = goy(28);
      return first.CNT + second.CNT + third.CNT + fourth.CNT;
    }

    public List<UserEssence> gnt() {
      List<UserEssence> result = new List<UserEssence>();

      UserEssence first = goq(31);
      UserEssence second = goq(30);
      UserEssence third = goq(29);
      UserEssence fourth = goq(28);

      if (first == null) {
        first = new UserEssence();
        first.ESSENCE_IDX = 31;
        first.CNT = 0;
      }

      if (second == null) {
        second = new UserEssence();
        second.ESSENCE_IDX = 30;
        second.CNT = 0;
      }

      if (third == null) {
        third = new UserEssence();
        third.ESSENCE_IDX = 29;
        third.CNT = 0;
      }

      if (fourth == null) {
        fourth = new UserEssence();
        fourth.ESSENCE_IDX = 28;
        fourth.CNT = 0;
      }

      result.Add(first);
      result.Add(second);
      result.Add(third);
      result.Add(fourth);

      return result;
    }

    /// <summary>
    /// The value is ignored; the call only broadcasts WBB.N.
    /// </summary>
    public void goz(int value) {
      this.Notify(MEB.WBB.N);
    }

    /// <summary>
    /// Sums POWER over the unit list returned by the battle manager's gmd.
    /// </summary>
    public int god() {
      int total = 0;
      List<global::UnitInfo> units = global::MainDataManager.GetBattleManager().gmd();
      foreach (var unit in units) {
        total += unit.POWER;
      }
      return total;
    }

    /// <summary>
    /// target_user_seq is sent only when positive; 0 or a negative number leaves it out.
    /// </summary>
    public void C(long targetUserSeq, Action<VLB> callback) {
      QP request = new QP("user_resource/get_team_power");

      if (targetUserSeq > 0) {
        request.B("target_user_seq", targetUserSeq);
      }
      request.C(callback, null);
    }

    public void W() {
      QP request = new QP("user_resource/update_withdraw_at");
      request.B(new YO.VO(this.OnWithdrawn), null);
    }

    /// <summary>
    /// Shows a completion or failure message depending on RESULT, and either way the alert's
    /// confirm callback quits the application.
    /// </summary>
    private void OnWithdrawn(string response) {

      VLB result = JsonMapper.ToObject<VLB>(response);
      string message = null;
      if (result.RESULT) {
        message = MR.B("계정 삭제를 완료하였습니다.\n앱을 다시 실행해 주세요.");
      }
      else {
        message = MR.B("프로세스 처리 중 오류가 발생했습니다.\n앱을 다시 실행해 주세요.");
      }

      global::MainViewController.AlertError(message, new global::MainViewController.confirmCallBack(global::MainDataManager.QuitApplication), 0f);
    }

    public void DB(string flow) {
      this.pendingFlow = flow;
    }

    public string gmw() {
      return this.pendingFlow;
    }

    public string gnu() {
      return this.savedText;
    }

    public void EB(string text) {
      this.savedText = text;
    }

    private void OnMarkets(string response) {
      this.markets = JsonMapper.ToObject<Dictionary<string, MarketInfo>>(response);
    }

    /// <summary>
    /// Reuses the cached market until its LocalResetTime has passed; after that it calls the equip
    /// char manager's J and loads the market again. The lookup needs the market type in markets,
    /// filled by OnMarkets.
    /// </summary>
    public void B(string marketType, Action<List<MarketProductInfo>> callback) {

      if (System.DateTime.Now < this.markets[marketType].ResetTime.LocalResetTime) {
        this.BuildMarketList(this.markets[marketType], callback);
        return;
      }
      global::MainDataManager.GetEquipCharManager().J();
      QP request = new QP("market/load_user_market");
      request.C("market_type", marketType);
      request.B(new YO.VO(delegate(string a) {
        this.markets[marketType] = JsonMapper.ToObject<MarketInfo>(a);
        this.BuildMarketList(this.markets[marketType], callback);
      }), null);
    }

    /// <summary>
    /// Walks the id and sold-flag arrays in parallel: ids [5, 0, 9] with flags ["N", "N", "Y"]
    /// yield product 5 unsold and product 9 sold, if the stage manager knows both. Id 0 and unknown
    /// products are skipped.
    /// </summary>
    private void BuildMarketList(MarketInfo market, Action<List<MarketProductInfo>> callback) {
      List<MarketProductInfo> result = new List<MarketProductInfo>();
      for (int i = 0; i < market.PRODUCT_IDX_ARR.Count; i++) {

        int productIdx = market.PRODUCT_IDX_ARR[i];
        if (productIdx != 0) {
          MarketProductInfo product = global::MainDataManager.GetStageManager().gih(market.MARKET_TYPE, productIdx);
          if (product != null) {
            product.IS_SOLD = market.PRODUCT_SOLD_YN_ARR[i] == "Y";
            result.Add(product);
          }
        }
      }
      callback(result);
    }

    /// <summary>
    /// Replaces the cached market with the refreshed one, builds the list for the callback and then
    /// re-reads resources.
    /// </summary>
    public void C(string marketType, Action<List<MarketProductInfo>> callback) {
      QP request = new QP("market/refresh_user_market");
      request.C("market_type", marketType);
      request.B(new YO.VO(delegate(string a) {
        this.markets[marketType] = JsonMapper.ToObject<MarketInfo>(a);
        this.BuildMarketList(this.markets[marketType], callback);
        this.B(MEB.VBB.C);
      }), null);
    }

    public MarketInfo gnq(string marketType) {
      if (this.markets != null) {
        if (this.markets.ContainsKey(marketType)) {
          return this.markets[marketType];
        }
      }
      return null;
    }

    public void B(string marketType, int productIdx, Action<VLB> callback) {

      QP request = new QP("market/purchase_market_product");
      request.C("market_type", marketType);
      request.B("product_idx", productIdx);
      request.B(new Action<VLB>(delegate(VLB a) {
        this.OnMarketPurchase(a, marketType, productIdx, callback);
      }), null);
    }

    /// <summary>
    /// On success the first slot holding the product is marked sold in the cached market, resources
    /// are re-read and the collection named by SELL_TYPE is reloaded; a failure shows an alert. The
    /// callback runs in both cases, last.
    /// </summary>
    private void OnMarketPurchase(VLB result, string marketType, int productIdx, Action<VLB> callback) {

      if (result.RESULT) {

        if (this.markets.ContainsKey(marketType)) {
          MarketInfo market = this.markets[marketType];

          // Scans MarketInfo.MAX_ITEM_COUNT slots rather than the array length, so PRODUCT_IDX_ARR
          // must hold at least that many entries.
          for (int i = 0; i < MarketInfo.MAX_ITEM_COUNT; i++) {
            if (market.PRODUCT_IDX_ARR[i] == productIdx) {
              market.PRODUCT_SOLD_YN_ARR[i] = "Y";
              break;
            }
          }
          this.B(MEB.VBB.C);

          MarketProductInfo product = global::MainDataManager.GetStageManager().gih(marketType, productIdx);
          switch (product.SELL_TYPE) {
            case "ESSENCE":
              this.U();
              break;
            case "ITEM":
              global::MainDataManager.GetBattleManager().B(TBB.GZ.E);
              break;
            case "ACCESSORY":
              global::MainDataManager.GetBattleManager().B(TBB.GZ.G);
              break;
            case "HERO":
              global::MainDataManager.GetBattleManager().B(TBB.GZ.B);
              break;
            default:
              break;
          }
        }
      }
      else {
        UnityEngine.GameObject.Find("00_Common").GetComponent<global::MainViewController>().alert(MR.B("상품 구매 중 오류가 발생하였습니다. 잠시 후 다시 시도해주세요."));
      }

      callback(result);
    }

    /// <summary>
    /// True when any slot of the cached market maps to a product with this SELL_TYPE and SELL_IDX;
    /// an uncached market type returns false.
    /// </summary>
    public bool B(string marketType, string sellType, int sellIdx) {
      bool found = false;

      if (!this.markets.ContainsKey(marketType)) {
        return false;
      }

      for (int i = 0; i < MarketInfo.MAX_ITEM_COUNT; i++) {
        int productIdx = this.markets[marketType].PRODUCT_IDX_ARR[i];
        MarketProductInfo product = global::MainDataManager.GetStageManager().gih(marketType, productIdx);
        if (product != null) {
          if (product.SELL_TYPE == sellType && product.SELL_IDX == sellIdx) {
            found = true;
            break;
          }
        }
      }

      return found;
    }

    public void GB(string marketType) {
      if (this.markets.ContainsKey(marketType)) {
        this.markets[marketType].IS_NEW = false;
      }
    }

    private void EnsureExchangeEntry(string resourceType) {
      if (this.exchangeNeedsRefresh == null) {
        this.exchangeNeedsRefresh = new Dictionary<string, bool>();
      }

      if (!this.exchangeNeedsRefresh.ContainsKey(resourceType)) {
        this.exchangeNeedsRefresh[resourceType] = true;
      }
    }

    /// <summary>
    /// Serves exchange info from cache only when the type no longer needs a refresh, a cached
    /// object exists and OR.gbt on its RESET_AT gives no positive seconds; otherwise it fetches.
    /// The first call for any type fetches, because EnsureExchangeEntry starts it as needing
    /// refresh.
    /// </summary>
    public void B(string resourceType, Action<ResourceChargeInfo> callback) {
      this.EnsureExchangeEntry(resourceType);

      ResourceChargeInfo cached = null;
      if (resourceType == "TICKET") {
        cached = this.ticketExchange;
      }
      if (resourceType == "L_TICKET") {
        cached = this.leagueTicketExchange;
      }
      if (resourceType == "GOLD") {
        cached = this.goldExchange;
      }
      if (!this.exchangeNeedsRefresh[resourceType] && cached != null) {
        if (OR.gbt(cached.RESET_AT).TotalSeconds > 0) {
          this.RequestExchangeInfo(resourceType, callback);
        }
        else {
          callback(cached);
        }
      }
      else {
        this.RequestExchangeInfo(resourceType, callback);
      }
    }

    private void RequestExchangeInfo(string resourceType, Action<ResourceChargeInfo> callback) {

      QP request = new QP("user_resource/get_resource_exchange_info");
      request.C("resource_type", resourceType);
      request.B(new YO.VO(delegate(string a) {
        ResourceChargeInfo exchange = JsonMapper.ToObject<ResourceChargeInfo>(a);
        // A reply with an empty RESOURCE_TYPE leaves the refresh flag set, so the next B(string,
        // Action) asks the server again; the reply is still cached and passed on.
        if (exchange.RESOURCE_TYPE != string.Empty) {
          this.exchangeNeedsRefresh[resourceType] = false;
        }
        if (resourceType == "TICKET") {
          this.ticketExchange = exchange;
        }
        if (resourceType == "L_TICKET") {
          this.leagueTicketExchange = exchange;
        }
        if (resourceType == "GOLD") {
          this.goldExchange = exchange;
        }
        callback(exchange);
      }), null);
    }

    /// <summary>
    /// Returns without a request and without calling the callback when the info has no type or a
    /// zero value. A successful exchange marks that type for refresh and re-reads resources before
    /// the callback runs.
    /// </summary>
    public void B(ResourceChargeInfo exchange, Action<VLB> callback) {

      if (exchange.RESOURCE_TYPE == string.Empty || exchange.RESOURCE_VALUE == 0) {
        return;
      }

      QP request = new QP("user_resource/exchange_resource");
      request.C("resource_type", exchange.RESOURCE_TYPE);
      request.B(new YO.VO(delegate(string a) {
        VLB result = JsonMapper.ToObject<VLB>(a);
        if (result.RESULT) {
          this.exchangeNeedsRefresh[exchange.RESOURCE_TYPE] = true;
          this.B(MEB.VBB.C);
        }
        callback(result);
      }), null);
    }

    public void B(string productType, Action<List<MMB>> callback) {
      QP request = new QP("store/payment_gem_list");
      request.C("product_type", productType);
      request.C("channel", "LINE");
      request.C("route", "AOS");
      request.B(new YO.VO(delegate(string a) {
        List<MMB> list = JsonMapper.ToObject<List<MMB>>(a);
        callback(list);
      }), null);
    }

    /// <summary>
    /// Caches the package list for gmx before handing it to the callback.
    /// </summary>
    public void B(Action<List<MMB>> callback) {
      QP request = new QP("store/package_list");
      request.C("channel", "LINE");
      request.C("route", "AOS");
      request.B(new YO.VO(delegate(string a) {
        this.packages = JsonMapper.ToObject<List<MMB>>(a);
        callback(this.packages);
      }), null);
    }

    public List<MMB> gmx() {

      return this.packages;
    }

    public void C(int productSeq, Action<VLB> callback) {
      QP request = new QP("store/payment_gem");
      request.B("product_seq", productSeq);
      request.B(new YO.VO(delegate(string a) {
        VLB result = JsonMapper.ToObject<VLB>(a);
        callback(result);
      }), null);
    }
    public void IB(string code) {
      this.savedCode = code;
    }

    public string goc() {
      string code = this.savedCode;

      return code;
    }

    public void gpa(int index) {
      this.selectedIndex = index;
    }

    public int goh() {
      return this.selectedIndex;
    }

    public void H(Action<VLB> callback) {
      QP request = new QP("unit/reset_infinite");
      request.C(callback, null);
    }

    /// <summary>
    /// Rebuilds tryCounts from scratch; an empty reply sets questState back to None so the next gou
    /// call requests again, while a non-empty one marks it Loaded.
    /// </summary>
    private void OnTryCounts(string response) {
      List<TryCountResult> list = JsonMapper.ToObject<List<TryCountResult>>(response);
      this.tryCounts.Clear();
      foreach (var entry in list) {
        this.tryCounts[entry.KeyName] = entry;
      }

      this.questState = list.Count > 0 ? LoadState.Loaded : LoadState.None;
      this.Notify(MEB.WBB.I);
    }

    /// <summary>
    /// Parses and stores the quest, which sends WBB.J, then reports RESULT = true to the callback.
    /// </summary>
    public void I(Action<VLB> callback) {
      QP request = new QP("quest/user_quest");
      request.B(new YO.VO(delegate(string a) {
        this.OnQuest(a);
        VLB result = new VLB();
        result.RESULT = true;
        callback(result);
      }), null);
    }

    private void OnQuest(string response) {
      this.quest = JsonMapper.ToObject<UserQuest>(response);
      this.Notify(MEB.WBB.J);
    }

    /// <summary>
    /// Reloads the quest, and only when the state is "DONE" records the one-shot result and sends
    /// WBB.K after the reload.
    /// </summary>
    public void LB(string state) {
      this.I(delegate(VLB a) {
        if (state == "DONE") {
          this.questResult = "DONE";
          this.Notify(MEB.WBB.K);
        }
      });
    }

    public string goe() {
      string result = this.questResult;
      this.questResult = string.Empty;
      return result;
    }

    public UserQuest gmy() {
      return this.quest;
    }

    public void J(Action<VLB> callback) {
      QP request = new QP("quest/check_quest_condition");
      request.B(callback, null);
    }

    public void D(string checkType, Action<VLB> callback) {
      QP request = new QP("quest/check_quest_condition");
      request.C("check_type", checkType);
      request.B(callback, null);
    }

    /// <summary>
    /// After leaving the tutorial the quest is reloaded through LB with an empty state, so no
    /// "DONE" result is recorded.
    /// </summary>
    public void X() {
      QP request = new QP("quest/exit_quest_tutorial");
      request.B(new Action<VLB>(delegate(VLB a) {
        this.LB(string.Empty);
      }), null);
    }

    /// <summary>
    /// Marks the download as Loading so gou does not start a second request while this one is out.
    /// </summary>
    public void Y() {
      this.questState = LoadState.Loading;

      QP request = new QP("user_resource/get_all_try_cnt_cooltime");
      request.B(new YO.VO(this.OnTryCounts), null);
    }

    /// <summary>
    /// 해당 퀘스트의 퀘스트 정보를 얻어온다.
    /// </summary>
    public TryCountResult gnr(string questKey) {
      return this.gou(questKey, 0);
    }

    /// <summary>
    /// 해당 퀘스트와, order 위치의 퀘스트 정보를 얻어온다.
    /// </summary>
    public TryCountResult gou(string questKey, int order) {

      // Before data is Loaded an empty result is returned; a request is started only from None, so
      // calls during Loading do not pile up requests.
      if (this.questState != LoadState.Loaded) {
        if (this.questState == LoadState.None) {
          this.B(MEB.VBB.H);
        }
        return new TryCountResult();
      }

      // The lookup key is questKey alone for order 0, or questKey plus "_" and the order, so key
      // "X" with order 2 reads "X_2".
      string key = questKey + (order > 0 ? "_" + order : string.Empty);
      if (this.tryCounts.ContainsKey(key)) {
        TryCountResult entry = this.tryCounts[key];

        // Once the entry's reset time has passed, a reload is started and null is returned, which
        // callers must tell apart from the empty result given for unknown keys.
        if (this.IsTryCountReset(entry)) {
          this.B(MEB.VBB.H);
          return null;
        }
        return entry;
      }
      return new TryCountResult();
    }

    public void K(Action<VLB> callback) {
      QP request = new QP("quest/accept_quest");
      request.C(callback, null);
    }

    public void M(Action<VLB> callback) {
      QP request = new QP("quest/reward_quest");
      request.C(callback, null);
    }

    /// <summary>
    /// 리셋 시간이 남아있는지 체크 하여 퀘스트 가능 여부를 리턴
    /// </summary>
    public bool B(TryCountResult entry) {

      // Full attempts block the quest regardless of the cooltime.
      if (entry.TRY_CNT >= entry.MAX_TRY_CNT) {
        return false;
      }

      // A cooltime blocks only when COOLTIME_RESET_DIFF is positive and OR.C still reports
      // positive seconds to COOLTIME_RESET_AT; a zero or negative diff ignores the reset time.
      TimeSpan remaining = OR.C(entry.COOLTIME_RESET_AT);
      return !(entry.COOLTIME_RESET_DIFF > 0 && remaining.TotalSeconds > 0);
    }

    /// <summary>
    /// True when the try count has a positive reset diff and OR.C reports no positive seconds left
    /// to TRY_CNT_RESET_AT; a zero or negative diff means the count is treated as never resetting.
    /// </summary>
    private bool IsTryCountReset(TryCountResult entry) {

      if (entry.TRY_CNT_RESET_DIFF <= 0) {
        return false;
      }

      TimeSpan remaining = OR.C(entry.TRY_CNT_RESET_AT);
      return !(remaining.TotalSeconds > 0);
    }

    public void gpb(int value) {
      this.storedValueA = value;
    }

    public int goj() {
      return this.storedValueA;
    }

    public void H(int value) {
      this.storedValueB = value;
    }

    public int gol() {
      return this.storedValueB;
    }

    public void I(int value) {
      this.storedValueC = value;
    }

    public int gor() {
      return this.storedValueC;
    }

    public void N(Action<VLB> callback) {
      QP request = new QP("user_resource/receive_league_reward");
      request.B(new YO.VO(delegate(string a) {
        VLB result = JsonMapper.ToObject<VLB>(a);
        callback(result);
      }), null);
    }

    public void B(Action<QMB> callback) {
      QP request = new QP("user_resource/continue_attend_reward");
      request.C(callback, null);
    }
    public void B(string eventType, Action<XMB> callback) {
      QP request = new QP("user_resource/get_event_info");
      request.C("event_type", eventType);
      request.C(callback, null);
    }

    public void B(Action<FMB> callback) {
      QP request = new QP("user_resource/get_all_event_info");
      request.C(callback, null);
    }

    // 출첵
    public void B(Action<UserAttendance> callback) {
      QP request = new QP("user_resource/user_attend_event");
      request.C(callback, null);
    }
    // 기간 내 이용권 사용 이벤트
    public void B(Action<UserEventInfo> callback) {
      QP request = new QP("user_resource/user_ticket_use_event");
      request.C(callback, null);
    }

    // 이벤트 카운트 누적
    public void B(string eventType, int nowValue, Action<UserEventInfo> callback) {
      QP request = new QP("user_resource/user_event");
      request.C("event_type", eventType);
      request.B("now_value", nowValue);
      request.C(callback, null);
    }
    
    public void B(string eventType, Action<UserEventInfo> callback) {
      QP request = new QP("user_resource/user_event2");
      request.C("event_type", eventType);
      request.C(callback, null);
    }

    public void B(int playTime, Action<Dictionary<string, bool>> callback) {
      QP request = new QP("user_resource/check_event_received_available");
      request.B("play_time", playTime);
      request.C(callback, null);
    }

    public void B(Action<Dictionary<string, bool>> callback) {
      QP request = new QP("user_resource/check_event_received_available2");
      request.C(callback, null);
    }

    /// <summary>
    /// Sends WBB.S before the callback receives the attendance reply.
    /// </summary>
    public void B(int day, Action<UserAttendance> callback) {
      QP request = new QP("user_resource/get_continue_attend_reward");
      request.B("day", day);
      request.C(new Action<UserAttendance>(delegate(UserAttendance a) {
        this.Notify(MEB.WBB.S);
        callback(a);
      }), null);
    }

    /// <summary>
    /// Resources are re-read and WBB.S sent only when RESULT is true; the callback runs either way.
    /// </summary>
    public void D(int day, Action<VLB> callback) {
      QP request = new QP("user_resource/open_failed_attend");
      request.B("day", day);
      request.C(new Action<VLB>(delegate(VLB a) {
        if (a.RESULT) {
          this.B(MEB.VBB.C);
          this.Notify(MEB.WBB.S);
        }
        callback(a);
      }), null);
    }

    // 골드 교환소
    public void O(Action<VLB> callback) {
      QP request = new QP("user_resource/exchange_gold_event");
      request.C(callback, null);
    }

    /// <summary>
    /// The callback runs before WBB.Q is sent; the event-type overload below follows the same
    /// order.
    /// </summary>
    public void C(int goal, int idx, Action<UserEventInfo> callback) {
      QP request = new QP("user_resource/get_ticket_use_event_reward");
      request.B("goal", goal);
      request.B("idx", idx);
      request.C(new Action<UserEventInfo>(delegate(UserEventInfo a) {
        callback(a);
        this.Notify(MEB.WBB.Q);
      }), null);
    }
    public void C(int goal, int idx, string eventType, Action<UserEventInfo> callback) {
      QP request = new QP("user_resource/get_user_event_reward");
      request.B("goal", goal);
      request.B("idx", idx);
      request.C("event_type", eventType);
      request.C(new Action<UserEventInfo>(delegate(UserEventInfo a) {
        callback(a);
        this.Notify(MEB.WBB.Q);
      }), null);
    }

    public void E(int playTime, Action<VLB> callback) {
      QP request = new QP("user_resource/send_play_time");
      request.B("play_time", playTime);
      request.C(new Action<VLB>(delegate(VLB a) {
      }), null);
    }

    public int got() {
      return this.lastNormalStage;
    }
    public void B(Action<YMB> callback) {
      QP request = new QP("user_resource/get_event_open");
      request.C(callback, null);
    }

    public void E(string userName, Action<VLB> callback) {
      QP request = new QP("user_resource/change_user_name");
      request.C("user_name", userName);
      request.C(callback, null);
    }

    /// <summary>
    /// On success the language is saved to preferences and to the cached login info, which must be
    /// loaded. With reloadResources set, the stage manager reloads first, then the callback runs,
    /// the world map is destroyed and the "Start" level loaded; otherwise, and on failure, the
    /// callback runs at once.
    /// </summary>
    public void B(string langType, Action<VLB> callback, bool reloadResources = true) {
      QP request = new QP("user_resource/set_lang_type");
      request.C("lang_type", langType);
      request.B(new YO.VO(delegate(string a) {
        VLB result = JsonMapper.ToObject<VLB>(a);
        if (result.RESULT) {
          PlayerPrefsUtil.SetString("LANG_TYPE", langType, false, true);
          this.userInfo.LANG_TYPE = langType;
          if (reloadResources) {
            global::MainDataManager.GetStageManager().B(new Action<VLB>(delegate(VLB loaded) {
              callback(result);
              global::WorldmapDisplayController.DestroyWorld();
              global::MainDataManager.LoadLevel("Start");
              GameLog.Print("Load Start");
            }));
          }
          else {
            callback(result);
          }
        }
        else {
          callback(result);
        }
      }), null);
    }

    public void Z() {
      QP request = new QP("stage/user_last_normal_stage");
      request.B(new YO.VO(this.MB), null);
    }

    /// <summary>
    /// The reply must be a plain integer; if int.TryParse fails, lastNormalStage becomes 0.
    /// </summary>
    public void MB(string response) {
      int.TryParse(response, out this.lastNormalStage);
    }

    public void B(string storeType, Action<List<StoreProductInfo>> callback) {
      QP request = new QP("store/product_list");
      request.C("store_type", storeType);
      request.C(callback, null);
    }
    public void B(UserAchievement achievement) {
      this.selectedAchievement = achievement;
    }

    public UserAchievement gmz() {
      return this.selectedAchievement;
    }

    public void P(int level, int time, Action<VLB> callback) {
      QP request = new QP("user_resource/account_levelup_time");
      request.B("level", level);
      request.B("time", time);
      request.C(callback, null);
    }

    /// <summary>
    /// Merges each returned stage into userStages under its own THEME, marks that theme loaded and
    /// sends WBB.D once after the loop, even for an empty reply.
    /// </summary>
    private void OnUserStages(List<UserStageInfo> list) {
      foreach (UserStageInfo stage in list) {
        Dictionary<int, UserStageInfo> stages;
        if (!this.userStages.TryGetValue(stage.THEME, out stages)) {
          stages = new Dictionary<int, UserStageInfo>();
          this.userStages.Add(stage.THEME, stages);
        }
        stages[stage.STAGE] = stage;
        this.loadedThemes[stage.THEME] = true;
      }
      this.Notify(MEB.WBB.D);
    }

    // 성장 화면에서 고른 정수 (ESSENCE_IDX)
    private int selectedEssenceIdx;

    public void setSelectUserEssenceIdx(int essenceIdx) {
      this.selectedEssenceIdx = essenceIdx;
    }

    // 리그 (league): 유저 정보를 누구의 것으로 여는지 (적의 방어팀을 보는 중인지)
    public enum OpenUserType {
      Enemy,
      Enemy_League
    }

    private OpenUserType openType;

    public void setOpenType(OpenUserType type) {
      this.openType = type;
    }

    // 튜토리얼: 소환 화면이 보여 줄 소환 그룹 (튜토리얼이 끝나며 비운다)
    private string currentSummonGroup = string.Empty;

    public void set_current_group(string group) {
      this.currentSummonGroup = group;
    }
  }
}
