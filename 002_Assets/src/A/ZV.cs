/*
 * Loads job and skill tables from JSON into lists plus lookup dictionaries, answers lookups and
 * job-tree walks over them, and wraps the job-change, cost, reset and awaken-skill paths.
 * B(Action) must run before any lookup. It registers the three table loaders on a KP under their
 * keys and runs the caller's callback from LoadCompletion once KP calls back. All three job-change
 * variants parse their result through ParseJobChangeResult. Their error handlers build a VLB with
 * RESULT false, so the callback still receives a value.
 */
using System;
using System.Collections.Generic;

namespace A
{
	public sealed class ZV : FU
	{
		private List<XNB> activeSkills;

		/// <summary>
		/// Keyed by SKILL_IDX; when two entries share an index, the later one in list order wins.
		/// </summary>
		private Dictionary<int, XNB> activeSkillsByIdx;

		private List<SNB> jobs;

		private Dictionary<int, SNB> jobsByIdx;

		/// <summary>
		/// Maps a job index to the job that lists it as NEXT_JOB_1, _2 or _3; built in LoadJobs and
		/// read by gev and gew.
		/// </summary>
		private Dictionary<int, SNB> previousJobs;

		private Dictionary<int, JMB> jobInfos;

		private List<XNB> passiveSkills;

		private Dictionary<int, XNB> passiveSkillsByIdx;

		public void B(Action callback)
		{
			LoadCompletion completion = new LoadCompletion();
			completion.callback = callback;
			KP kp = new KP();
			kp.C("active_skill_list", new Action<string>(this.LoadActiveSkills));
			kp.C("passive_skill_list", new Action<string>(this.LoadPassiveSkills));
			kp.C("job_list", new Action<string>(this.LoadJobs));
			kp.B(new Action<bool>(completion.OnLoaded));
		}

		private void LoadActiveSkills(string json)
		{
			this.activeSkills = LitJson2.JsonMapper.ToObject<List<XNB>>(json);
			this.activeSkillsByIdx = new Dictionary<int, XNB>();
			foreach (XNB xnb in this.activeSkills)
			{
				this.activeSkillsByIdx[xnb.SKILL_IDX] = xnb;
			}
		}

		private void LoadPassiveSkills(string json)
		{
			this.passiveSkills = LitJson2.JsonMapper.ToObject<List<XNB>>(json);
			this.passiveSkillsByIdx = new Dictionary<int, XNB>();
			foreach (XNB xnb in this.passiveSkills)
			{
				this.passiveSkillsByIdx[xnb.SKILL_IDX] = xnb;
			}
		}

		/// <summary>
		/// An unknown index yields a fresh empty XNB rather than null, so callers always get an
		/// object; the job lookups below return null instead.
		/// </summary>
		public XNB B(int skillIdx)
		{
			XNB result = null;
			if (this.activeSkillsByIdx.TryGetValue(skillIdx, out result))
			{
				return result;
			}
			return new XNB();
		}

		public XNB C(int skillIdx)
		{
			XNB result = null;
			if (this.passiveSkillsByIdx.TryGetValue(skillIdx, out result))
			{
				return result;
			}
			return new XNB();
		}

		private void LoadJobs(string json)
		{
			this.jobs = LitJson2.JsonMapper.ToObject<List<SNB>>(json);
			this.jobsByIdx = new Dictionary<int, SNB>();
			this.previousJobs = new Dictionary<int, SNB>();
			foreach (SNB snb in this.jobs)
			{
				this.jobsByIdx[snb.JOB_IDX] = snb;
				// Only positive NEXT_JOB values link; 0 or below means no next job. If two jobs
				// name the same next job, the later one in the list overwrites the earlier parent.
				if (snb.NEXT_JOB_1 > 0)
				{
					this.previousJobs[snb.NEXT_JOB_1] = snb;
				}
				if (snb.NEXT_JOB_2 > 0)
				{
					this.previousJobs[snb.NEXT_JOB_2] = snb;
				}
				if (snb.NEXT_JOB_3 > 0)
				{
					this.previousJobs[snb.NEXT_JOB_3] = snb;
				}
			}
		}

		/// <summary>
		/// Returns the job and all its descendants depth first: the job itself, then the whole
		/// subtree of NEXT_JOB_1, then _2, then _3. For example, job 1 with next jobs 2 and 3,
		/// where job 2 has next job 4, gives [1, 2, 4, 3]. The table must hold no cycle, because
		/// each call recurses with no visited set.
		/// </summary>
		public List<SNB> geu(int jobIdx)
		{
			List<SNB> list = new List<SNB>();
			SNB snb = this.gey(jobIdx);
			// An unknown job is logged and gives an empty list, which also drops that branch from
			// a parent's result.
			if (snb == null)
			{
				GameLog.Print("job : " + jobIdx);
				return list;
			}
			list.Add(snb);
			if (snb.NEXT_JOB_1 > 0)
			{
				List<SNB> list2 = this.geu(snb.NEXT_JOB_1);
				foreach (SNB item in list2)
				{
					list.Add(item);
				}
			}
			if (snb.NEXT_JOB_2 > 0)
			{
				List<SNB> list3 = this.geu(snb.NEXT_JOB_2);
				foreach (SNB item2 in list3)
				{
					list.Add(item2);
				}
			}
			if (snb.NEXT_JOB_3 > 0)
			{
				List<SNB> list4 = this.geu(snb.NEXT_JOB_3);
				foreach (SNB item3 in list4)
				{
					list.Add(item3);
				}
			}
			return list;
		}

