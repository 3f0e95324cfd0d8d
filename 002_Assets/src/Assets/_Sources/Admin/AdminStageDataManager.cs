/*
 * Keeps an admin screen's theme list and per-theme stage lists fetched from the server, and sends
 * edited stage positions back. The theme list is requested once, on the first Update. Stage lists
 * are requested per theme on demand and stored three ways: each stage under a theme_stage key,
 * each theme's full list, and a flag marking the theme as received. Lookups return null until the
 * matching response has arrived.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson2;
using A;

public class AdminStageDataManager : MonoBehaviour
{
    public delegate void DataResultHandler(FLB result);
    public delegate void QueryResultHandler(VLB result);
	
	Dictionary<string, StageInfo> stageDictionary = new Dictionary<string, StageInfo>();
	Dictionary<string, bool> isReceivedStageDictionary;
	Dictionary<string, List<StageInfo>> listStageDictionary;

    List<ThemeInfo> themeGroup;


    /// <summary>
    /// Cleared on the first Update, so the theme request is sent only once per component instance.
    /// </summary>
    private bool isFirstRun = true;

	// Use this for initialization
	void Start ()
	{
        listStageDictionary = new Dictionary<string, List<StageInfo>>();

        isReceivedStageDictionary = new Dictionary<string, bool>();
    }
	
	// Update is called once per frame
	void Update ()
	{
        if(isFirstRun == true)
        {
            isFirstRun = false;

            RequestThemeGroup();
        }
	}

    private void RequestThemeGroup()
    {
        QP.C<List<ThemeInfo>>("theme/list", OnGetThemeGroupSuccess, null);
    }

    private void OnGetThemeGroupSuccess(List<ThemeInfo> result)
    {
        // Until this runs, themeGroup stays null, and GetThemeGroup returns null.
        themeGroup = result;
    }

    public void GetStageList(int theme)
    {
        // A theme is skipped only once its response has arrived, since the flag is set in
        // OnStageListReceived and not when the request is sent.
        if(isReceivedStageDictionary.ContainsKey(theme.ToString()) == false)
        {
            RequestStageList(theme.ToString());
        }
    }

    private void RequestStageList(string theme)
    {
		QP IPC09QP = new QP("stage/list");
		IPC09QP.C("theme", theme);

		IPC09QP.B<List<StageInfo>>(delegate(List<StageInfo> result)
        {
            OnStageListReceived(result, theme);
        }, 5, null);
    }

    private void OnStageListReceived(List<StageInfo> result, string theme)
    {
        foreach (StageInfo stageItem in result)
        {
            // Keys combine the stage's own THEME and STAGE fields, so theme 3 stage 12 gives 3_12;
            // a later stage with the same pair overwrites the earlier one.
            stageDictionary[stageItem.THEME + "_" + stageItem.STAGE] = stageItem;
        }

        // The received flag and the full list are keyed by the requested theme string, not by the
        // THEME field of the stages.
        isReceivedStageDictionary[theme] = true;
        listStageDictionary[theme] = result;
    }

    public StageInfo GetStageInfo(int theme, int stage)
    {
        // Builds the same key as OnStageListReceived, so GetStageInfo(3, 12) looks up 3_12 and
        // returns null if that theme has not loaded or lacks the stage.
        if(stageDictionary.ContainsKey(theme + "_" + stage))
        {
            return stageDictionary[theme + "_" + stage];
        }

        return null;
    }

    public List<ThemeInfo> GetThemeGroup()
    {
        return themeGroup;
    }

    public ThemeInfo GetTheme(int theme)
    {
        // Linear scan that returns the first theme with a matching number, or null if none
        // matches.
        foreach(ThemeInfo item in themeGroup)
        {
            if(item.THEME == theme)
            {
                return item;
            }
        }

        return null;
    }

    public void SetStageList(List<StageInfo> data)
    {
        // Each stage becomes a map of three string values, so a STAGE_SEQ of 7 becomes "7"; the
        // whole list is serialized as one JSON array and sent as the data parameter.
        List<Dictionary<string, string>> IPC05ListDictionary = new List<Dictionary<string, string>>();

        foreach (StageInfo stageInfoPostItem in data)
        {
            Dictionary<string, string> IPC01IPI03Dictionary = new Dictionary<string, string>();

            IPC01IPI03Dictionary["STAGE_SEQ"] = stageInfoPostItem.STAGE_SEQ + "";
            IPC01IPI03Dictionary["POSITION_X"] = stageInfoPostItem.POSITION_X + "";
            IPC01IPI03Dictionary["POSITION_Y"] = stageInfoPostItem.POSITION_Y + "";

            IPC05ListDictionary.Add(IPC01IPI03Dictionary);
        }

        string IPC00StringJson = JsonMapper.ToJson(IPC05ListDictionary);

        GameLog.Print(IPC00StringJson);

        SetStagePositionAsync(IPC00StringJson);
    }


    private void SetStagePositionAsync(string IPC01PIXStringArrayListDictionary)
    {
        QP IPC01QP = new QP("admin/update_stage_position");

        IPC01QP.C("data", IPC01PIXStringArrayListDictionary);

        IPC01QP.B(SetStagePositionSuccessCallBack, null);
    }

    /// <summary>
    /// Only logs the server's reply; no local data changes after positions are saved.
    /// </summary>
    private void SetStagePositionSuccessCallBack(string IPC01PIXJson)
    {
        GameLog.Print("BATTLE RESULT : " + IPC01PIXJson);
    }


    /// <summary>
    /// 스테이지 리스트가 로딩되어 있는지 확인 용
    /// </summary>
    /// <param name="theme"></param>
    public bool CheckStageList(int theme)
    {
        // Stays false while a request is pending and turns true only once the response has been
        // stored.
        if(isReceivedStageDictionary.ContainsKey(theme.ToString()))
        {
            return true;
        }
        return false;
    }

    public List<StageInfo> GetStageDatas(int theme)
    {
        // Returns the stored list instance itself, the same object received in
        // OnStageListReceived.
        if (listStageDictionary.ContainsKey(theme.ToString()))
        {
            return listStageDictionary[theme.ToString()];
        }

        return null;
    }
}
