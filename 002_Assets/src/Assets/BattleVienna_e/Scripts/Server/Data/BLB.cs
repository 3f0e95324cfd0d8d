using System;
using System.Collections.Generic;

namespace A
{
	/// <summary>
	/// 서버에서 다운로드 받는 데이터를 나타내는 클래스들의 최상위 클래스.
	/// 공통적으로 적용될 로직이 있으면 여기에 추가해 준다. 
	/// </summary>
	public abstract class BLB
	{
	}

	/// <summary>
	/// 서버와 통신을 해서 다운로드를 받는 객체 클래스.
	/// </summary>
	public sealed class CLB : BLB
	{
		/// <summary>
		/// Both members start null and stay so unless filled; check BATTLE_LOG for null before
		/// iterating.
		/// </summary>
		public DLB		        BATTLE_INFO			=	null;
		public List<ELB>	    BATTLE_LOG			=	null;
	}

	/// <summary>
	/// 서버에서 다운로드 받는 객체 클래스.
	/// <para>대부분 XLB로 끝나는 클래스는 서버에 JSON 요청을 해서 데이터를 다운로드 받는데 사용된다.</para>
	/// </summary>
	public sealed class DLB : BLB
	{
		public long				BATTLE_SEQ			=	0L;
		public string			BATTLE_RESULT		=	string.Empty;
		/// <summary>
		/// default(DateTime) is DateTime.MinValue, the value left when no time is assigned;
		/// SHIELD_END_AT, by contrast, is kept as text.
		/// </summary>
		public DateTime			BATTLE_AT			=	default(DateTime);
		public long				BATTLE_USER_SEQ		=	0L;
		public string			REVENGE_YN			=	string.Empty;
		public string			USER_ID				=	string.Empty;
		public string			USER_NAME			=	string.Empty;
		public string			IMG_URL				=	string.Empty;
		public int				HONOR				=	0;
		public int				LEAGUE_IDX			=	0;
		public long				REPLAY_KEY			=	0L;
		public string		    SHIELD_END_AT		=	string.Empty;
		public DateTime			CURRENT_AT			=	default(DateTime);
		public int				LOGIN				=	0;
		public int				ACCOUNT_LV			=	0;
	}

	/// <summary>
	/// 서버에서 다운로드 받는 객체 클래스.
	/// <para>대부분 XLB로 끝나는 클래스는 서버에 JSON 요청을 해서 데이터를 다운로드 받는데 사용된다.</para>
	/// </summary>
	public sealed class ELB : BLB
	{
		public long			    BATTLE_SEQ			=	0L;
		public long			    SEQ					=	0L;
		public long			    USER_SEQ			=	0L;
		public string	     	TYPE				=	string.Empty;
		public string		    KEY					=	string.Empty;
		public string       	CREATE_AT			=	string.Empty;
		public int				VALUE				=	0;
		public int				REL_ID				=	0;
	}

	/// <summary>
	/// 서버에서 다운로드 받는 객체 클래스.
	/// <para>대부분 XLB로 끝나는 클래스는 서버에 JSON 요청을 해서 데이터를 다운로드 받는데 사용된다.</para>
	/// </summary>
	public sealed class FLB : BLB
	{
		public int				EXP					=	0;
		public int				GOLD				=	0;
		public int				BADGE				=	0;
		public int				HONOR				=	0;
		public int				GEM					=	0;
		public int				LEAGUE_COST			=	0;
		public long				UNIT				=	0L;
		/// <summary>
		/// HERO and ITEM start null, not empty, and stay null unless filled.
		/// </summary>
		public List<int>		HERO				=	null;
		public List<int>		ITEM				=	null;
		public MLB				STAGE_REWARD_1		=	null;
		public MLB				STAGE_REWARD_2		=	null;
		public MLB				STAGE_REWARD_3		=	null;
		public bool				OPEN_NEXT_THEME		=	false;
		public bool				REVIEW				=	false;
		public bool				IS_REFRESH_TRY_CNT	=	false;
	}

	/// <summary>
	/// 서버에서 다운로드 받는 객체 클래스.
	/// <para>대부분 XLB로 끝나는 클래스는 서버에 JSON 요청을 해서 데이터를 다운로드 받는데 사용된다.</para>
	/// </summary>
	public sealed class GLB : BLB
	{
		public int				ACCOUNT_EXP			=	0;
		public int				GOLD				=	0;
		public MLB				STAGE_REWARD		=	null;
		public List<MLB>		RAID_BONUS_LIST		=	null;
	}