		/// <summary>
		/// Walks parent links upward and collects every ancestor as a key with value 1, leaving
		/// jobIdx itself out. For example, if 4's parent is 2 and 2's parent is 1, gev(4) gives
		/// {2:1, 1:1} and gev(1) gives an empty map. A parent cycle would keep this loop running.
		/// </summary>
		public Dictionary<int, int> gev(int jobIdx)
		{
			Dictionary<int, int> dictionary = new Dictionary<int, int>();
			bool flag = true;
			while (flag)
			{
				if (this.previousJobs.ContainsKey(jobIdx))
				{
					SNB snb = this.previousJobs[jobIdx];
					dictionary[snb.JOB_IDX] = 1;
					jobIdx = snb.JOB_IDX;
				}
				else
				{
					flag = false;
				}
			}
			return dictionary;
		}

		/// <summary>
		/// Returns the direct parent only, or null for a root or unknown job.
		/// </summary>
		public SNB gew(int jobIdx)
		{
			if (this.previousJobs.ContainsKey(jobIdx))
			{
				return this.previousJobs[jobIdx];
			}
			return null;
		}

		public JMB gex(int jobIdx)
		{
			JMB result = null;
			if (this.jobInfos.TryGetValue(jobIdx, out result))
			{
				return result;
			}
			return null;
		}

		public SNB gey(int jobIdx)
		{
			SNB result = null;
			if (this.jobsByIdx.TryGetValue(jobIdx, out result))
			{
				return result;
			}
			return null;
		}

		/// <summary>
		/// Normal change: on response, GetEquipCharManager().U() runs before ParseJobChangeResult.
		/// </summary>
		public void B(long unitSeq, int jobIdx, Action<VLB> callback)
		{
			JobChangeRequest request = new JobChangeRequest();
			request.callback = callback;
			request.owner = this;
			QP qp = new QP("job/unit_job_change");
			qp.B("unit_seq", unitSeq);
			qp.B("job_idx", jobIdx);
			qp.B(new YO.VO(request.OnResponse), new Action<string>(request.OnError));
		}

		/// <summary>
		/// Tutorial variant: same path with tuto=1, and its response handler skips the U() call.
		/// </summary>
		public void C(long unitSeq, int jobIdx, Action<VLB> callback)
		{
			TutorialJobChangeRequest request = new TutorialJobChangeRequest();
			request.callback = callback;
			request.owner = this;
			QP qp = new QP("job/unit_job_change");
			qp.B("unit_seq", unitSeq);
			qp.B("job_idx", jobIdx);
			qp.B("tuto", 1);
			qp.B(new YO.VO(request.OnResponse), new Action<string>(request.OnError));
		}

		/// <summary>
		/// Instant variant: adds instant="Y" as a string; response handling matches the normal
		/// change.
		/// </summary>
		public void D(long unitSeq, int jobIdx, Action<VLB> callback)
		{
			InstantJobChangeRequest request = new InstantJobChangeRequest();
			request.callback = callback;
			request.owner = this;
			QP qp = new QP("job/unit_job_change");
			qp.B("unit_seq", unitSeq);
			qp.B("job_idx", jobIdx);
			qp.C("instant", "Y");
			qp.B(new YO.VO(request.OnResponse), new Action<string>(request.OnError));
		}

		/// <summary>
		/// Calls B(MEB.VBB.C) on the equip char manager after parsing, whatever RESULT says.
		/// </summary>
		private VLB ParseJobChangeResult(string json)
		{
			VLB vlb = LitJson2.JsonMapper.ToObject<VLB>(json);
			global::MainDataManager.GetEquipCharManager().B(MEB.VBB.C);
			return vlb;
		}

		/// <summary>
		/// The cost arrives as the INT_VALUE of a VLB and is passed to the RV callback as a plain
		/// int. No error handler is given, unlike the job changes.
		/// </summary>
		public void B(long unitSeq, int jobIdx, ZV.RV callback)
		{
			JobChangeCostRequest request = new JobChangeCostRequest();
			request.callback = callback;
			request.owner = this;
			QP qp = new QP("job/unit_job_change_cost");
			qp.B("unit_seq", unitSeq);
			qp.B("job_idx", jobIdx);
			qp.B(new YO.VO(request.OnResponse), null);
		}

