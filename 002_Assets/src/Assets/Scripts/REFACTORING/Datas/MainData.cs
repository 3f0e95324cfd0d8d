namespace Datas
{
    // 화면이 MainDataManager.AddEvent 로 듣는 일: 서버에서 정보를 다시 받았을 때 (A.MEB 가 알린다)
    public static class MainData
    {
        public const A.MEB.WBB USER_INFO_COMPLETE = A.MEB.WBB.B;        // 재화 (user_resource/resource)
        public const A.MEB.WBB OPEN_LEVEL_COMPLETE = A.MEB.WBB.H;       // 계정 (레벨이 오르면 열리는 것)
        public const A.MEB.WBB TRY_COUNT_RESET_COMPLETE = A.MEB.WBB.I;  // 도전 횟수
        public const A.MEB.WBB QUEST_RESULT_COMPLETE = A.MEB.WBB.J;     // 퀘스트 (quest/user_quest)
        public const string INFINITE_UNITS_COMPLETE = "INFINITE_UNITS_COMPLETE";
    }
}