	/// <summary>
	/// 서버에서 다운로드 받는 객체 클래스.
	/// <para>대부분 XLB로 끝나는 클래스는 서버에 JSON 요청을 해서 데이터를 다운로드 받는데 사용된다.</para>
	/// </summary>
	public sealed class HLB : BLB
	{
		public int				GOLD					=	0;
		public int				GOLD_BONUS				=	0;
		public int				GOLD_CONTINUE			=	0;
		public int				BADGE					=	0;
		public int				A_PT					=	0;
		public int				VICTORY_CNT				=	0;
		public long				HISTORY_LEAGUE_SEQ		=	0L;
		public long				TARGET_HISTORY_LEAGUE_SEQ	=	0L;
		public long             LOGIN_READY_USER_SEQ    =   0L;
	}

	/// <summary>
	/// 서버에서 다운로드 받는 객체 클래스.
	/// <para>대부분 XLB로 끝나는 클래스는 서버에 JSON 요청을 해서 데이터를 다운로드 받는데 사용된다.</para>
	/// </summary>
	public sealed class ILB : BLB
	{
		public int				GOLD					=	0;
		public int				HONOR					=	0;
		public int				GOLD_BONUS				=	0;
		public int				A_BADGE					=	0;
		public int				VICTORY_CNT				=	0;
		public long				HISTORY_ARENA_SEQ		=	0L;
		public long				TARGET_HISTORY_ARENA_SEQ	=	0L;
	}

	/// <summary>
	/// 서버에서 다운로드 받는 객체 클래스.
	/// <para>대부분 XLB로 끝나는 클래스는 서버에 JSON 요청을 해서 데이터를 다운로드 받는데 사용된다.</para>
	/// </summary>
	public sealed class JLB : BLB
	{
		public string				battle_id		=	string.Empty;
		public int				stage			=	0;
		public List<LLB>		user_info		=	null;
		public List<OLB>		rewards			=	null;
		public OLB				reward			=	null;
		/// <summary>
		/// bonus_type has no initializer and starts null, unlike the empty-string defaults around
		/// it.
		/// </summary>
		public string 			bonus_type;
		public string			result			=	string.Empty;
		public int				bonus_value		=	0;
		public int				B_BADGE			=	0;
		/// <summary>
		/// RESULT (bool) and result (string) are separate fields that differ only in letter case.
		/// </summary>
		public bool				RESULT          =   false;
	}

	/// <summary>
	/// 서버에서 다운로드 받는 객체 클래스.
	/// <para>대부분 XLB로 끝나는 클래스는 서버에 JSON 요청을 해서 데이터를 다운로드 받는데 사용된다.</para>
	/// </summary>
	public sealed class KLB : BLB
	{
		public string			RESET_AT			=	string.Empty;
		public int				MAX_KILL			=	0;
		public int				RECEIVED_KILL		=	0;
		public List<int>		REWARD_KEYS			=	null;
	}

	/// <summary>
	/// 서버에서 다운로드 받는 객체 클래스.
	/// <para>대부분 XLB로 끝나는 클래스는 서버에 JSON 요청을 해서 데이터를 다운로드 받는데 사용된다.</para>
	/// </summary>
	public sealed class LLB : BLB
	{
		public long				user_seq		=	0L;
		public int				dice1			=	0;
		public int				dice2			=	0;
	}

	/// <summary>
	/// 서버에서 다운로드 받는 객체 클래스.
	/// <para>대부분 XLB로 끝나는 클래스는 서버에 JSON 요청을 해서 데이터를 다운로드 받는데 사용된다.</para>
	/// </summary>
	public sealed class MLB : BLB
	{
		public int				REWARD_SEQ		=	0;
		public string			REWARD_TYPE		=	string.Empty;
		public int				STAGE_SEQ		=	0;
		public int				GRADE			=	0;
		public int				REWARD_VALUE	=	0;
		public int				REWARD_CNT		=	0;

