/*
 * Converts job, skill, equipment and talent codes into sprite names and translated labels, and
 * checks whether a unit can move on to one of its next jobs. Skill icon methods prefer the skill's
 * own sprite and fall back to a job-type button sprite when the sprite's atlas lacks it. Job and
 * skill records come from MainDataManager's character manager.
 */
using LitJson2;
using UnityEngine;
using GameCore;

namespace A
{
	public static class KR
	{
		/// <summary>
		/// Ids 1 to 5 and 10 each set a job icon; any other id leaves the current sprite name
		/// untouched.
		/// </summary>
		public static void B(UISprite spr, int jobId)
		{
			if (spr == null)
				return;

			if (jobId == 1)
				spr.spriteName = "Icon_Job_Tanker";
			else if (jobId == 2)
				spr.spriteName = "Icon_Job_Melee";
			else if (jobId == 3)
				spr.spriteName = "Icon_Job_Range";
			else if (jobId == 4)
				spr.spriteName = "Icon_Job_Magic";
			else if (jobId == 5)
				spr.spriteName = "Icon_Job_Healer";
			else if (jobId == 10)
				spr.spriteName = "Icon_Job_Upboy";
		}

		/// <summary>
		/// Looks up the job by code, then its active skill; if the atlas holds the skill's
		/// SPRITE_NAME it is used, otherwise job type 1, 2, 3 or 5 picks a button sprite and every
		/// other type, 4 included, gets the magic one.
		/// </summary>
		public static void C(UISprite spr, int jobCode)
		{
			if (spr == null)
				return;

			var job = MainDataManager.GetCharManager().gey(jobCode);
			var skill = MainDataManager.GetCharManager().B(job.ACTIVE_SKILL_IDX);
			if (spr.atlas.GetSprite(skill.SPRITE_NAME) != null)
			{
				spr.spriteName = skill.SPRITE_NAME;
			}
			else
			{
				var spriteName = "Button_JobSkill_Magic";
				switch (job.JOB_TYPE)
				{
					case 2:
						spriteName = "Button_JobSkill_Melee";
						break;
					case 1:
						spriteName = "Button_JobSkill_Tanker";
						break;
					case 5:
						spriteName = "Button_JobSkill_Healer";
						break;
					case 3:
						spriteName = "Button_JobSkill_Range";
						break;
				}

				spr.spriteName = spriteName;
			}
		}

		/// <summary>
		/// Same fallback as C, but the skill and job type are passed in, so no lookup happens.
		/// </summary>
		public static void B(UISprite spr, XNB skill, int jobType)
		{
			if (spr == null)
				return;

			if (spr.atlas.GetSprite(skill.SPRITE_NAME) != null)
			{
				spr.spriteName = skill.SPRITE_NAME;
			}
			else
			{
				var spriteName = "Button_JobSkill_Magic";
				switch (jobType)
				{
				case 2:
					spriteName = "Button_JobSkill_Melee";
					break;
				case 1:
					spriteName = "Button_JobSkill_Tanker";
					break;
				case 5:
					spriteName = "Button_JobSkill_Healer";
					break;
				case 3:
					spriteName = "Button_JobSkill_Range";
					break;
				}

				spr.spriteName = spriteName;
			}
		}

		/// <summary>
		/// Same as C but uses the job's passive skill.
		/// </summary>
		public static void D(UISprite spr, int jobCode)
		{
			if (spr == null)
				return;

			var job = MainDataManager.GetCharManager().gey(jobCode);
			var skill = MainDataManager.GetCharManager().C(job.PASSIVE_SKILL_IDX);
			if (spr.atlas.GetSprite(skill.SPRITE_NAME) != null)
			{
				spr.spriteName = skill.SPRITE_NAME;
			}
			else
			{
				var spriteName = "Button_JobSkill_Magic";
				switch (job.JOB_TYPE)
				{
					case 2:
						spriteName = "Button_JobSkill_Melee";
						break;
					case 1:
						spriteName = "Button_JobSkill_Tanker";
						break;
					case 5:
						spriteName = "Button_JobSkill_Healer";
						break;
					case 3:
						spriteName = "Button_JobSkill_Range";
						break;
				}

				spr.spriteName = spriteName;
			}
		}

		/// <summary>
		/// Sets the skill's sprite name without checking the atlas.
		/// </summary>
		public static void B(UISprite spr, XNB skill)
		{
			if (spr == null)
				return;

			spr.spriteName = skill.SPRITE_NAME;
		}

		/// <summary>
		/// Returns the translated job type name for types 1 to 5, or null for any other type.
		/// </summary>
		public static string B(int type)
		{
			string msg = null;

			switch (type)
			{
				case 1:
					msg = Localizer.Translate("방어");
					break;
				case 2:
					msg = Localizer.Translate("타격");
					break;
				case 3:
					msg = Localizer.Translate("원거리");
					break;
				case 4:
					msg = Localizer.Translate("마법");
					break;
				case 5:
					msg = Localizer.Translate("회복");
					break;
			}

			return msg;
		}

