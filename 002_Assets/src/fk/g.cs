/*
 * Builds handler objects for a job's actions and for buffs. MK.B on a QK walks the job's E()
 * entries, runs each through the action factory and collects the EH results. The action factory
 * maps each concrete GSB type to its handler class, and the buff factory does the same for KSB
 * buffs, creating an SD from the buff's payload. Every handler gets the same SM scene and LK
 * context, and unmatched inputs are logged and return null.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

namespace A
{
    public static class MK
    {
        [NotNull]
        public static IEnumerable<EH> B([NotNull] this QK job, [NotNull] SM scene, [NotNull] LK context)
        {
            // The queue is filled eagerly and then returned, so every handler exists once this
            // method returns, not only when the caller enumerates; with no usable entries the
            // result is empty, not null.
            Queue<EH> queue = new Queue<EH>();
            // Entries are visited in E()'s order and the queue keeps it, so handlers come out in
            // the same order as the job's entries.
            foreach (GSB entry in job.E())
            {
                // Entries that aren't JSB become null here; the factory matches no type for null,
                // logs and returns null, so those entries are dropped.
                JSB exportAction = entry as JSB;
                GameLog.Print(exportAction != null);
                // The as-cast keeps only EH results; a non-null handler of another UH type is
                // skipped as well.
                var handler = B(exportAction, scene, context) as EH;
                if (handler != null)
                {
                    queue.Enqueue(handler);
                }
            }
            return queue;
        }

        [NotNull]
        public static UH B(this GSB action, SM scene, LK context)
        {
            // Type checks run top to bottom and the first match returns. KSB and JSB come first,
            // so an action of either kind gets BH or EH even if it would also fit a later check; a
            // new type must go above any check it would otherwise fall into.
            if (action is KSB)
            {
                return new BH(scene, action as KSB, context);
            }
            if (action is JSB)
            {
                return new EH(scene, (JSB)action, context);
            }
            if (action is ISB<WUB>)
            {
                return new GH(scene, (ISB<WUB>)action, context);
            }
            if (action is HSB<LWB>)
            {
                return new IH(scene, (HSB<LWB>)action, context);
            }
            if (action is HSB<NWB>)
            {
                return new JH(scene, (HSB<NWB>)action, context);
            }
            if (action is HSB<NTB>)
            {
                return new KH(scene, (HSB<NTB>)action, context);
            }
            if (action is HSB<WWB>)
            {
                return new NH(scene, (HSB<WWB>)action, context);
            }
            if (action is ISB<KXB>)
            {
                return new QH(scene, (ISB<KXB>)action, context);
            }
            if (action is ISB<EYB>)
            {
                return new SH(scene, (ISB<EYB>)action, context);
            }
            if (action is HSB<YUB>)
            {
                return new MF(scene, (HSB<YUB>)action, context);
            }
            if (action is HSB<BVB>)
            {
                return new NF(scene, (HSB<BVB>)action, context);
            }
            if (action is ISB<STB>)
            {
                return new LF(scene, (ISB<STB>)action, context);
            }
            if (action is ISB<PWB>)
            {
                return new PF(scene, (ISB<PWB>)action, context);
            }
            if (action is HSB<SXB>)
            {
                return new QF(scene, (HSB<SXB>)action, context);
            }
            if (action is HSB<TVB>)
            {
                return new RF(scene, (HSB<TVB>)action, context);
            }
            if (action is ISB<XVB>)
            {
                return new TF(scene, (ISB<XVB>)action, context);
            }
            if (action is HSB<GUB>)
            {
                return new UF(scene, (HSB<GUB>)action, context);
            }
            if (action is HSB<IUB>)
            {
                return new VF(scene, (HSB<IUB>)action, context);
            }
            if (action is HSB<KUB>)
            {
                return new ZF(scene, (HSB<KUB>)action, context);
            }
            if (action is HSB<FWB>)
            {
                return new WF(scene, (HSB<FWB>)action, context);
            }
            if (action is HSB<QVB>)
            {
                return new XF(scene, (HSB<QVB>)action, context);
            }
            if (action is HSB<UWB>)
            {
                return new YF(scene, (HSB<UWB>)action, context);
            }
            if (action is HSB<QXB>)
            {
                return new BG(scene, (HSB<QXB>)action, context);
            }
            if (action is HSB<MUB>)
            {
                return new CG(scene, (HSB<MUB>)action, context);
            }
            if (action is HSB<PSB>)
            {
                return new LH(scene, (HSB<PSB>)action, context);
            }
            GameLog.Print(action is ISB<EYB>);
            // Reached when nothing matched, including for a null action; the action is logged and
            // null is returned, which MK.B filters out.
            GameLog.Print("No Handler ExportAction: " + action);
            return null;
        }

        /// <summary>
        /// Builds the SD for a KSB buff owned by a BH: the first matching HSB type wins, and its
        /// handler gets owner, scene, the value from the buff's B(), target and context.
        /// </summary>
        public static SD B([NotNull] this KSB buff, [NotNull] BH owner, [NotNull] SM scene, TH target, LK context)
        {
            if (buff is HSB<PUB>)
            {
                return new TD(owner, scene, ((HSB<PUB>)buff).B(), target, context);
            }
            if (buff is HSB<JWB>)
            {
                return new VD(owner, scene, ((HSB<JWB>)buff).B(), target, context);
            }
            if (buff is HSB<HWB>)
            {
                return new WD(owner, scene, ((HSB<HWB>)buff).B(), target, context);
            }
            if (buff is HSB<SWB>)
            {
                return new XD(owner, scene, ((HSB<SWB>)buff).B(), target, context);
            }
            if (buff is HSB<FVB>)
            {
                return new ZD(owner, scene, ((HSB<FVB>)buff).B(), target, context);
            }
            if (buff is HSB<ZWB>)
            {
                return new AE(owner, scene, ((HSB<ZWB>)buff).B(), target, context);
            }
            if (buff is HSB<DXB>)
            {
                return new DE(owner, scene, ((HSB<DXB>)buff).B(), target, context);
            }
            if (buff is HSB<FXB>)
            {
                return new EE(owner, scene, ((HSB<FXB>)buff).B(), target, context);
            }
            if (buff is HSB<DWB>)
            {
                return new FE(owner, scene, ((HSB<DWB>)buff).B(), target, context);
            }
            if (buff is HSB<PTB>)
            {
                return new IE(owner, scene, ((HSB<PTB>)buff).B(), target, context);
            }
            if (buff is HSB<FTB>)
            {
                return new JE(owner, scene, ((HSB<FTB>)buff).B(), target, context);
            }
            if (buff is HSB<KVB>)
            {
                return new LE(owner, scene, ((HSB<KVB>)buff).B(), target, context);
            }
            if (buff is HSB<IVB>)
            {
                return new ME(owner, scene, ((HSB<IVB>)buff).B(), target, context);
            }
            if (buff is HSB<XSB>)
            {
                return new GE(owner, scene, ((HSB<XSB>)buff).B(), target, context);
            }
            if (buff is HSB<ZSB>)
            {
                return new HE(owner, scene, ((HSB<ZSB>)buff).B(), target, context);
            }
            if (buff is HSB<HXB>)
            {
                return new NE(owner, scene, ((HSB<HXB>)buff).B(), target, context);
            }
            if (buff is HSB<BTB>)
            {
                return new PE(owner, scene, ((HSB<BTB>)buff).B(), target, context);
            }
            if (buff is HSB<DVB>)
            {
                return new RE(owner, scene, ((HSB<DVB>)buff).B(), target, context);
            }
            if (buff is HSB<BWB>)
            {
                return new SE(owner, scene, ((HSB<BWB>)buff).B(), target, context);
            }
            if (buff is HSB<ZVB>)
            {
                return new XE(owner, scene, ((HSB<ZVB>)buff).B(), target, context);
            }
            if (buff is HSB<OXB>)
            {
                return new TE(owner, scene, ((HSB<OXB>)buff).B(), target, context);
            }
            // HSB<DTB> and HSB<JTB> both build a UE, each passing its own B() value.
            if (buff is HSB<DTB>)
            {
                return new UE(owner, scene, ((HSB<DTB>)buff).B(), target, context);
            }
            if (buff is HSB<JTB>)
            {
                return new UE(owner, scene, ((HSB<JTB>)buff).B(), target, context);
            }
            if (buff is HSB<MVB>)
            {
                return new VE(owner, scene, ((HSB<MVB>)buff).B(), target, context);
            }
            if (buff is HSB<OVB>)
            {
                return new WE(owner, scene, ((HSB<OVB>)buff).B(), target, context);
            }
            if (buff is HSB<ZVB>)
            {
                return new XE(owner, scene, ((HSB<ZVB>)buff).B(), target, context);
            }
            if (buff is HSB<HTB>)
            {
                return new YE(owner, scene, ((HSB<HTB>)buff).B(), target, context);
            }
            if (buff is HSB<LTB>)
            {
                return new ZE(owner, scene, ((HSB<LTB>)buff).B(), target, context);
            }
            if (buff is HSB<XXB>)
            {
                return new DF(owner, scene, ((HSB<XXB>)buff).B(), target, context);
            }
            if (buff is HSB<UXB>)
            {
                return new BF(owner, scene, ((HSB<UXB>)buff).B(), target, context);
            }
            if (buff is HSB<AYB>)
            {
                return new EF(owner, scene, ((HSB<AYB>)buff).B(), target, context);
            }
            if (buff is HSB<CYB>)
            {
                return new FF(owner, scene, ((HSB<CYB>)buff).B(), target, context);
            }
            if (buff is HSB<VVB>)
            {
                return new GF(owner, scene, ((HSB<VVB>)buff).B(), target, context);
            }
            if (buff is HSB<GYB>)
            {
                return new HF(owner, scene, ((HSB<GYB>)buff).B(), target, context);
            }
            if (buff is HSB<VSB>)
            {
                return new KE(owner, scene, ((HSB<VSB>)buff).B(), target, context);
            }
            // An unmatched buff is logged with its ToString() text and null is returned.
            GameLog.Print("No Handler CreateBuff: " + buff);
            return null;
        }
    }
}