		/// <summary>
		/// 보상 스프라이트 이름 얻기.
		/// </summary>
		public string B
		{
			get
			{
				// Exact, case-sensitive match on REWARD_TYPE; any other value, including null,
				// falls through to string.Empty.
				if (REWARD_TYPE == "GOLD")
				{
					return "Icon_Money_Gold";
				}
				if (REWARD_TYPE == "TICKET")
				{
					return "Icon_Money_Ticket";
				}
				if (REWARD_TYPE == "L_TICKET")
				{
					return "Icon_Money_LeagueTicket";
				}
				if (REWARD_TYPE == "GEM")
				{
					return "Icon_Money_Crystal";
				}
				if (REWARD_TYPE == "BADGE")
				{
					return "Icon_Money_Badge";
				}
				if (REWARD_TYPE == "A_BADGE")
				{
					return "Icon_Money_Badge_Loot";
				}
				if (REWARD_TYPE == "F_PT")
				{
					return "Icon_FPT";
				}
				return string.Empty;
			}
		}
	}

	/// <summary>
	/// 서버에서 다운로드 받는 객체 클래스.
	/// <para>대부분 XLB로 끝나는 클래스는 서버에 JSON 요청을 해서 데이터를 다운로드 받는데 사용된다.</para>
	/// </summary>
	public sealed class NLB : BLB
	{
		public string			REWARD_TYPE		=	string.Empty;
		public int				REWARD_VALUE	=	0;
		public int				REWARD_CNT		=	0;
		public int				REWARD_RANK		=	0;
		public int				JOB_IDX			=	0;
	}

	/// <summary>
	/// 서버에서 다운로드 받는 객체 클래스.
	/// <para>대부분 XLB로 끝나는 클래스는 서버에 JSON 요청을 해서 데이터를 다운로드 받는데 사용된다.</para>
	/// </summary>
	public sealed class OLB : BLB
	{
		public int				REWARD_SEQ		=	0;
		public int				STAGE			=	0;
		public int				REWARD_RANK		=	0;
		public string			REWARD_TYPE		=	string.Empty;
		public int				REWARD_VALUE	=	0;
		public int				REWARD_CNT		=	0;
	}

	/// <summary>
	/// 서버에서 다운로드 받는 객체 클래스.
	/// <para>대부분 XLB로 끝나는 클래스는 서버에 JSON 요청을 해서 데이터를 다운로드 받는데 사용된다.</para>
	/// </summary>
	public sealed class PLB : BLB
	{
		public bool				RESULT					=	false;

		public long				SEQ						=	0L;
		public long				USER_SEQ				=	0L;
		public long				TARGET_USER_SEQ			=	0L;
		public int				VICTORY_CNT				=	0;
		public int				CONTINUE_GOLD			=	0;
		public int				CONTINUE_TICKET			=	0;
		public int				CONTINUE_GEM			=	0;
		public string			CREATE_AT				=	string.Empty;
		public long				RANKING					=	0L;
		public long				SCORE					=	0L;
		public long				ALL_CNT					=	0L;
		public int				RANKING_PERCENT			=	0;
		public string			SEARCH_TYPE				=	string.Empty;
		public int				D_CNT					=	0;
		public int				V_CNT					=	0;
		public int				TOT_D_CNT				=	0;
		public int				TOT_V_CNT				=	0;
		public int				SEARCH_COST				=	0;
		public int				TRY_CNT					=	0;
		public int				MAX_TRY_CNT				=	0;
		public int				MAX_REWARD_LEFT_SEC		=	0;
		public int				REWARD_LEFT_SEC			=	0;
		public int				BEST_RANK				=	0;
	}

	/// <summary>
	/// 서버에서 다운로드 받는 객체 클래스.
	/// <para>대부분 XLB로 끝나는 클래스는 서버에 JSON 요청을 해서 데이터를 다운로드 받는데 사용된다.</para>
	/// </summary>
	public sealed class QLB : BLB
	{
		public string				RESULT_CODE				=	string.Empty;
		public string				RESULT_MSG				=	string.Empty;
		public string				SESSION_HOST			=	string.Empty;
		public string				SERVER_URL				=	string.Empty;
		public string				HEADER_URL				=	string.Empty;
		public string				RESULT_URL				=	string.Empty;
		public string				GAMEDATA_URL			=	string.Empty;
	}

