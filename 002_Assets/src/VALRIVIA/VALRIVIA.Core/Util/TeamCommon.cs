/*
 * Abstract base component holding a seeded random source, a root GameObject, a queue of deferred
 * actions, a list of added elements with an event for some of them, and a cached value that is
 * rebuilt lazily.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;

public abstract partial class TeamCommon : MonoBehaviour, A.GI, global::A.LO
{
	public static int FRAME_RATE;

	protected GameObject aot;

	public delegate void HR(global::A.SM unit);

	public event TeamCommon.HR Q;

	public abstract int I();

	/// <summary>
	/// Seed 1 makes every instance produce the same sequence on every run.
	/// </summary>
	protected System.Random aoq = new System.Random(1);

	/// <summary>
	/// max is exclusive, as with System.Random.Next.
	/// </summary>
	public int H(int min, int max)
	{
		return aoq.Next(min, max);
	}

	public float H(float min, float max)
	{
		return (float)aoq.NextDouble() * (max - min) + min;
	}

	protected void CreateRoot(GameObject parent)
	{
		aot = new GameObject("root");
		if (parent != null)
		{
			aot.transform.parent = parent.transform;
			aot.transform.localScale = Vector3.one;
		}
	}

	protected global::System.Collections.Generic.Queue<global::System.Action> aor =
	new global::System.Collections.Generic.Queue<global::System.Action>();

	public void J(global::System.Action action)
	{
		aor.Enqueue(action);
	}

	protected List<global::A.TM> aos = new List<global::A.TM>();

	/// <summary>
	/// After storing the element and calling fyz, an SM element raises Q only when Q has
	/// subscribers and its C() returns false.
	/// </summary>
	public void K(global::A.TM element)
	{
		aos.Add(element);
		element.fyz();

		var userEvent = element as global::A.SM;
		if (userEvent != null)
		{
			if (Q != null)
			{
				if (userEvent.C() == false)
					Q(userEvent);
			}
		}
	}

	public IEnumerable<global::A.TM> M()
	{
		return aos;
	}

	public GameObject N()
	{
		return aot;
	}

	public virtual bool G()
	{
		return false;
	}

	protected static WeakReference aou = new WeakReference(null);

	/// <summary>
	/// The weak reference lets the cached value be collected; once it is gone, fzx builds a new
	/// one, which is cached again.
	/// </summary>
	public static global::A.CI gbr()
	{
		var random = aou.Target as global::A.CI;
		if (random != null)
			return random;

		random = SecureJobPreset.fzx();
		aou.Target = random;
		return random;
	}
}