		/// <summary>
		/// Same cost query, but with instant="Y".
		/// </summary>
		public void C(long unitSeq, int jobIdx, ZV.RV callback)
		{
			InstantJobChangeCostRequest request = new InstantJobChangeCostRequest();
			request.callback = callback;
			request.owner = this;
			QP qp = new QP("job/unit_job_change_cost");
			qp.B("unit_seq", unitSeq);
			qp.B("job_idx", jobIdx);
			qp.C("instant", "Y");
			qp.B(new YO.VO(request.OnResponse), null);
		}

		private int ParseCost(string json)
		{
			VLB vlb = LitJson2.JsonMapper.ToObject<VLB>(json);
			return vlb.INT_VALUE;
		}

		/// <summary>
		/// This request has no owner link. Its handler takes the typed VLB directly and calls the
		/// managers only when RESULT is true.
		/// </summary>
		public void B(long unitSeq, Action<VLB> callback)
		{
			JobResetRequest request = new JobResetRequest();
			request.callback = callback;
			QP qp = new QP("job/reset_job");
			qp.B("unit_seq", unitSeq);
			qp.B<VLB>(new Action<VLB>(request.OnResponse), null);
		}

		public void B(long unitSeq, Action<List<AwakenSkillInfo>> callback)
		{
			QP qp = new QP("unit/awaken_skills");
			qp.B("unit_seq", unitSeq);
			qp.C<List<AwakenSkillInfo>>(callback, null);
		}

		public void E(long unitSeq, int awakenSkillIdx, Action<VLB> callback)
		{
			QP qp = new QP("unit/buy_awaken_skills");
			qp.B("unit_seq", unitSeq);
			qp.B("awaken_skill_idx", awakenSkillIdx);
			qp.C<VLB>(callback, null);
		}

		public void G(long unitSeq, int awakenSkillIdx, Action<VLB> callback)
		{
			QP qp = new QP("unit/change_awaken_skills");
			qp.B("unit_seq", unitSeq);
			qp.B("awaken_skill_idx", awakenSkillIdx);
			qp.C<VLB>(callback, null);
		}

		private sealed class LoadCompletion
		{
			internal Action callback;

			/// <summary>
			/// The bool from KP is ignored, so the callback runs whether or not loading reported
			/// success.
			/// </summary>
			internal void OnLoaded(bool success)
			{
				this.callback.Invoke();
			}
		}

		private sealed class JobChangeRequest
		{
			internal Action<VLB> callback;

			internal ZV owner;

			internal void OnResponse(string json)
			{
				global::MainDataManager.GetEquipCharManager().U();
				VLB vlb = this.owner.ParseJobChangeResult(json);
				this.callback.Invoke(vlb);
			}

			/// <summary>
			/// The error string is not passed on; the caller sees only RESULT false and the fixed
			/// code.
			/// </summary>
			internal void OnError(string error)
			{
				VLB vlb = new VLB();
				vlb.RESULT_CODE = "NET_ERROR";
				vlb.RESULT = false;
				this.callback.Invoke(vlb);
			}
		}

		private sealed class TutorialJobChangeRequest
		{
			internal Action<VLB> callback;

			internal ZV owner;

			internal void OnResponse(string json)
			{
				VLB vlb = this.owner.ParseJobChangeResult(json);
				this.callback.Invoke(vlb);
			}

			internal void OnError(string error)
			{
				VLB vlb = new VLB();
				vlb.RESULT_CODE = "NET_ERROR";
				vlb.RESULT = false;
				this.callback.Invoke(vlb);
			}
		}

		private sealed class InstantJobChangeRequest
		{
			internal Action<VLB> callback;

			internal ZV owner;

			internal void OnResponse(string json)
			{
				global::MainDataManager.GetEquipCharManager().U();
				VLB vlb = this.owner.ParseJobChangeResult(json);
				this.callback.Invoke(vlb);
			}

			internal void OnError(string error)
			{
				VLB vlb = new VLB();
				vlb.RESULT_CODE = "NET_ERROR";
				vlb.RESULT = false;
				this.callback.Invoke(vlb);
			}
		}

		private sealed class JobChangeCostRequest
		{
			internal ZV.RV callback;

			internal ZV owner;

			internal void OnResponse(string json)
			{
				this.callback.Invoke(this.owner.ParseCost(json));
			}
		}

		private sealed class InstantJobChangeCostRequest
		{
			internal ZV.RV callback;

			internal ZV owner;

			internal void OnResponse(string json)
			{
				this.callback.Invoke(this.owner.ParseCost(json));
			}
		}

		private sealed class JobResetRequest
		{
			internal Action<VLB> callback;

			internal void OnResponse(VLB result)
			{
				if (result.RESULT)
				{
					global::MainDataManager.GetEquipCharManager().B(MEB.VBB.C);
					global::MainDataManager.GetBattleManager().B(TBB.GZ.B);
				}
				// The callback runs for both outcomes; when RESULT is true, it runs after the two
				// manager calls.
				this.callback.Invoke(result);
			}
		}

		public delegate void QV();

		public delegate void RV(int i);
	}
}
