using System;
using System.Collections.Generic;

// The Last Stand 판의 데이터 창구 (표 라이브러리 DataChef 의 GameData.Instance).
// 이 게임에서는 같은 일을 MainDataManager 와 그 관리자들이 한다: 표(영웅, 장비, 장신구)는 StageManager,
// 내 정보는 MEB, 번역은 MR. 여기서는 그쪽으로 넘긴다 (ChatMessageController, FriendSlotController 가 같은 일을 하는 방식 그대로).
namespace DataChef
{
	public sealed class GameData
	{
		private static readonly GameData instance = new GameData();

		// 불러오는 중인 요청을 취소하는 일 (그 요청이 걸어 두고, 결과를 받은 쪽이 불러 지운다)
		public static Action cancelCall;

		public static GameData Instance
		{
			get { return instance; }
		}

		private GameData()
		{
		}

		public string getLocalizeString(string text)
		{
			return A.MR.B(text);
		}

		public UnitInfo GetHeroUnitInfo(int heroIdx)
		{
			return MainDataManager.GetStageManager().ggz(heroIdx);
		}

		public Item GetEquipItem(int itemIdx)
		{
			return MainDataManager.GetStageManager().ghb(itemIdx);
		}

		public A.BMB GetAccessory(int accessoryIdx)
		{
			return MainDataManager.GetStageManager().ghg(accessoryIdx);
		}

		public A.KNB GetHeroData(int heroIdx)
		{
			return MainDataManager.GetStageManager().ghw(heroIdx);
		}

		// VIP 등급의 혜택 (KEY_TYPE_KEY_IDX -> 값), 없는 등급은 null
		public Dictionary<string, A.GradeValueInfo> GetVipInfo(int vipLv)
		{
			return MainDataManager.GetStageManager().ghn(vipLv);
		}

		// VIP 혜택이 붙는 것들 (횟수 제한 표: 이름과 열쇠)
		public List<A.TryLimitInfo> GetVipItemInfoList()
		{
			return MainDataManager.GetStageManager().TryLimits();
		}

		// VIP 등급에 이르는 누적 충전 보석
		public A.GemPriceInfo get_Sea_Level_amount(int vipLv)
		{
			return MainDataManager.GetStageManager().VipPrice(vipLv);
		}

		// 내 로그인 정보
		public A.UserLoginInfo getUserInfo()
		{
			return MainDataManager.GetEquipCharManager().gmq();
		}

		// 다른 사용자의 정보를 받아 callback 으로
		public void getFriendInfo(long userSeq, Action<A.UserLoginInfo> callback)
		{
			MainDataManager.GetEquipCharManager().B(userSeq, delegate(A.UserLoginInfo userInfo) {
				callback(userInfo);
			});
		}

		// 다른 사용자의 방어 팀을 받아 callback 으로
		public void req_setting_Defence_team(long userSeq, Action<List<UnitInfo>> callback)
		{
			MainDataManager.GetLeagueManager().requestGetDefenceTeam(userSeq, delegate(List<UnitInfo> defenceList) {
				callback(defenceList);
			});
		}

		public void setPlayType(string playType)
		{
			MainDataManager.GetLeagueManager().setTeams(playType);
		}

		// 설정 값 (서버가 정하는 "Y"/"N" 같은 값): 이 게임의 정의 관리자(SX)가 가진다
		public string GetSettingData(string key)
		{
			return MainDataManager.GetDefineManager().gik(key);
		}

		// 편지 한 통의 첨부를 받아 callback 으로: 뽑기 결과
		public void rec_attach(long msgSeq, Action<A.RankRewardResult> callback)
		{
			MainDataManager.GetEquipCharManager().B(msgSeq, callback);
		}

		// 편지 한 통의 첨부를 받아 callback 으로: 재화
		public void rec_attach(long msgSeq, Action<A.SMB> callback)
		{
			MainDataManager.GetEquipCharManager().B(msgSeq, new A.MEB.ICB(callback));
		}
	}
}

// 표 라이브러리의 나머지 이름공간 (표 행 DATA, 표 엔진 TableEngine): 그 행들은 이 게임의 클래스(PushMessage,
// A.KNB, A.BMB …)로 이어 두었으므로 여기에는 선언만 둔다.
namespace DATA
{
}

namespace DataChef.TableEngine
{
}
