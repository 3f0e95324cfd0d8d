/*
 * Holds the battle's teams, relays three of each team's events to its own subscribers, and
 * computes counts and averages over them. B(KO[]) must run before the other members, which read
 * teams; it subscribes handlers on every team that forward through aki, akj and akk after a null
 * check. Unit counts use B(Action<SM>), which visits every unit of every team in array order.
 */
namespace A
{
    public sealed partial class OO
    {
        private KO.ZN aki;
        private KO.BO akj;
        private KO.YN akk;

        public event KO.ZN onAllTeamsOut
        {
            add
            {
                aki += value;
            }
            remove
            {
                aki -= value;
            }
        }
        public event KO.BO onHit
        {
            add
            {
                akj += value;
            }
            remove
            {
                akj -= value;
            }
        }
        public event KO.YN onSummonUnit
        {
            add
            {
                akk += value;
            }
            remove
            {
                akk -= value;
            }
        }

        public KO[] teams { get; private set; }

        /// <summary>
        /// The team-side events map to differently named relayed events: a character change is
        /// relayed as onHit and a team HP change as onSummonUnit.
        /// </summary>
        public void B(KO[] newTeams)
        {
            this.teams = newTeams;
            foreach (KO team in newTeams)
            {
                team.OnAllCharactersDead += new A.KO.ZN(this.HandleTeamOut);
                team.OnCharacterChanged += new A.KO.BO(this.HandleHit);
                team.OnTeamHpChanged += new A.KO.YN(this.HandleSummonUnit);
            }
        }

        /// <summary>
        /// The event is raised only when every team's HP rate is exactly 0. For example, rates 0
        /// and 0.4 return early, while 0 and 0 invoke the onAllTeamsOut subscribers.
        /// </summary>
        private void HandleTeamOut()
        {
            foreach (KO team in this.teams)
            {
                if (team.GetHpRate() != 0f)
                {
                    return;
                }
            }
        
            if (aki == null)
            {
                return;
            }
            
            aki();
        }

        private void HandleHit(SM unit)
        {
            if (akj == null)
            {
                return;
            }
            
            akj(unit);
        }

        private void HandleSummonUnit()
        {
            if (akk == null)
            {
                return;
            }
            
            akk();
        }

        public void B(System.Action<SM> action)
        {
            foreach (KO team in this.teams)
            {
                foreach (SM unit in team)
                {
                    action(unit);
                }
            }
        }

        /// <summary>
        /// Counts units whose fuu() equals unitType by closing over count in the lambda; with no
        /// units the result is 0.
        /// </summary>
        public int B(BUB unitType)
        {
            int count = 0;
            this.B((SM unit) =>
            {
                if (unit.fuu() == unitType)
                {
                    count++;
                }
            });
            return count;
        }

        public int gax()
        {
            return this.B(BUB.E);
        }

        public int gba()
        {
            return this.B(BUB.B);
        }

        public int gbb()
        {
            return this.B(BUB.D);
        }

        public int E()
        {
            return this.B(BUB.G);
        }

        public int G()
        {
            return this.B(BUB.C);
        }

        public bool gay()
        {
            foreach (KO team in this.teams)
            {
                if (team.HasAliveCharacter())
                {
                    return true;
                }
            }
        
            return false;
        }

        /// <summary>
        /// Averages per team, not per unit: rates 1.0 and 0.5 give 0.75 whatever the team sizes. An
        /// empty array returns 0 instead of dividing by zero.
        /// </summary>
        public float gaz()
        {
            int count = 0;
            float total = 0f;
            foreach (KO team in this.teams)
            {
                count++;
                total += team.GetHpRate();
            }
        
            if (count == 0)
            {
                return 0f;
            }
            
            return total / count;
        }
    
    }

}