	/// <summary>
	/// 서버에서 다운로드 받는 객체 클래스.
	/// <para>대부분 XLB로 끝나는 클래스는 서버에 JSON 요청을 해서 데이터를 다운로드 받는데 사용된다.</para>
	/// </summary>
	public sealed class RLB : BLB
	{
		public bool				RESULT					=	false;
		public string			PRODUCT_ID				=	string.Empty;
		public long				TRANSACTION_ID			=	0L;
		public string			PAYMENT_TYPE			=	string.Empty;
		public float			PAYMENT_VALUE			=	0f;
		public int				PRODUCT_VALUE			=	0;
		public long				ITEM_SEQ				=	0L;
		public int				STORE_SEQ				=	0;
	}

	/// <summary>
	/// 서버에서 다운로드 받는 객체 클래스.
	/// <para>대부분 XLB로 끝나는 클래스는 서버에 JSON 요청을 해서 데이터를 다운로드 받는데 사용된다.</para>
	/// </summary>
	public sealed class SLB : BLB
	{
		public int				status				=	0;
		public string			message				=	string.Empty;
	}

	/// <summary>
	/// 서버에서 다운로드 받는 객체 클래스.
	/// <para>대부분 XLB로 끝나는 클래스는 서버에 JSON 요청을 해서 데이터를 다운로드 받는데 사용된다.</para>
	/// </summary>
	public sealed class TLB : BLB
	{
		public bool				RESULT				=	false;
		/// <summary>
		/// USER_ID has no initializer, so it stays null until set.
		/// </summary>
		public string			USER_ID;
	}

	/// <summary>
	/// 서버에서 다운로드 받는 객체 클래스.
	/// <para>대부분 XLB로 끝나는 클래스는 서버에 JSON 요청을 해서 데이터를 다운로드 받는데 사용된다.</para>
	/// </summary>
	public sealed class ULB : BLB
	{
		public string			TYPE				=	string.Empty;
		public int				NOTICE_SEQ			=	0;
		public string			STORE_TYPE			=	string.Empty;
		public int				ORDER_IDX			=	0;
		public string			DP_LOCATION			=	string.Empty;
		public string			START_AT			=	string.Empty;
		public string			END_AT				=	string.Empty;
		public string			DP_TYPE				=	string.Empty;
		public string			PAGE_URL			=	string.Empty;
		public string			LINK				=	string.Empty;
		public int				DP_TERM				=	0;
		public int				DP_TIME				=	0;
		public string			NOTICE				=	string.Empty;
		public string			OP_ID				=	string.Empty;
		public string			C_AT				=	string.Empty;
		public string			U_AT				=	string.Empty;
		public string			DP_YN				=	string.Empty;
		public string			IMG_URL_JA			=	string.Empty;
		public string			IMG_URL_JA_BANNER	=	string.Empty;
		public string			LINK_JA				=	string.Empty;
		public string			LINK_JA_NOTICE_ID	=	string.Empty;
		public string			IMG_URL_EN			=	string.Empty;
		public string			IMG_URL_EN_BANNER	=	string.Empty;
		public string			LINK_EN				=	string.Empty;
		public string			LINK_EN_NOTICE_ID	=	string.Empty;
		public string			IMG_URL_KO			=	string.Empty;
		public string			IMG_URL_KO_BANNER	=	string.Empty;
		public string			LINK_KO				=	string.Empty;
		public string			LINK_KO_NOTICE_ID	=	string.Empty;
		public string			IMG_URL_ZH_TW		=	string.Empty;
		public string			IMG_URL_ZH_TW_BANNER	=	string.Empty;
		public string			LINK_ZH_TW			=	string.Empty;
	    public string			LINK_ZH_TW_NOTICE_ID	=	string.Empty;
		public string			IMG_URL_TH			=	string.Empty;
		public string			IMG_URL_TH_BANNER	=	string.Empty;
		public string			LINK_TH				=	string.Empty;
		public string			LINK_TH_NOTICE_ID	=	string.Empty;

		// TYPE 의 값: 동영상 공지 (배너로 보이지 않는다)
		public const string		MOVIE				=	"MOVIE";
	}

