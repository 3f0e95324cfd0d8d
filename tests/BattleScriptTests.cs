/*
 * Three facts each build a BattleScript on a new GameObject through NewBattle, step it with
 * Host.Frame and check what I(), G() and H() return. Each fact ends by removing the objects it
 * made with DestroyImmediate.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The battle scene's clock (BattleScript as the battle world GI): 30 ticks a second from tick 1000,
    // held by the tutorials' QB() and let go by RB(); work handed to J() runs after the tick's elements.
    public class BattleScriptTests
    {
        /// <summary>
        /// The flag goes straight to ftm. The second fact shows that with false, I() stays at 1000
        /// through a frame until RB() is called.
        /// </summary>
        static BattleScript NewBattle(bool startsByItself)
        {
            GameObject go = new GameObject("Battle");
            BattleScript battle = go.AddComponent<BattleScript>();
            battle.ftm(startsByItself);
            return battle;
        }

        [Fact]
        public void TicksOnceAFrameAndStopsWhileHeld()
        {
            BattleScript battle = NewBattle(true);
            // Before any frame I() is 1000, and each Host.Frame adds one, so two frames give 1002.
            Assert.Equal(1000, battle.I());
            Host.Frame();
            Host.Frame();
            Assert.Equal(1002, battle.I());

            // While QB() holds, G() is true and a frame leaves I() at 1002. After RB() the next
            // frame gives 1003, so the held frame is skipped, not made up later.
            battle.QB();
            Assert.True(battle.G());
            Host.Frame();
            Assert.Equal(1002, battle.I());

            battle.RB();
            Assert.False(battle.G());
            Host.Frame();
            Assert.Equal(1003, battle.I());
            Object.DestroyImmediate(battle.gameObject);
        }

        [Fact]
        public void ATutorialsBattleWaitsForItsResume()
        {
            BattleScript battle = NewBattle(false);
            // Started with false, a whole frame passes without moving I() off 1000.
            Host.Frame();
            Assert.Equal(1000, battle.I());
            battle.RB();
            Host.Frame();
            Assert.Equal(1001, battle.I());
            Object.DestroyImmediate(battle.gameObject);
        }

        [Fact]
        public void RunsHandedWorkAfterTheTickAndDrawsFromItsSeed()
        {
            BattleScript battle = NewBattle(true);
            List<int> seen = new List<int>();
            // The work records I() when it runs. The value 1001 shows it ran in the first frame,
            // after that frame's step. The list still has one entry after a second frame, so
            // handed work runs only once.
            battle.J(() => seen.Add(battle.I()));
            Host.Frame();
            Assert.Equal(new List<int> { 1001 }, seen);
            Host.Frame();
            Assert.Single(seen);

            // Two battles given the same seed 7 must return the same 20 draws of H(0, 3), each
            // between 0 and 3 inclusive, as Assert.InRange checks.
            battle.seed = 7;
            BattleScript other = NewBattle(true);
            other.seed = 7;
            for (int i = 0; i < 20; i++)
            {
                int a = battle.H(0, 3);
                Assert.Equal(a, other.H(0, 3));
                Assert.InRange(a, 0, 3);
            }
            Object.DestroyImmediate(battle.gameObject);
            Object.DestroyImmediate(other.gameObject);
        }
    }
}
