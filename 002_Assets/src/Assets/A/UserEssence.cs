/*
 * Holds how many of one essence a user has. Rank, name, sprite and the definition itself are
 * looked up by ESSENCE_IDX on every read. GetSortKey builds a zero-padded string so that ordinary
 * string ordering sorts the list.
 */
using System;
using GameCore;

namespace A
{
	public sealed class UserEssence : BLB
	{
		public UserEssence()
		{
		}

		public int RANK
		{
			get
			{
				VMB essenceInfo = MainDataManager.GetStageManager().ghi( ESSENCE_IDX );
				if ( essenceInfo != null )
				{
					return essenceInfo.RANK;
				}
				return 0;
			}
		}

		public string NAME
		{
			get
			{
				VMB essenceInfo = MainDataManager.GetStageManager().ghi( ESSENCE_IDX );
				if ( essenceInfo != null )
				{
					return essenceInfo.NAME;
				}
				// With no definition, the index itself is shown, so 12 becomes "12"; SPRITE_NAME
				// falls back the same way.
				return ESSENCE_IDX.ToString() + string.Empty;
			}
		}

		public string SPRITE_NAME
		{
			get
			{
				VMB essenceInfo = MainDataManager.GetStageManager().ghi( ESSENCE_IDX );
				if ( essenceInfo != null )
				{
					return essenceInfo.B;
				}
				return ESSENCE_IDX.ToString() + string.Empty;
			}
		}

		public string GetSortKey(int tag)
		{
			// While a TutorialManager object exists and the GuideNameFormat_GROW preference is
			// non-empty, that format sets the key. Its |-separated words are read in order: RANK
			// adds 10 - RANK and ESS_IDX adds the index, each as four digits, and other words add
			// nothing. So "RANK|ESS_IDX" with rank 3 and index 12 gives GROW_0007_0012.
			if ( null != UnityEngine.GameObject.Find( "TutorialManager" ) )
			{
				string nameFormet = PlayerPrefsUtil.GetString( "GuideNameFormat_GROW", null, false, false );
				if ( !string.IsNullOrEmpty( nameFormet ) )
				{
					var buff = new System.Text.StringBuilder( "GROW" );
					var parsed = nameFormet.Split(new char[] { '|' } );
					for ( var i = 0 ; i < parsed.Length ; ++i )
					{
						var word = parsed[ i ];
						if ( word == "RANK" )
						{
							buff.AppendFormat( "_{0}", ( 10 - this.RANK ).ToString( "0000" ) );
						}
						else if ( word == "ESS_IDX" )
						{
							buff.AppendFormat( "_{0}", this.ESSENCE_IDX.ToString( "0000" ) );
						}
					}
					return buff.ToString();
				}
			}
			// Tag 1 sorts rank ascending; other tags use 10 - RANK so higher ranks come first,
			// e.g. rank 3, count 5, index 12 gives RANK_0007_0005_0012.
			if ( tag == 1 )
			{
				return "RANK_" + this.RANK.ToString( "0000" ) + "_" + this.CNT.ToString( "0000" ) + "_" + this.ESSENCE_IDX.ToString( "0000" );
			}
			return "RANK_" + (10 - this.RANK).ToString( "0000" ) + "_" + this.CNT.ToString( "0000" ) + "_" + this.ESSENCE_IDX.ToString( "0000" );
		}

		public VMB ESSENCE
		{
			get
			{
				VMB essenceInfo = MainDataManager.GetStageManager().ghi( ESSENCE_IDX );
				return essenceInfo;
			}
		}

		public long USER_SEQ;
		public int ESSENCE_IDX;
		public int CNT;
	}
}