	/// <summary>
	/// 서버에서 다운로드 받는 객체 클래스.
	/// <para>대부분 XLB로 끝나는 클래스는 서버에 JSON 요청을 해서 데이터를 다운로드 받는데 사용된다.</para>
	/// </summary>
	public sealed class VLB : BLB
	{
		public bool				RESULT				=	false;
		public bool				ALERT				=	false;
		public int				INT_VALUE			=	0;
		public long				LONG_VALUE			=	0L;
		public string			RESULT_CODE			=	string.Empty;
		public string			RESULT_MSG			=	string.Empty;
		public string			err					=	string.Empty;
		public string			STRING_VALUE		=	string.Empty;
		public int				TRY_CNT				=	0;
		public int				MAX_TRY_CNT			=	0;
	}

	/// <summary>
	/// 서버에서 다운로드 받는 객체 클래스.
	/// <para>대부분 XLB로 끝나는 클래스는 서버에 JSON 요청을 해서 데이터를 다운로드 받는데 사용된다.</para>
	/// </summary>
	public sealed class WLB : BLB
	{
		public int				SERVER_ID				=	0;
		public string			SERVER_NAME				=	string.Empty;
		public string			SERVER_STATUS			=	string.Empty;
		public string			SERVER_STATUS_WORD		=	string.Empty;
		public int				INTEGRATED_SERVER_ID	=	0;
		public bool				IS_EXIST_USER			=	false;

		/// <summary>
		/// 서버 셀렉터의 서버 이름 텍스트 얻기
		/// </summary>
		/// <param name="i"></param>
		/// <returns></returns>
		public string B( int i )
		{
			// Example: i 3 gives "3. " followed by MR.B(SERVER_NAME), " - " and
			// SERVER_STATUS_WORD; a null part is concatenated as nothing.
			return string.Concat(i, ". ", MR.B(SERVER_NAME), " - ", SERVER_STATUS_WORD);
		}
	}

	/// <summary>
	/// 서버에서 다운로드 받는 객체 클래스.
	/// <para>대부분 XLB로 끝나는 클래스는 서버에 JSON 요청을 해서 데이터를 다운로드 받는데 사용된다.</para>
	/// </summary>
	public sealed class XLB : BLB
	{
		/// <summary>
		/// token and status start null, while error_code starts at 0.
		/// </summary>
		public string			token;
		public int				error_code		=	0;
		public string			status;
	}

	/// <summary>
	/// 서버에서 다운로드 받는 객체 클래스.
	/// <para>대부분 XLB로 끝나는 클래스는 서버에 JSON 요청을 해서 데이터를 다운로드 받는데 사용된다.</para>
	/// </summary>
	public sealed class YLB : BLB
	{
		public bool				RESULT				=	false;
		public string			RESULT_CODE			=	string.Empty;
		public string			QIHOO_ID			=	string.Empty;
		public string			AMOUNT				=	string.Empty;
		public string			PRODUCT_NAME		=	string.Empty;
		public string			PRODUCT_ID			=	string.Empty;
		public string			NOTIFY_URI			=	string.Empty;
		public string			APP_NAME			=	string.Empty;
		public string			APP_USER_NAME		=	string.Empty;
		public string			APP_USER_ID			=	string.Empty;
		public string			APP_ORDER_ID		=	string.Empty;
		public string			APP_EXT1			=	string.Empty;
		public string			APP_EXT2			=	string.Empty;
		public string			ORDER_SEQ			=	string.Empty;
		/// <summary>
		/// EXCHANGE_RATE starts null, while the other strings here start empty.
		/// </summary>
		public string			EXCHANGE_RATE;
	}

    /// <summary>
    /// 서버에서 다운로드 받는 객체 클래스.
    /// <para>대부분 XLB로 끝나는 클래스는 서버에 JSON 요청을 해서 데이터를 다운로드 받는데 사용된다.</para>
    /// </summary>
	public sealed class ZLB : BLB
	{
		public string			error_code			=	string.Empty;
		public string			error_msg			=	string.Empty;
		public string			content				=	string.Empty;
	}

