/*
 * Estimates one unit's training time and experience from stored timestamps plus the local time
 * elapsed since NOW, which is set when the object is created.
 */
using System;

namespace A
{
	public sealed class UserTraining : BLB
	{
		public UserTraining()
		{
		}

		public int TRAINING_SECONDS
		{
			get {
				var now = System.DateTime.Now;
				var diff = now - NOW;
				var lastTrainingTime = (CURRENT_AT - START_AT) + (int)diff.TotalSeconds;
				return (int)lastTrainingTime;
			}
		}

		public int TRAINING_EXP
		{
			get {
				if ( grade == null ) {
					grade = MainDataManager.GetStageManager().ght(TRAINING_SLOT);
				}
				if ( grade != null ) {
					var baseExp = grade.EXP;
					var b = this.TRAINING_SECONDS;
					// The slot's EXP is scaled per hour: base 120 after 5400 seconds gives 120 ×
					// 1.5 = 180, truncated to an int.
					var c = (float)b / 60f / 60f;
					var exp = (int)( (float)baseExp * c );
					return exp;
				}
				return 0;
			}
		}

		public long USER_SEQ;
		public int TRAINING_SLOT;
		public long UNIT_SEQ;
		public long START_AT;
		public long CURRENT_AT;
		
		public DateTime NOW = DateTime.Now;

		private LevelOpenInfo grade;
	}

}
