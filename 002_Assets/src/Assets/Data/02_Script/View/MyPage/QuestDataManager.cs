// 리뷰를 청할 때인가: 마지막 승리의 답이 리뷰를 청했는가 (REVIEW, A.EU 가 간직한다)
public static class QuestDataManager
{
    public static bool isReviewCheckTime()
    {
        return MainDataManager.GetLeagueManager().isReviewRequested();
    }
}