    /// <summary>
	/// 객체 정보용 XML 클래스.
	/// </summary>
	public sealed class AMB : BLB
	{
		public int				EFFECT_IDX				=	0;
		public string			TITLE					=	string.Empty;
		public string			ACTIVE_TYPE				=	string.Empty;
		public int				ACTIVE_RATE				=	0;
		public int				ACTIVE_RATE_LVUP			=	0;
		public float				EFFECT_VALUE			=	0f;
		public float				EFFECT_VALUE_LVUP		=	0f;
		public float				EFFECT_FIX_VALUE		=	0f;
		public float				EFFECT_FIX_VALUE_LVUP	=	0f;
		public int				CONT_TIME				=	0;
		public int				CONT_TIME_LVUP			=	0;
		public int				COOL_TIME				=	0;
		public int				COOL_TIME_LVUP			=	0;
		public string			DESCRIPTION				=	string.Empty;
	}

	/// <summary>
	/// 객체 정보용 XML 클래스.
	/// </summary>
	public sealed class BMB : BLB
	{
		public int				ACCESSORY_IDX			=	0;
		public string			ICON					=	string.Empty;
		public string			NAME					=	string.Empty;
		public int				GRADE					=	0;
		public int				SELL_COST				=	0;
		public int				EFFECT_IDX1				=	0;
		public int				EFFECT_IDX2				=	0;
		public int				EFFECT_IDX3				=	0;
		public string			DESCRIPTION				=	string.Empty;
		public int				MAX_LEVEL				=	0;

		public string B
		{
		    // B and C both pass level 1 along with ACCESSORY_IDX.
		    get { return MainDataManager.GetStageManager().B(ACCESSORY_IDX, 1); }
		}

		public string C
		{
            get { return MainDataManager.GetStageManager().C(ACCESSORY_IDX, 1); }
		}

		public string D
		{
            // Example: ICON "7" gives "Acc_007".
            get { return "Acc_" + PadIconNumber(ICON); }
		}

		public string SPRITE_NAME
		{
            // Alias of D, so both always return the same name.
            get { return D; }
		}

		private string PadIconNumber(string icon)
		{
			// Left-pads with zeros and keeps the last three characters: "7" gives "007", "42"
			// gives "042", "1234" gives "234". A null ICON concatenates as nothing and gives
			// "000".
			string text = "0000" + icon;
			return text.Substring(text.Length - 3);
		}
	}

	/// <summary>
	/// 객체 정보용 XML 클래스.
	/// </summary>
	public sealed class CMB : BLB
	{
		public int				ACHIEVEMENT_IDX			=	0;
		public string			TITLE					=	string.Empty;
		public string			SUB_TITLE				=	string.Empty;
		public int				GOAL					=	0;
		public int				REWARD1_VALUE			=	0;
		public int				REWARD1_CNT				=	0;
		public string			REWARD1_TYPE			=	string.Empty;
		public string			REWARD1_TITLE			=	string.Empty;
		public int				REWARD2_VALUE			=	0;
		public int				REWARD2_CNT				=	0;
		public string			REWARD2_TYPE			=	string.Empty;
		public string			REWARD2_TITLE			=	string.Empty;
		public int				REWARD3_VALUE			=	0;
		public int				REWARD3_CNT				=	0;
		public string			REWARD3_TYPE			=	string.Empty;
		public string			REWARD3_TITLE			=	string.Empty;
		public string			TYPE					=	string.Empty;
		public int				PRE_CONDITION_IDX		=	0;
		public int				ORDER_IDX				=	0;
		public string			GOAL_DP_TYPE			=	string.Empty;
		public string			SUMMARY_KEY				=	string.Empty;
		public string			RESULT_DP_TYPE			=	string.Empty;
	}

	/// <summary>
	/// 객체 정보용 XML 클래스.
	/// </summary>
	public sealed class DMB : BLB
	{
		public int				IDX						=	0;
		public string			MODULE					=	string.Empty;
		public int				CHECK_TYPE				=	0;
	}

	/// <summary>
	/// 객체 정보용 XML 클래스.
	/// </summary>
	public sealed class EMB : BLB
	{
		public string			TYPE					=	string.Empty;
		public int				COUNT					=	0;
	}

	/// <summary>
	/// 객체 정보용 XML 클래스.
	/// </summary>
	public sealed class FMB : BLB
	{
		public string			TICKET_USE				=	string.Empty;
		public string			PLAY_TIME				=	string.Empty;
		public string			GOLD_EXCHANGE			=	string.Empty;
	}

