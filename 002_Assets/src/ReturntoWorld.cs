/*
 * Caches the battle manager in Start. Private B reads the saved stage and theme prefs, passes them
 * to that manager's N, then loads the WorldMap scene.
 */
using A;
using UnityEngine;
using GameCore;

public class ReturntoWorld : MonoBehaviour
{
    TBB campaignChapterIndexData;
    
    void Start()
    {
        campaignChapterIndexData = MainDataManager.GetBattleManager();
    }

    /// <summary>
    /// 마지막으로 클리어했던 스테이지 판단, 완료시 다음 씬으로 이동.
    /// </summary>
    private void B()
    {
        int chapterIndex = PlayerPrefsUtil.GetInt("BATTLE_STAGE");
        int chapterTheme = PlayerPrefsUtil.GetInt("BATTLE_THEME");

        campaignChapterIndexData.N(chapterIndex, chapterTheme);
        MainDataManager.LoadLevel("WorldMap");
    }
}
