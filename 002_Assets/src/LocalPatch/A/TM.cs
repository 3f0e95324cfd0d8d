using System;
using UnityEngine;

namespace A
{
	/// <summary>
	/// 월드 맵의 UI 가운데 하나입니다.
	/// </summary>
	public abstract partial class TM
	{
		public readonly GI afr;
		public AL afs;
		private bool afu;
		private Vector3 aft;
		private int afv;
		protected int C;
		protected int D;
		public readonly int E;
		public readonly string afw;
		public float afx;
		public float afy;
		public bool afz;

		/// <param name="margin">다른 UI와 겹치지 않도록 사방에 이만큼 여백을 둡니다.</param>
		protected TM( GI world,  AL txt,  string objectName, 
				int screenX, int screenY, int screenZ, int margin)
		{
			this.afw = objectName;
			this.afu = true;
			this.afs = txt;
			this.afr = world;
			this.afv = screenX;
			this.C = screenY;
			this.D = screenZ;
			this.E = margin;
			// afs is attached under the world object's transform before fyz places it for the
			// first time.
			this.afs.C( world.N().transform);
			this.fyz();
		}

		public virtual bool G()
		{
			return false;
		}

		public Vector3 I()
		{
			// x and y are passed through II.D with the world, and z is used as-is.
			return new Vector3( (float)II.D( this.afr, this.afv), (float)II.D( this.afr, this.C), (float)this.D);
		}

		public void fyz()
		{
			// This records the start point that J(progress) blends from, so call fyz or M before
			// starting a movement.
			this.aft = this.I();
			this.afy = this.afx;
			this.afs.E( this.aft);
			if (this.afs is HL)
			{
				( this.afs as HL).D( this.afx);
			}
		}

		/// <summary>
		/// 스크린 좌표로 옮깁니다.
		/// </summary>
		public void J( int screenX, int screenY)
		{
			this.afv = screenX;
			this.C = screenY;
			this.fyz();
		}

		public void I( float  realZ)
		{
			this.afx = realZ;
		}

		public void K()
		{
			this.afy = 0f;
			this.afx = 0f;
		}

		/// <summary>
		/// 초기화하고, 타겟으로 이동하지 않습니다.
		/// </summary>
		public void M()
		{
			this.aft = this.I();
			this.afy = this.afx;
		}

		/// <summary>
		/// 진행도에 따라 타겟을 향해 이동합니다.
		/// </summary>
		public void J( float  progress)
		{
			// Progress 0 keeps the recorded start and 1 reaches the current position; depth blends
			// too, e.g. afy 0, afx 10 and progress 0.3 give 3.
			this.afs.B();
			this.afs.E( Vector3.Lerp( this.aft, this.I(), progress));
			if (this.afs is HL)
			{
				( this.afs as HL).D( this.afy*(1f - progress) + this.afx*progress);
			}
		}

		/// <summary>
		/// A에서 B까지의 상대 화면 길이(픽셀)를 구합니다.
		/// </summary>
		public int I( TM  other)
		{
			// The gap between x values after both margins, e.g. x 100 and 160 with margins 10 and
			// 20 gives 60 - 30 = 30; overlapping elements give 0.
			int xlen = Mathf.Abs( other.get_I() - this.get_I());
			xlen -= (int)(other.E + this.E);
			int result;
			if (xlen < 0)
			{
				result = 0;
			}
			else
			{
				result = xlen;
			}
			return result;
		}

		/// <summary>
		/// 좌표를 조정합니다.
		/// </summary>
		public void N(int B_X, int B_Y)
		{
			this.afv += B_X;
			this.C += B_Y;
		}

		/// <summary>
		/// Tests whether the third x lies between the first two, widened by the margin, e.g. 50 and
		/// 10 become 10..50 and margin 5 admits 5..55; equal first two values always give false.
		/// </summary>
		public static bool I(int B_MY_X, int B_OTHER_X, int B_ANOTHER_X, int B_MARGIN)
		{
			if (B_MY_X > B_OTHER_X)
			{
				int temp;
				temp = B_MY_X;
				B_MY_X = B_OTHER_X;
				B_OTHER_X = temp;
			}
			else if (B_MY_X == B_OTHER_X)
			{
				return false;
			}

			if (B_MY_X - B_MARGIN <= B_ANOTHER_X && B_ANOTHER_X <= B_OTHER_X + B_MARGIN)
			{
				return true;
			}
			return false;
		}