	/// <summary>
	/// 객체 정보용 XML 클래스.
	/// </summary>
	public sealed class GMB : BLB
	{
		public int				SEQ						=	0;
		public string			MONTH					=	string.Empty;
		public int				DAY						=	0;
		public int				ATTEND_IDX				=	0;
		public int				ATTEND_DAY				=	0;
		public string			REWARD_MSG				=	string.Empty;
		public string			REWARD_TYPE				=	string.Empty;
		public int				REWARD_VALUE			=	0;
		public int				REWARD_CNT				=	0;
	}

	/// <summary>
	/// 객체 정보용 XML 클래스.
	/// </summary>
	public sealed class HMB : BLB
	{
		/// <summary>
		/// MAIN and DAY start null and stay so unless filled.
		/// </summary>
		public IMB				MAIN					=	null;
		public List<GMB>		DAY						=	null;
	}

	/// <summary>
	/// 객체 정보용 XML 클래스.
	/// </summary>
	public sealed class IMB : BLB
	{
		/// <summary>
		/// 第几回,フラグ
		/// </summary>
		public int				ATTEND_IDX				=	0;
		/// <summary>
		/// 出席期間
		/// </summary>
		public string			START_AT				=	string.Empty;
		/// <summary>
		/// 出席期間の終わり日
		/// </summary>
		public string			END_AT					=	string.Empty;
		/// <summary>
		/// 出席期間開始日 (タイムスタンプ変換して取得され値)
		/// </summary>
		public long				S_AT					=	0L;
		/// <summary>
		/// 出席期間終了日  (タイムスタンプ変換して取得された値)
		/// </summary>
		public long				E_AT					=	0L;
		/// <summary>
		/// 出席最大期間
		/// </summary>
		public int				MAX_DAY					=	0;
		/// <summary>
		/// 出席イベントイメージimg url(日本)
		/// </summary>
		public string			IMG_URL_JA				=	string.Empty;
		/// <summary>
		/// 出席イベントイメージimg url(英語)
		/// </summary>
		public string			IMG_URL_EN				=	string.Empty;
		/// <summary>
		/// 出席イベントイメージimg url(韓国)
		/// </summary>
		public string			IMG_URL_KO				=	string.Empty;
		/// <summary>
		/// 出席イベントイメージimg url(中国語)
		/// </summary>
		public string			IMG_URL_ZH_TW			=	string.Empty;
		/// <summary>
		/// 出席イベントイメージimg url(タイ語)
		/// </summary>
		public string			IMG_URL_TH				=	string.Empty;

        public string B
        {
            get
            {
                TimeSpan timeSpan = OR.C(E_AT);
                string result = string.Empty;
                // Days win over hours and hours over minutes; e.g. 1 day 5 hours 30 minutes shows
                // only the day and hour values. A span under one minute, or a negative one,
                // returns an empty string.
                if (timeSpan.Days > 0){
                    // The text returned by MR.B must keep the _DAY_, _HOURS_ and _MINS_ tokens, or
                    // the numbers are not inserted.
                    result = MR.B("_DAY_일 _HOURS_시간").Replace("_DAY_", string.Concat(timeSpan.Days)).Replace("_HOURS_", timeSpan.Hours.ToString());
                }else if (timeSpan.Hours > 0){
                    result = MR.B("_HOURS_시간 _MINS_분").Replace("_HOURS_", timeSpan.Hours.ToString()).Replace("_MINS_", string.Concat(timeSpan.Minutes));
                }else if (timeSpan.Minutes > 0){
                    result = MR.B("_MINS_분").Replace("_MINS_", string.Concat(timeSpan.Minutes));
                }else if (timeSpan.Minutes > 0){
                    result = MR.B("_MINS_분").Replace("_MINS_", string.Concat(timeSpan.Minutes));
                }
                return result;
            }
        }
	}

	/// <summary>
	/// 객체 정보용 XML 클래스.
	/// </summary>
	public sealed class JMB : BLB
	{
		public int				AWAKEN_SKILL_IDX		=	0;
		public string			EFFECT_NAME				=	string.Empty;
		public int				COOLDOWN				=	0;
		public string			DESCRIPTION				=	string.Empty;
	}