		/// <summary>
		/// Builds an equipment label: the type's translated family name, then a space and the kind
		/// name for kinds 1 to 4; kinds 5 and 6 replace the whole label. E.g. type 2, kind 1 gives
		/// "타격계열" translated, a space, then "무기" translated. An unknown type with kind 1 to 4 gives
		/// a label starting with a space, since C# concatenates null as empty.
		/// </summary>
		public static string B(int type, int kind)
		{
			string msg = null;

			switch (type)
			{
				case 1:
					msg = Localizer.Translate("방어계열");
					break;
				case 2:
					msg = Localizer.Translate("타격계열");
					break;
				case 3:
					msg = Localizer.Translate("원거리계열");
					break;
				case 4:
					msg = Localizer.Translate("마법계열");
					break;
				case 5:
					msg = Localizer.Translate("회복계열");
					break;
			}

			switch (kind)
			{
				case 1:
					msg += " " + Localizer.Translate("무기");
					break;
				case 2:
					msg += " " + Localizer.Translate("갑옷");
					break;
				case 3:
					msg += " " + Localizer.Translate("신발");
					break;
				case 4:
					msg += " " + Localizer.Translate("투구");
					break;
				case 5:
					msg = Localizer.Translate("장신구");
					break;
				case 6:
					msg = Localizer.Translate("영웅장비");
					break;
			}

			return msg;
		}

		/// <summary>
		/// Returns only the family name part of the two-argument B, or null for other types.
		/// </summary>
		public static string C(int type)
		{
			string msg = null;

			switch (type)
			{
				case 1:
					msg = Localizer.Translate("방어계열");
					break;
				case 2:
					msg = Localizer.Translate("타격계열");
					break;
				case 3:
					msg = Localizer.Translate("원거리계열");
					break;
				case 4:
					msg = Localizer.Translate("마법계열");
					break;
				case 5:
					msg = Localizer.Translate("회복계열");
					break;
			}

			return msg;
		}

		/// <summary>
		/// Loads the talent before checking the code; code 0 hides spr_1, any other code shows it
		/// with the talent's SPRITE_1_NAME. spr_2 is never drawn: a non-null value only writes a
		/// log line.
		/// </summary>
		public static void B(UISprite spr_1, UISprite spr_2, int talentCode)
		{
			var talentInfo = MainDataManager.GetSpecialCharManager().B(talentCode);

			if (talentCode == 0)
			{
				spr_1.gameObject.SetActive(false);
			}
			else
			{
				spr_1.gameObject.SetActive(true);
				spr_1.spriteName = talentInfo.SPRITE_1_NAME;
			}

			if (spr_2 != null)
			{
				GameLog.Print("탈렌트 요기 나오면 안댐");
			}
		}

		/// <summary>
		/// Returns true as soon as any existing next job has its rank and level requirements met by
		/// the unit; null next jobs are skipped.
		/// </summary>
		public static bool B(UnitInfo unit)
		{
			var nextJob_1 = MainDataManager.GetCharManager().gey(unit.JOB.NEXT_JOB_1);
			var nextJob_2 = MainDataManager.GetCharManager().gey(unit.JOB.NEXT_JOB_2);
			var nextJob_3 = MainDataManager.GetCharManager().gey(unit.JOB.NEXT_JOB_3);

			if (nextJob_1 != null)
			{
				if (nextJob_1.REQUIRE_HERO_RANK <= unit.RANK)
				{
					if (nextJob_1.REQUIRE_HERO_LEVEL <= unit.LEVEL)
					{
						return true;
					}
				}
			}

			if (nextJob_2 != null)
			{
				if (nextJob_2.REQUIRE_HERO_RANK <= unit.RANK)
				{
					if (nextJob_2.REQUIRE_HERO_LEVEL <= unit.LEVEL)
					{
						return true;
					}
				}
			}

			if (nextJob_3 != null)
			{
				if (nextJob_3.REQUIRE_HERO_RANK <= unit.RANK)
				{
					if (nextJob_3.REQUIRE_HERO_LEVEL <= unit.LEVEL)
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Like B, but a next job also needs the count gox returns for REQUIRE_ESSENCE_IDX to reach
		/// REQUIRE_ESSENCE_CNT; e.g. rank and level met with 3 of 5 gives false for that job.
		/// </summary>
		public static bool C(UnitInfo unit)
		{
			var nextJob_1 = MainDataManager.GetCharManager().gey(unit.JOB.NEXT_JOB_1);
			var nextJob_2 = MainDataManager.GetCharManager().gey(unit.JOB.NEXT_JOB_2);
			var nextJob_3 = MainDataManager.GetCharManager().gey(unit.JOB.NEXT_JOB_3);

			if (nextJob_1 != null)
			{
				if (nextJob_1.REQUIRE_HERO_RANK <= unit.RANK)
				{
					if (nextJob_1.REQUIRE_HERO_LEVEL <= unit.LEVEL)
					{
						if (MainDataManager.GetEquipCharManager().gox(nextJob_1.REQUIRE_ESSENCE_IDX) >= nextJob_1.REQUIRE_ESSENCE_CNT)
						{
							return true;
						}
					}
				}
			}

			if (nextJob_2 != null)
			{
				if (nextJob_2.REQUIRE_HERO_RANK <= unit.RANK)
				{
					if (nextJob_2.REQUIRE_HERO_LEVEL <= unit.LEVEL)
					{
						if (MainDataManager.GetEquipCharManager().gox(nextJob_2.REQUIRE_ESSENCE_IDX) >= nextJob_2.REQUIRE_ESSENCE_CNT)
						{
							return true;
						}
					}
				}
			}

			if (nextJob_3 != null)
			{
				if (nextJob_3.REQUIRE_HERO_RANK <= unit.RANK)
				{
					if (nextJob_3.REQUIRE_HERO_LEVEL <= unit.LEVEL)
					{
						if (MainDataManager.GetEquipCharManager().gox(nextJob_3.REQUIRE_ESSENCE_IDX) >= nextJob_3.REQUIRE_ESSENCE_CNT)
						{
							return true;
						}
					}
				}
			}

			return false;
		}
	}
}
