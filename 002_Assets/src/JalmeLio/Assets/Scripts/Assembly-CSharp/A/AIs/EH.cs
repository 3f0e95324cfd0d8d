/*
 * A timed skill that tracks a cooldown counter K and a cast state sa. U(target) starts a cast when
 * fsy allows it, and on each later call counts rq up to II.B(sf.afr, B.D). When that count is
 * reached it runs the child actions through S, reports to the owner with fxe, and resets through
 * fsx. fsx clears both effect objects and returns sa to CH.B, setting the cooldown according to
 * how the cast ended. U(float), C and fsv only lower K; fta refills it.
 */
using System;
using UnityEngine;

namespace A
{
    public sealed partial class EH : UH
    {
    	public readonly SUB B;
    	/// <summary>
    	/// Full cooldown, equal to B.am times 1000 and truncated; K starts at this value, so am 2.5
    	/// gives 2500.
    	/// </summary>
    	public int I;
    	public int K;
    	/// <summary>
    	/// Number of U calls since the cast started, compared against II.B(sf.afr, B.D).
    	/// </summary>
    	public int rq;
    	public int rt;
    	public GameObject rv;
    	public GameObject rw;
    	public readonly string rx;
    	public readonly string ry;
    	public readonly VTB rz;
    	/// <summary>
    	/// CH.B means idle; any other value means a cast is running, which X and fsz both report.
    	/// </summary>
    	public CH sa;
    	/// <summary>
    	/// When true, fsy reports not ready and W returns 0, whatever K is.
    	/// </summary>
    	public bool sd;
    	public readonly SM sf;
    	// 이 스킬을 쓴 횟수
    	public int J;

    	// 시전 중이면 true
    	public bool X
    	{
    		get { return this.sa != CH.B; }
    	}

    	/// <summary>
    	/// 스킬을 대상에게 쓴다: 준비되었으면 시전을 시작하고, 시전 중이면 진행해서 시전 시간 (B.D 초) 이 차면 효과 (자식 액션) 를 대상에게 하고 끝낸다.
    	/// 시전을 시작했거나 아직 시전 중이면 true.
    	/// </summary>
    	public bool U(SL target)
    	{
    		if (target == null)
    		{
    			return false;
    		}
    		if (this.sa == CH.B)
    		{
    			if (!this.fsy())
    			{
    				return false;
    			}
    			this.sa = CH.E;
    			this.rq = 0;
    			this.J++;
    			this.sf.I(this.B.an);
    			return true;
    		}
    		this.rq++;
    		// The call that starts a cast returns immediately, so the effect can only fire on a
    		// later call.
    		if (this.rq < II.B(this.sf.afr, this.B.D))
    		{
    			return true;
    		}
    		this.S(target, new NL());
    		this.sf.fxe(this);
    		this.fsx();
    		return false;
    	}

    	public EH(SM owner, JSB definition, LK origin) : base(owner, (GSB) definition, origin)
    	{
    		this.B = definition.B();
    		this.rx = origin.B;
    		this.ry = this.B.ap;
    		this.rz = this.B.ak;
    		this.sf = owner;
    		this.sa = CH.B;
    		this.I = (int) (this.B.am * 1000f);
    		this.K = this.I;
    	}

    	public string U(string text)
    	{
    		return MFB.B(text, new Func<string, string>(this.V));
    	}

    	public string U()
    	{
    		return this.rx;
    	}

    	public string V()
    	{
    		return this.U(this.ry);
    	}

    	public CH fsr()
    	{
    		return this.sa;
    	}

    	/// <summary>
    	/// Integer division: K 2999 gives 2.
    	/// </summary>
    	public int fss()
    	{
    		return this.K / 1000;
    	}

    	public float fsu()
    	{
    		return this.B.D;
    	}

    	public float fsw()
    	{
    		return this.B.E;
    	}

    	/// <summary>
    	/// VTB.B clears the cooldown fully and VTB.C sets it to 30; any other rz leaves K
    	/// unchanged.
    	/// </summary>
    	public void fsv()
    	{
    		if (this.rz == VTB.B)
    		{
    			this.K = 0;
    			return;
    		}
    		if (this.rz == VTB.C)
    		{
    			this.K = 30;
    			return;
    		}
    	}
    	
    	public void U(float percent)
    	{
    		if (this.sa != CH.B)
    		{
    			return;
    		}
    		// Applies only while idle. For example, K 1000 with percent 25 gives floor(1000 × 75 /
    		// 100) = 750. A percent above 100 drives K negative, which fsy still treats as ready.
    		this.K = (int) Mathf.Floor((float) this.K * (100f - percent) / 100f);
    	}

    	public void fsx()
    	{
    		this.rq = 0;
    		if (this.rv != null)
    		{
    			UnityEngine.Object.Destroy(this.rv);
    			this.rv = null;
    		}
    		if (this.rw != null)
    		{
    			UnityEngine.Object.Destroy(this.rw);
    			this.rw = null;
    		}
    		switch (this.sa)
    		{
    		case CH.B:
    			return;
    		case CH.C:
    			this.sa = CH.B;
    			this.K = 0;
    			return;
    		case CH.D:
    			this.sa = CH.B;
    			this.K = 0;
    			return;
    		case CH.E:
    			this.sa = CH.B;
    			this.K += this.I;
    			return;
    		default:
    			return;
    		}
    	}
    	
    	public bool fsy()
    	{
    		if (this.sd)
    		{
    			return false;
    		}
    		// Ready only when not blocked by sd, idle, and K has reached 0 or below.
    		return this.sa == CH.B && this.K <= 0;
    	}
    	
    	public float W()
    	{
    		if (this.sd)
    		{
    			return 0;
    		}
    		if (this.sa != CH.B)
    		{
    			return 0;
    		}
    		float num = 1;
    		if (this.I != 0)
    		{
    			num = (float) (this.I - this.K) / (float) this.I;
    		}
    		float num2 = num;
    		float b = num2;
    		return Mathf.Min(Mathf.Max(b, 0), 1);
    	}

    	public bool fsz()
    	{
    		return this.sa != CH.B;
    	}
    	
    	public void C()
    	{
    		int val;
    		if (this.rz == VTB.B)
    		{
    			val = this.sf.J();
    		}
    		else
    		{
    			val = this.sz.fup();
    		}
    		int b = val;
    		// Subtracts ten times the value taken from the source chosen by rz, never going below
    		// 0. For example, val 12 with K 300 gives 180.
    		this.K = Mathf.Max(0, this.K - b * 10);
    	}
    	
    	public void fta()
    	{
    		// Only when idle does this refill K to the full I.
    		if (this.fsz())
    		{
    			return;
    		}
    		this.sa = CH.B;
    		this.K = this.I;
    	}

    	/// <summary>
    	/// Resolves one placeholder key for U(string): it evaluates the owner's fxu formula with
    	/// ta.zo.
    	/// </summary>
    	private string V(string key)
    	{
    		var formula = this.sf.fxu(key);
    		var value = formula.gpc(this.ta.zo);
    		return value.ToString();
    	}
    }
}
