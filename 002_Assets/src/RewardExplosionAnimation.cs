/*
 * CN spawns reward objects from one of two configured pools, sends them flying, then pulls them
 * toward a target. The constructor reads the speed, spread and pools from TeamCommon.gbr() and
 * picks the good or bad pool pair. The private spawners fill firstRewards or secondRewards. Public
 * B then hands one list over to a per-frame function that moves each reward and reports the share
 * still travelling.
 */
using A;
using System;
using System.Collections.Generic;
using UnityEngine;

#region Class: RewardExplosionAnimation

namespace A
{
    public sealed class CN
    {
        private readonly List<GameObject> firstRewards = new List<GameObject>();
        private readonly List<GameObject> secondRewards = new List<GameObject>();
        private readonly Vector3 targetSpread;
        private readonly YKB[] firstPool;
        private readonly YKB[] secondPool;
        private float speed;
        private readonly GameObject rewardRoot;

        public CN( bool B_IS_GOOD)
        {
            // Every spawned reward is parented under this root.
            this.rewardRoot = new GameObject( "rewards");
            CI bts_RewardPool = TeamCommon.gbr();
            this.speed = bts_RewardPool.W();
            this.targetSpread = bts_RewardPool.X();
            // true selects pools Y and Z; false selects AB and BB.
            this.firstPool = (B_IS_GOOD ? bts_RewardPool.Y() : bts_RewardPool.AB());
            this.secondPool = (B_IS_GOOD ? bts_RewardPool.Z() : bts_RewardPool.BB());
        }

        private void B( Vector3 B_INIT_POS)
        {
            B(firstRewards, firstPool, B_INIT_POS);
        }

        private void C( Vector3 B_INIT_POS)
        {
            B(secondRewards, secondPool, B_INIT_POS);
        }

        /// <summary>
        /// 좋은보상/쓰레기보상 터지는 효과
        /// </summary>
        private void B( List<GameObject> pRewards, YKB[] B_POOL, Vector3 B_INIT_POS)
        {
            if (B_POOL == null)
            {
                return;
            }
            foreach (YKB bts_RewardPool2 in B_POOL)
            {
                // Random.Range with integers excludes the upper bound, so +1 makes C reachable,
                // e.g. dfw 2 and C 4 give two to four copies of each pool entry.
                for (int num = UnityEngine.Random.Range( bts_RewardPool2.dfw, bts_RewardPool2.C+1); num > 0; num--)
                {
                    GameObject pReward = (GameObject)UnityEngine.Object.Instantiate( bts_RewardPool2.B, B_INIT_POS, Quaternion.identity);
                    pReward.transform.parent = this.rewardRoot.transform;
                    // Each velocity axis is drawn independently between the matching dfx and dfy
                    // components.
                    pReward.rigidbody.velocity = new Vector3( UnityEngine.Random.Range( bts_RewardPool2.dfx.x, bts_RewardPool2.dfy.x), 
                    											UnityEngine.Random.Range( bts_RewardPool2.dfx.y, bts_RewardPool2.dfy.y), 
                    											UnityEngine.Random.Range( bts_RewardPool2.dfx.z, bts_RewardPool2.dfy.z));
                    pRewards.Add(pReward);
                }
            }
        }

        /// <summary>
        /// 보상들이 흡수되는 형식의 이펙트
        /// </summary>
        public Func<float> B( bool B_IS_GOOD, Vector3 B_TARGET_POS)
        {
            // true pulls in secondRewards and false pulls in firstRewards.
            List<GameObject> pRewards = (B_IS_GOOD ? this.secondRewards : this.firstRewards);
            List<RewardTarget> pTargets = new List<RewardTarget>();
            foreach (GameObject pReward in pRewards)
            {
                if (pReward.rigidbody != null)
                {
                    // The physics body is removed so its velocity no longer competes with
                    // MoveTowards below.
                    UnityEngine.Object.Destroy(pReward.rigidbody);
                }
                // The offset's z is the reward's own z, added to B_TARGET_POS.z.
                Vector3 v3Rand = new Vector3(
                        UnityEngine.Random.Range( -this.targetSpread.x, this.targetSpread.x),
                        UnityEngine.Random.Range( -this.targetSpread.y, this.targetSpread.y),
                        pReward.transform.position.z);
                // 여기서, 타겟 포지션들을 미리 정해둔다.
                pTargets.Add( new RewardTarget( pReward, B_TARGET_POS + v3Rand));
            }
            // The list is emptied, so a second call with the same flag finds no rewards; pTargets
            // now owns them.
            pRewards.Clear();

            float pTargetsCount = (float) pTargets.Count;
            // Call the returned function once per frame; it returns the fraction still moving,
            // e.g. 4 of 10 gives 0.4, and 0 when none are left or none were taken.
            return delegate
            {
                // pos 만큼 이동시킨다.
                int num = pTargets.RemoveAll( (RewardTarget target) => {
                    // Arrival requires an exact zero distance; MoveTowards lands exactly on the
                    // target, so removal happens on the call after the reward lands.
                    if (Vector3.Distance( target.targetPos, target.reward.transform.position) == 0f)
                    {
                        RewardExplosion bts_RewardExplosion = target.reward.GetComponent<RewardExplosion>();
                        if (bts_RewardExplosion != null)
                        {
                            UnityEngine.Object.Instantiate( bts_RewardExplosion.prefab, target.reward.transform.position, Quaternion.identity);
                        }
                        UnityEngine.Object.Destroy(target.reward);
                        return true;
                    }
                    // Each call moves a reward at most speed * deltaTime.
                    target.reward.transform.position = Vector3.MoveTowards( target.reward.transform.position, target.targetPos, this.speed * Time.deltaTime);
                    return false;
                });
                if (pTargetsCount == 0f)
                {
                    return (float)pTargets.Count;
                }
                return ((float)pTargets.Count) / pTargetsCount;
            };
        }

        private void B( SM B_INST)
        {
            // The spawn point is the "Pivot/Center" position that fui returns for the SM instance.
            this.B( B_INST.I().fui( "Pivot/Center"));
        }

        private void C( SM B_INST)
        {
            this.C( B_INST.I().fui( "Pivot/Center"));
        }
    
#region Struct: RewardTarget
        /// <summary>
        /// Pairs a reward with the destination chosen for it when it was taken.
        /// </summary>
        private sealed class RewardTarget
        {
            // 보상들
            public GameObject reward;
            // 보상들 최종 목표 위치들
            public Vector3 targetPos;

            public RewardTarget( GameObject pObject, Vector3 B_POS)
            {
                this.reward = pObject;
                this.targetPos = B_POS;
            }
        }
#endregion
    }
}
#endregion
