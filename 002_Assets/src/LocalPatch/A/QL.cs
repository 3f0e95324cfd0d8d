using System;
using UnityEngine;

namespace A
{
	/// <summary>
	/// 초당 [hz]회 호출됩니다.
	/// </summary>
	public sealed class QL
	{
		public readonly int abl;
		private float lastTime;
		private float interval;

		public int abn;

		/// <summary>
		/// 일정 주기에 따라 함수를 수행하고자 할 때 사용합니다.
		/// </summary>
		/// <param name="hz">초당 호출될 최대 빈도수</param>
		public QL( int hz)
		{
			this.abl = hz;
			this.lastTime = Time.time;
			// An hz of 20 gives an interval of 0.05 seconds.
			this.interval = 1f / hz;
			this.abn = 1000;
		}

		public void B()
		{
			this.lastTime = Time.time;
		}

		/// <summary>
		/// Update() 에서 호출해주세요. 콜백 호출 Hz에 도달하였는지 확인합니다.
		/// 특정 간격으로 호출되어야 하는 함수를 callback으로 등록합니다.
		/// </summary>
		/// <param name="indexForMax">최대 몇 번 callback을 호출할지 설정합니다. 0 이하라면 호출하지 않고 시간만 맞춥니다.</param>
		/// <returns>0f~1f</returns>
		public float B( Func<bool> callback, int indexForMax)
		{
			float currentTime = Time.time;
			while (this.lastTime + interval <= currentTime)
			{
				if (indexForMax <= 0)
				{
					this.lastTime = currentTime;
					return 1f;
				}
				this.abn++;
				if (!callback.Invoke())
				{
					// A false callback stops the catch-up. lastTime stays where it is, so the same
					// slot is tried again next call.
					break;
				}
				indexForMax--;
				// Advances by whole intervals rather than to now, so missed ticks are caught up on
				// later calls.
				this.lastTime += this.interval;
			}
			// Fraction of the next interval already elapsed: 0.03 s into a 0.05 s interval gives
			// 0.6.
			return Mathf.Min(1f, (currentTime - this.lastTime) / this.interval);
		}
	}
}
