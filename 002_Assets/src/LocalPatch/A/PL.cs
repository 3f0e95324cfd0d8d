using System;
using System.Collections.Generic;

namespace A
{
	/// <summary>
	/// 열로 관리되는 루틴들입니다.
	/// B(int, Func) - 해당 루틴을 추가합니다. 이 루틴은 fun()이 false가 반환될 때까지 다음 루틴들을 수행하지 않습니다.
	/// </summary>
	public sealed class PL
	{
		private Queue<Func<bool>> routines;

        public PL()
		{
			this.routines = new Queue<Func<bool>>();
		}

        // 전부 삭제합니다.
        public void B()
        {
            routines.Clear();
        }

        // 해당 횟수만큼 반복합니다.
		public void B( int B_COUNT)
		{
            int B_COUNT_enq = B_COUNT;
            // The condition is always true, so the routine simply blocks for B_COUNT calls.
            Func<int, int, bool> fun = (a,b)=>{return true;};
            B(B_COUNT_enq, fun);
		}

		/// <summary>
		/// fun(i,actionCount)가 true인지 확인하는 루틴을 추가합니다.
		/// </summary>
		/// <param name="actionCount">함수 호출 횟수</param>
		/// <param name="fun">함수가 호출될 때 체크될 조건</param>
		public void B( int actionCount, Func<int, int, bool> fun)
		{
			int actionCount_enq = actionCount;
			// A count of zero adds nothing. A negative count adds a routine that finishes on its
			// first call.
			if (actionCount_enq == 0)
			{
				return;
			}

			int i = 0;
			this.routines.Enqueue(delegate
			{
				i++;
				// The counter lives in the closure: with a count of 3 the routine returns true on
				// calls 1 and 2 and false on call 3.
				return fun(i, actionCount_enq) && i < actionCount_enq;
			});
		}

        /// <summary>
        /// 실행을 시키고, 진행 중인 루틴이 남았는지 반환합니다.
        /// </summary>
        public bool fuo()
        {
            // A finished head routine is dequeued, and the next one runs in the same call.
            while (this.routines.Count > 0)
            {
                Func<bool> fun = routines.Peek();
                if (fun())
                {
                    return true;
                }
                else
                {
                    Func<bool> removed = routines.Dequeue();
                }
            }
            return false;
        }
	}
}
