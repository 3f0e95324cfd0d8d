/*
 * Builds QP calls on the handbook paths to load, recommend and comment on an entry identified by
 * target_type and target_key, and hands each typed result to the caller's callback.
 */
using System;
using UnityEngine;

public class HandbookDataManager : MonoBehaviour
{
	public void B(string targetType, int targetKey, Action<A.INB> callback)
	{
		// Without a page argument, page 1 is loaded.
		this.B(targetType, targetKey, 1, callback);
	}

	public void B(string targetType, int targetKey, int page, Action<A.INB> callback)
	{
		A.QP qp = new A.QP("handbook/load_handbook");
		qp.C("target_type", targetType);
		qp.B("target_key", targetKey);
		qp.B("page", page);
		qp.C<A.INB>(callback, null);
	}

	public void B(string targetType, int targetKey, Action<A.VLB> callback)
	{
		A.QP qp = new A.QP("handbook/recommend");
		qp.C("target_type", targetType);
		qp.B("target_key", targetKey);
		qp.C<A.VLB>(callback, null);
	}

	public void B(string targetType, int targetKey, string comment, Action<A.VLB> callback)
	{
		A.QP qp = new A.QP("handbook/comment");
		qp.C("target_type", targetType);
		qp.B("target_key", targetKey);
		qp.C("comment", comment);
		qp.C<A.VLB>(callback, null);
	}
}
