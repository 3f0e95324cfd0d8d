/*
 * Hero definition with base stats, per-level growth, rarity, rank and a starting job index. The
 * job-derived properties repeat the START_JOB_IDX lookup on every read instead of caching the job.
 * Sort keys and the static E comparison order heroes by rank and rarity. RARE also picks a colour
 * and the Icon_Star, Altar and BoxLine sprite names.
 */
using System;
using UnityEngine;

namespace A
{
	public sealed class KNB : BLB
	{
		/// <summary>
		/// This is the only job property that handles a failed lookup: it returns 0 when no job
		/// matches START_JOB_IDX.
		/// </summary>
		public int JobType
		{
			get
			{
				SNB job = MainDataManager.GetCharManager().gey(this.START_JOB_IDX);
				if (job == null)
				{
					return 0;
				}
				return job.JOB_TYPE;
			}
		}

		public SNB StartJob
		{
			get
			{
				SNB result = MainDataManager.GetCharManager().gey(this.START_JOB_IDX);
				return result;
			}
		}

		/// <summary>
		/// JobName, ActiveSkillIdx and PassiveSkillIdx read the job straight away, so START_JOB_IDX
		/// must resolve to a job before they are used.
		/// </summary>
		public string JobName
		{
			get
			{
				SNB job = MainDataManager.GetCharManager().gey(this.START_JOB_IDX);
				return job.JOB_NAME;
			}
		}

		public int ActiveSkillIdx
		{
			get
			{
				SNB job = MainDataManager.GetCharManager().gey(this.START_JOB_IDX);
				return job.ACTIVE_SKILL_IDX;
			}
		}

		public int PassiveSkillIdx
		{
			get
			{
				SNB job = MainDataManager.GetCharManager().gey(this.START_JOB_IDX);
				return job.PASSIVE_SKILL_IDX;
			}
		}

		/// <summary>
		/// Builds a string sort key. Subtracting RANK from 10 makes ascending string order list
		/// higher ranks first. Example with RANK 3 and HERO_IDX 42: the default gives
		/// "RANK_10_0007_1000_000042_0", 1 gives "RANK_10_0003_1000_000042_0", 2 gives
		/// "LV_10_0001_0007_000042_0", and 3 gives "LV_10_0001_0007_0000420". Padding keeps the
		/// widths equal only while 10 - RANK is non-negative.
		/// </summary>
		public string B(int sortType)
		{
			string result = "RANK_10_" + (10 - this.RANK).ToString("0000") + "_" + 1000.ToString("0000") + "_" + this.HERO_IDX.ToString("000000") + "_" + 0;
			switch (sortType)
			{
			case 1:
				result = "RANK_10_" + this.RANK.ToString("0000") + "_" + 1000.ToString("0000") + "_" + this.HERO_IDX.ToString("000000") + "_" + 0;
				break;
			case 2:
				result = "LV_10_" + 1.ToString("0000") + "_" + (10 - this.RANK).ToString("0000") + "_" + this.HERO_IDX.ToString("000000") + "_" + 0;
				break;
			case 3:
				result = "LV_10_" + 1.ToString("0000") + "_" + (10 - this.RANK).ToString("0000") + "_" + this.HERO_IDX.ToString("000000") + 0;
				break;
			}
			return result;
		}

		/// <summary>
		/// Rarity first, then rank, then index, each inverted so higher values sort earlier.
		/// Example: RARE 3, RANK 5 and HERO_IDX 7 give "HERO_01_05_000007".
		/// </summary>
		public string HeroSortKey
		{
			get
			{
				string result = "HERO_" + (4 - this.RARE).ToString("00") + "_" + (10 - this.RANK).ToString("00") + "_" + this.HERO_IDX.ToString("000000");
				return result;
			}
		}

		public int HERO_IDX;

		public int RANK;

		public int START_JOB_IDX;

		public int TALENT_IDX;

		public string HERO_NAME = string.Empty;

		public string ENAME = string.Empty;

		public int START_LV;

		public int STAMINA;

		public int STRENGTH;

		public int INTELLIGENCE;

		public int AGILITY;

		public int LV_UP_STAMINA;

		public int LV_UP_STRENGTH;

		public int LV_UP_INTELLIGENCE;

		public int LV_UP_AGILITY;

		public string GENDER = string.Empty;

		public int SPRITE_HEAD;

		public string HERO_TYPE = string.Empty;

		public string BOOK_DP = string.Empty;

		public string DROP_INFINITE = "N";

		public string DROP_ACHIEVEMENT = "N";

		public int HERO_LV_MAX;

		public int BUILDUP_PT_MAX;

		public string HERO_DIALOG = string.Empty;

		public int RARE;

		/// <summary>
		/// Unpadded, e.g. HERO_IDX 12 with START_JOB_IDX 3 gives "hero_12_3".
		/// </summary>
		public string HeroSpriteName
		{
			get
			{
				return string.Concat(new object[]
				{
					"hero_",
					this.HERO_IDX,
					"_",
					this.START_JOB_IDX
				});
			}
		}

		public string StarIconName
		{
			get
			{
				return "Icon_Star_" + this.RarityName + "2";
			}
		}

		/// <summary>
		/// RARE 1, 2 and 3 get their own colours; every other value, 0 included, falls to the last
		/// colour.
		/// </summary>
		public Color RareColor
		{
			get
			{
				if (this.RARE == 1)
				{
					return new Color32(62, 128, 204, 255);
				}
				if (this.RARE == 2)
				{
					return new Color32(170, 60, 160, 255);
				}
				if (this.RARE == 3)
				{
					return new Color32(250, 220, 0, 255);
				}
				return new Color32(176, 110, 79, 255);
			}
		}

		public string G
		{
			get
			{
				return "Altar_" + this.RarityName;
			}
		}

		public string H
		{
			get
			{
				return "BoxLine_" + this.RarityName + "2";
			}
		}

		/// <summary>
		/// Maps RARE 3, 2 and 1 to gold, silver and bronze, and anything else to monster. Example:
		/// RARE 2 gives "Icon_Star_silver2", "Altar_silver" and "BoxLine_silver2".
		/// </summary>
		private string RarityName
		{
			get
			{
				if (this.RARE == 3)
				{
					return "gold";
				}
				if (this.RARE == 2)
				{
					return "silver";
				}
				if (this.RARE == 1)
				{
					return "bronze";
				}
				return "monster";
			}
		}

		/// <summary>
		/// Static comparison: higher RANK first, then ascending HERO_IDX.
		/// </summary>
		public static int E(KNB left, KNB right)
		{
			int comparison = left.RANK.CompareTo(right.RANK);
			if (comparison != 0)
			{
				return -comparison;
			}
			comparison = left.HERO_IDX.CompareTo(right.HERO_IDX);
			return comparison;
		}
	}
}
