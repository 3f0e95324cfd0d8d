using System.Collections.Generic;
using A;
using LitJson2;

// 베이스캠프 표 ("base_camp_list": 베이스캠프마다 이름, 배경 번호 BG_INDEX…)
public class BaseCampDataMng
{
	private Dictionary<int, LMB> baseCampsByIdx;

	// 표를 아직 받지 않았으면 받는다
	public void Load()
	{
		if (baseCampsByIdx != null)
		{
			return;
		}
		baseCampsByIdx = new Dictionary<int, LMB>();
		KP loader = new KP();
		loader.C("base_camp_list", OnBaseCampList);
		loader.B(null);
	}

	private void OnBaseCampList(string json)
	{
		foreach (LMB baseCamp in JsonMapper.ToObject<List<LMB>>(json))
		{
			baseCampsByIdx[baseCamp.BASE_CAMP_IDX] = baseCamp;
		}
	}

	// 베이스캠프 표의 한 줄 (없으면 null)
	public LMB GetBaseCampVO(int baseCampIdx)
	{
		LMB baseCamp = null;
		if (baseCampsByIdx != null)
		{
			baseCampsByIdx.TryGetValue(baseCampIdx, out baseCamp);
		}
		return baseCamp;
	}
}