	/// <summary>
	/// 객체 정보용 XML 클래스.
	/// </summary>
	public sealed class LMB : BLB
	{
		public int BASE_CAMP_IDX;
		public string NAME = string.Empty;
		public string SUMMARY = string.Empty;
		public string DESCRIPTION = string.Empty;
		public string DESCRIPTION2 = string.Empty;
		public string SHORT_DESC = string.Empty;
		/// <summary>
		/// The defaults of 1, and MAX_LEVEL 10, stay in place when the data leaves a field unset.
		/// </summary>
		public int RANK = 1;
		public string SPRITE_NAME = string.Empty;
		public string THUMB_SPRITE_NAME = string.Empty;
		public int BUFF_IDX = 1;
		public int WEIGHT = 1;
		public int BG_INDEX = 1;
		/// <summary>
		/// These colors are static and mutable, so changing one changes it for every LMB.
		/// CURRENT_COLOR and ENABLE_COLOR differ only in alpha, 255 against 128.
		/// </summary>
		public static UnityEngine.Color32 CURRENT_COLOR = new UnityEngine.Color32(255,255, 255, 255);
	    public static UnityEngine.Color32 COOLTIME_COLOR = new UnityEngine.Color32(128, 0, 0, 255);
        public static UnityEngine.Color32 DESTROYED_COLOR = new UnityEngine.Color32(128, 0, 0, 255);
        public static UnityEngine.Color32 ENABLE_COLOR = new UnityEngine.Color32(255, 255, 255, 128);
	    public static UnityEngine.Color32 CURRENT_BG_COLOR = new UnityEngine.Color32(128, 128, 128, 255);
		public static UnityEngine.Color32 COOLTIME_BG_COLOR = new UnityEngine.Color32(128, 128, 128,255);
        public static UnityEngine.Color32 DESTROYED_BG_COLOR = new UnityEngine.Color32(60, 40, 40, 255);
        public static UnityEngine.Color32 ENABLE_BG_COLOR = new UnityEngine.Color32(128, 128, 128, 255);

		public int MAX_LEVEL = 10;
		public string INSTALL_COST_TYPE = string.Empty;
		public string ACTIVATE_COST_TYPE = string.Empty;
		
		/// <summary>
		/// B, C and D format DESCRIPTION, DESCRIPTION2 and SHORT_DESC respectively with the camp
		/// level lv.
		/// </summary>
		public string B(int lv)
		{
			return FormatDescription(this.DESCRIPTION, lv);
		}
		
		public string C(int lv)
		{
			return FormatDescription(this.DESCRIPTION2, lv);
		}
		
		public string D(int lv)
		{
			return FormatDescription(this.SHORT_DESC, lv);
		}
		
		/// <summary>
		/// Replaces every {formula} in desc with the formula's value at camp level lv, written with
		/// one decimal; e.g. a formula that evaluates to 6 becomes "6.0". desc must not be null.
		/// </summary>
		private string FormatDescription(string desc, int lv)
		{
			List<string> placeholders = new List<string>();
			int start = 0;
			// The first pass only collects the braced spans; replacing inside this loop would
			// shift the indices it scans with.
			while (start >= 0)
			{
				start = desc.IndexOf("{", start);
				if (start < 0)
				{
					break;
				}
				// Every "{" needs a later "}". The span runs to the first "}" after it, so braces
				// do not nest.
				int end = desc.IndexOf("}", start) + 1;
				placeholders.Add(desc.Substring(start, end - start));
				start = end;
			}
			// A placeholder that occurs twice is listed twice; the first Replace swaps all copies,
			// so the second finds nothing.
			foreach (string placeholder in placeholders)
			{
				// Strips the braces: "{X}" gives "X".
				string formula = placeholder.Substring(1, placeholder.Length - 2);
				ZEB expression = new ZEB(ZKB.B(), formula);
				expression.B(delegate(string name)
				{
                    // Only CAMPLEVEL, in any letter case, resolves, and it yields the lv captured
                    // from this call; every other name gets null from this resolver.
                    if (name.ToUpper() == "CAMPLEVEL") return new TRB(delegate{ return lv; });
					return null;
				});
				float value = expression.B();
				// F1 formats with the current culture, so the decimal separator may be a comma.
				desc = desc.Replace(placeholder, value.ToString("F1"));
			}
			return desc;
		}
	}
}