		public void fza(TM B_OTHER)
		{
			if (this.afv < B_OTHER.afv)
			{
				// Only x changes: it is set exactly both margins away on the side this element
				// already occupies, so I(TM) then measures 0; afs moves on the next fyz or J.
				this.afv = B_OTHER.get_I() - (int)B_OTHER.E - (int)this.E;
			}
			else
			{
				this.afv = B_OTHER.get_I() + (int)B_OTHER.E + (int)this.E;
			}
		}

		protected void I(bool B_BE_VISIBLE)
		{
			this.afu = B_BE_VISIBLE;
			if (this.afs != null)
			{
				this.afs.D( this.afu);
			}
		}

		public int I( int totalSec,  TM B_OTHER, int B_REL_Y, bool fade = true, PRB row = null)
		{
			// Follows the other element: the target y is offset by B_REL_Y plus both margins, and
			// there is no stop distance; totalSec is used as the step size.
			return this.I( totalSec, B_OTHER.get_I(), B_OTHER.get_J(), B_REL_Y + (int)B_OTHER.E + (int)this.E, 0, fade, row);
		}

		public int I( int totalSec, int px, int playSec, PRB row = null)
		{
			// Moves toward px at y 0, using playSec as both stop distances.
			return this.I( totalSec, px, 0, playSec, playSec, true, row);
		}

		/// <summary>
		/// 타겟 좌표를 향해 이번 프레임에 최대 speed 만큼 이동합니다. 타겟과 stopX(가로), stopY(세로) 거리 안에 들면 멈추고 arrived를 부릅니다.
		/// face 이면 가는 쪽을 봅니다. 남은 가로 거리를 돌려줍니다(도착하면 0).
		/// </summary>
		public int I( int speed, int targetX, int targetY, int stopX, int stopY, bool face, PRB arrived)
		{
			// Example: afv 0, target 25, stopX 5 and speed 8 give returns of 12, then 4, then 0,
			// ending at afv 20.
			int step = Mathf.Abs( speed);
			int dx = targetX - this.afv;
			int remaining = Mathf.Max( 0, Mathf.Abs( dx) - stopX);
			int moveX = Mathf.Min( step, remaining);
			// afs is told whether the target lies to the left.
			if (face && dx != 0 && this.afs != null)
			{
				this.afs.C( dx < 0);
			}
			this.afv += (dx < 0) ? -moveX : moveX;
			int dy = targetY - this.C;
			int moveY = Mathf.Min( step, Mathf.Max( 0, Mathf.Abs( dy) - stopY));
			this.C += (dy < 0) ? -moveY : moveY;
			remaining -= moveX;
			// arrived runs on every call that ends within stopX, not just the first.
			if (remaining == 0 && arrived != null)
			{
				arrived();
			}
			return remaining;
		}

		public void O()
		{
			if (this.afs != null)
			{
				// O sets afs.zz and hides afs; H does the same and returns false.
				this.afs.zz = true;
				this.afs.D( false);
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		public int get_I()
		{
			return this.afv;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public int get_J()
		{
			return this.C;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public int get_K()
		{
			return this.D;
		}

		public bool J()
		{
			return this.afu;
		}

		public abstract bool UpdateAction();

		public virtual bool H()
		{
			this.O();
			return false;
		}

		/// <summary>
		/// M orders SL values by get_I ascending and N orders them descending.
		/// </summary>
		private static int M(SL first, SL second)
		{
			int x = first.get_I();
			return x.CompareTo(second.get_I());
		}

		private static int N(SL first, SL second)
		{
			int x = second.get_I();
			return x.CompareTo(first.get_I());
		}
	}
}
