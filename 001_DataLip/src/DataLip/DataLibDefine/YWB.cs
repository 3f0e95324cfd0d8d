/*
 * Serializable table pairing eighteen AnimationClip fields with eighteen float speeds, each speed
 * 1 by default. B(Animation) pushes every pair onto the matching states of one Animation in a
 * single pass. B(Animation, FUB, float) picks one clip by FUB value, sets its speed and returns
 * that clip. Both go through SetClipSpeed, which finds the state by clip name and changes nothing
 * when the clip is null, the Animation is null or no state has that name.
 */
namespace A
{
    using System;
    using UnityEngine;

    [Serializable]
    public class YWB : object
    {
        /// <summary>
        /// Speeds pair with clips by position: ea with dz, eb with C, ec with D, and so on up to er
        /// with V.
        /// </summary>
        public float ea;
        public float eb;
        public float ec;
        public float ed;
        public float ee;
        public float ef;
        public float eg;
        public float eh;
        public float ei;
        public float ej;
        public float ek;
        public float el;
        public float em;
        public float en;
        public float eo;
        public float ep;
        public float eq;
        public float er;
        /// <summary>
        /// A clip may stay null; SetClipSpeed then returns at once and no speed is applied for it.
        /// </summary>
        public AnimationClip dz;
        public AnimationClip C;
        public AnimationClip D;
        public AnimationClip E;
        public AnimationClip G;
        public AnimationClip H;
        public AnimationClip I;
        public AnimationClip J;
        public AnimationClip K;
        public AnimationClip M;
        public AnimationClip N;
        public AnimationClip O;
        public AnimationClip P;
        public AnimationClip Q;
        public AnimationClip R;
        public AnimationClip S;
        public AnimationClip U;
        public AnimationClip V;
        /// <summary>
        /// Every speed starts at 1, so applying an unedited entry sets that state to speed 1.
        /// </summary>
        public YWB()
        {
            this.ea = 1f;
            this.eb = 1f;
            this.ec = 1f;
            this.ed = 1f;
            this.ee = 1f;
            this.ef = 1f;
            this.eg = 1f;
            this.eh = 1f;
            this.ei = 1f;
            this.ej = 1f;
            this.ek = 1f;
            this.el = 1f;
            this.em = 1f;
            this.en = 1f;
            this.eo = 1f;
            this.ep = 1f;
            this.eq = 1f;
            this.er = 1f;
        }

        /// <summary>
        /// Returns clip in every branch, so callers get the clip back whether or not a speed was
        /// set; only the AnimationState found under clip.name changes.
        /// </summary>
        private AnimationClip SetClipSpeed(Animation animation, AnimationClip clip, float speed)
        {
            // A null clip returns before the Animation is checked, so no error is logged for it.
            if (clip == null)
            {
                return clip;
            }
            // With a null Animation there is no state to look up, so the clip is returned after an
            // error naming the clip is logged.
            if (animation == null)
            {
                Debug.LogError(clip.name + " is Not Exist");
                return clip;
            }
            // The name indexer yields null when the Animation has no state by this name, which the
            // next check handles.
            AnimationState state = animation[clip.name];
            if (state == null)
            {
                return clip;
            }
            state.speed = speed;
            return clip;
        }

        /// <summary>
        /// Applies all eighteen pairs. With a null Animation each non-null clip logs its own error,
        /// so up to eighteen errors can appear.
        /// </summary>
        public void B(Animation B)
        {
            this.SetClipSpeed(B, this.dz, this.ea);
            this.SetClipSpeed(B, this.C, this.eb);
            this.SetClipSpeed(B, this.D, this.ec);
            this.SetClipSpeed(B, this.E, this.ed);
            this.SetClipSpeed(B, this.G, this.ee);
            this.SetClipSpeed(B, this.H, this.ef);
            this.SetClipSpeed(B, this.I, this.eg);
            this.SetClipSpeed(B, this.J, this.eh);
            this.SetClipSpeed(B, this.K, this.ei);
            this.SetClipSpeed(B, this.M, this.ej);
            this.SetClipSpeed(B, this.N, this.ek);
            this.SetClipSpeed(B, this.O, this.el);
            this.SetClipSpeed(B, this.P, this.em);
            this.SetClipSpeed(B, this.Q, this.en);
            this.SetClipSpeed(B, this.R, this.eo);
            this.SetClipSpeed(B, this.S, this.ep);
            this.SetClipSpeed(B, this.U, this.eq);
            this.SetClipSpeed(B, this.V, this.er);
        }

        /// <summary>
        /// Only the FUB.C case scales its stored speed by D; eb 1.2 and D 0.5 give 0.6. Every other
        /// case ignores D.
        /// </summary>
        public AnimationClip B(Animation B, FUB C, float D)
        {
            switch (C)
            {
                case FUB.C:
                    return this.SetClipSpeed(B, this.C, this.eb * D);
                case FUB.D:
                    return this.SetClipSpeed(B, this.D, this.ec);
                case FUB.E:
                    return this.SetClipSpeed(B, this.E, this.ed);
                case FUB.G:
                    return this.SetClipSpeed(B, this.G, this.ee);
                case FUB.H:
                    return this.SetClipSpeed(B, this.H, this.ef);
                case FUB.I:
                    return this.SetClipSpeed(B, this.I, this.eg);
                case FUB.J:
                    return this.SetClipSpeed(B, this.J, this.eh);
                case FUB.K:
                    return this.SetClipSpeed(B, this.K, this.ei);
                case FUB.M:
                    return this.SetClipSpeed(B, this.M, this.ej);
                // From here on the enum value and the clip field differ: FUB.P sets clip N, FUB.S
                // sets O, FUB.N sets P, FUB.U sets R, FUB.O sets S and FUB.R sets U.
                case FUB.P:
                    return this.SetClipSpeed(B, this.N, this.ek);
                case FUB.S:
                    return this.SetClipSpeed(B, this.O, this.el);
                case FUB.N:
                    return this.SetClipSpeed(B, this.P, this.em);
                case FUB.Q:
                    return this.SetClipSpeed(B, this.Q, this.en);
                case FUB.U:
                    return this.SetClipSpeed(B, this.R, this.eo);
                case FUB.O:
                    return this.SetClipSpeed(B, this.S, this.ep);
                case FUB.R:
                    return this.SetClipSpeed(B, this.U, this.eq);
                case FUB.V:
                    return this.SetClipSpeed(B, this.V, this.er);
                // Any FUB value without a case falls back to clip dz at speed ea.
                default:
                    return this.SetClipSpeed(B, this.dz, this.ea);
            }
        }

    }
}
