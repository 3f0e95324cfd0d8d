/*
 * Maps currency keys such as "GEM" or "GOLD" to an icon sprite, an affordability check against the
 * user's stored amounts, a translated shortage message and a translated currency name. All four
 * methods switch on the same nine keys, so a new currency needs a case in each; an unmatched key
 * yields an empty sprite name, false, or an empty string.
 */
using GameCore;
namespace A
{
	public static class JR
	{
		/// <summary>
		/// Null sprites are ignored; A_BADGE and B_BADGE share the same icon.
		/// </summary>
		public static void B(UISprite spr, string key)
		{
			if (spr == null)
				return;

			string spriteName = string.Empty;

			switch (key)
			{
				case "GEM":
					spriteName = "Icon_Money_Crystal";
					break;
				case "GOLD":
					spriteName = "Icon_Money_Gold";
					break;
				case "TICKET":
					spriteName = "Icon_Money_Ticket";
					break;
				case "L_TICKET":
					spriteName = "Icon_Money_LeagueTicket";
					break;
				case "BADGE":
					spriteName = "Icon_Money_Badge_Loot";
					break;
				case "A_BADGE":
					spriteName = "Icon_Money_Badge";
					break;
                case "B_BADGE":
					spriteName = "Icon_Money_Badge";
					break;
                case "F_PT":
					spriteName = "Icon_FPT";
                	break;
                case "A_PT":
					spriteName = "Icon_MPT";
					break;
			}

			spr.spriteName = spriteName;
		}
		/// <summary>
		/// Returns true when the user's balance for the key is at least value; e.g. GOLD 500 with
		/// value 300 gives true, and an unknown key gives false.
		/// </summary>
		public static bool B(string key, int value)
		{
			// Reads the user info on each call, so the check reflects the balance at call time.
			UserInfo userBasicInfo = MainDataManager.GetEquipCharManager().gmp();
			bool bCheck = false;

			switch (key)
			{
				case "GEM":
					bCheck = userBasicInfo.GEM >= value;
					break;
				case "GOLD":
					bCheck = userBasicInfo.GOLD >= value;
					break;
				case "TICKET":
					bCheck = userBasicInfo.TICKET >= value;
					break;
				case "L_TICKET":
					bCheck = userBasicInfo.L_TICKET >= value;
					break;
				case "BADGE":
					bCheck = userBasicInfo.BADGE >= value;
					break;
				case "A_BADGE":
					bCheck = userBasicInfo.A_BADGE >= value;
					break;
                case "B_BADGE":
					bCheck = userBasicInfo.B_BADGE >= value;
					break;
				case "F_PT":
					bCheck = userBasicInfo.F_PT >= value;
					break;
				case "A_PT":
					bCheck = userBasicInfo.A_PT >= value;
					break;
			}

			return bCheck;
		}

		/// <summary>
		/// Returns the translated not-enough message for the key, meant for when the check above
		/// fails.
		/// </summary>
		public static string B(string key)
		{
			string msg = string.Empty;

			switch (key)
			{
				case "GEM":
					msg = Localizer.Translate("보석이 부족합니다.");
					break;
				case "GOLD":
					msg = Localizer.Translate("골드가 부족합니다.");
					break;
				case "TICKET":
					msg = Localizer.Translate("티켓이 부족합니다.");
					break;
				case "L_TICKET":
					msg = Localizer.Translate("리그티켓이 부족합니다.");
					break;
				case "BADGE":
					msg = Localizer.Translate("대전훈장이 부족합니다.");
					break;
				case "A_BADGE":
					msg = Localizer.Translate("아레나훈장이 부족합니다.");
					break;
                case "B_BADGE":
					msg = Localizer.Translate("보스훈장이 부족합니다.");
					break;
                case "F_PT" :
					msg = Localizer.Translate("우정포인트가 부족합니다.");
					break;
                case "A_PT" :
					msg = Localizer.Translate("회원포인트가 부족합니다.");
					break;
			}

			return msg;
		}

		/// <summary>
		/// Returns the translated display name of the currency.
		/// </summary>
		public static string C(string key)
		{
			string msg = string.Empty;

			switch (key)
			{
				case "GEM":
					msg = Localizer.Translate("보석");
					break;
				case "GOLD":
					msg = Localizer.Translate("골드");
					break;
				case "TICKET":
					msg = Localizer.Translate("티켓");
					break;
				case "L_TICKET":
					msg = Localizer.Translate("리그티켓");
					break;
				case "BADGE":
					msg = Localizer.Translate("대전훈장");
					break;
				case "A_BADGE":
					msg = Localizer.Translate("아레나훈장");
					break;
                case "B_BADGE":
					msg = Localizer.Translate("보스훈장");
					break;
                case "F_PT" :
					msg =  Localizer.Translate("우정포인트");
                    break;

                case "A_PT" :
					msg = Localizer.Translate("회원포인트");
					break;
            }

			return msg;
		}
	}
}
