/*
 * Serializable data holders for unit resources: SN keeps prefabs with numeric defaults, TN keeps
 * four prefab slots, and UN gathers prefabs, offsets and flags behind small getters. Several UN
 * getters take a bool and return one of two paired fields, and B(GI) picks a prefab from one of
 * two TN sets using BattleScript.fth() and battleProcessConfig.
 */
using A;
using UnityEngine;

namespace A
{
    /// <summary>
    /// The initializers 40, 40, 2.35, 100 and 100 only set defaults for new instances; serialized
    /// values on an asset replace them.
    /// </summary>
    [System.Serializable]
    public sealed class SN
    {
        public UnityEngine.GameObject aht;
        public UnityEngine.GameObject ahu;
        public YUB                    ahv;
        public int                    B = 40;
        public int                    C = 40;
        public float                  ahr = 2.35f;
        public float                  ahs = 100f;
        public float                  D = 100f;
    }

    [System.Serializable]
    public sealed class TN
    {
        public UnityEngine.GameObject B;
        public UnityEngine.GameObject C;
        public UnityEngine.GameObject D;
        public UnityEngine.GameObject E;
    }

    [System.Serializable]
    public sealed class UN
    {
        public UnityEngine.GameObject ahw;
        public string                 ahx;
        public SN                     ahy;
        public UnityEngine.GameObject ahz;
        public float                  aia;
        public float                  aib = 1f;
        public float                  aic;
        public UnityEngine.GameObject aig;
        public UnityEngine.GameObject aih;
        public UnityEngine.GameObject G;
        public UnityEngine.GameObject H;
        public UnityEngine.GameObject I;
        public UnityEngine.GameObject J;
        public UnityEngine.GameObject K;
        public UnityEngine.GameObject M;
        public bool                   aid = true;
        public bool                   aie = true;
        public bool                   aif = true;
        public UnityEngine.Vector3    aii;
        public UnityEngine.Vector3    aij;
        public UnityEngine.GameObject N;
        public UnityEngine.GameObject O;
        public UnityEngine.GameObject P;
        public UnityEngine.GameObject Q;
        public TN                     ail;
        public TN                     aim;
        public string                 aik = "Pivot/Top";

        public UnityEngine.Vector3 B()
        {
            return this.aii;
        }
        
        public UnityEngine.Vector3 C()
        {
            return this.aij;
        }

        public float gad()
        {
            return this.aib;
        }

        public float gaf()
        {
            return this.aic;
        }

        /// <summary>
        /// B, C, D and E(bool) follow one pattern: false returns the first field of a pair and true
        /// the second, so B(true) returns H rather than aig.
        /// </summary>
        public UnityEngine.GameObject B(bool alternate)
        {
            if (alternate == false)
            {
                return this.aig;
            }
            return this.H;
        }

        public UnityEngine.GameObject C(bool alternate)
        {
            if (alternate == false)
            {
                return this.aih;
            }
            return this.I;
        }

        public UnityEngine.GameObject D(bool alternate)
        {
            if (alternate == false)
            {
                return this.G;
            }
            return this.J;
        }

        public UnityEngine.GameObject gae()
        {
            return this.K;
        }

        public UnityEngine.GameObject gag()
        {
            return this.M;
        }

        public float D()
        {
            return this.aia;
        }

        public UnityEngine.GameObject E(bool alternate)
        {
            if (alternate == false)
            {
                return this.N;
            }
            return this.O;
        }

        public UnityEngine.GameObject gai()
        {
            return this.Q;
        }

        /// <summary>
        /// Returns null for any owner that is not a BattleScript. fth() true selects aim, otherwise
        /// ail; the checks then run in order, so if HK.B succeeds for both GK.C and GK.D the E slot
        /// wins, and the B slot is the fallback when none succeed.
        /// </summary>
        public UnityEngine.GameObject B(GI owner)
        {
            BattleScript battle = owner as BattleScript;
            if (battle == null)
            {
                return null;
            }
            TN effectSet;
            if (battle.fth() == true)
            {
                effectSet = this.aim;
            }
            else
            {
                effectSet = this.ail;
            }
            if (HK.B(battle.battleProcessConfig, GK.C))
            {
                return effectSet.E;
            }
            
            if (HK.B(battle.battleProcessConfig, GK.D))
            {
                return effectSet.D;
            }
            
            if (HK.B(battle.battleProcessConfig, GK.G))
            {
                return effectSet.C;
            }
            
            return effectSet.B;
        }

        /// <summary>
        /// Static lookup that passes the flag to SecureJobPreset.B and returns its result
        /// unchanged.
        /// </summary>
        public static A.UN gah(bool alternate)
        {
            return global::SecureJobPreset.B(alternate);
        }
    
    }

}
