using System;
using System.Collections;

namespace FifaLibrary11
{
    /// <summary>
    /// The TeamPlayers of a team. On a tie, the first one in roster order wins.
    /// </summary>
    public class Roster : ArrayList
    {
        public Roster(int capacity) : base(capacity) { }

        /// <summary>The player with the best performance in his best role; null when empty.</summary>
        public TeamPlayer GetBestPlayer()
        {
            return GetBest(teamPlayer => true, player => player.GetBestPerformance());
        }

        /// <summary>Like GetBestPlayer, among the starters (position below 32) only.</summary>
        public TeamPlayer GetBestTitolar()
        {
            return GetBest(teamPlayer => teamPlayer.m_position < 32, player => player.GetBestPerformance());
        }

        public TeamPlayer GetRoleBestPlayer(ERole role)
        {
            return GetBest(teamPlayer => true, player => player.GetRolePerformance(role));
        }

        /// <summary>The TeamPlayer with a player that counts and the highest score above -1; null if none.</summary>
        private TeamPlayer GetBest(Predicate<TeamPlayer> counts, Func<Player, int> score)
        {
            TeamPlayer best = null;
            int bestPerformance = -1;
            foreach (TeamPlayer teamPlayer in this)
            {
                if (teamPlayer.m_Player == null || !counts(teamPlayer)) continue;
                int performance = score(teamPlayer.m_Player);
                if (performance > bestPerformance)
                {
                    bestPerformance = performance;
                    best = teamPlayer;
                }
            }
            return best;
        }

        /// <summary>The lowest jersey number from 1 up that no player of the roster has.</summary>
        public int GetFreeNumber()
        {
            for (int number = 1; ; number++)
            {
                bool used = false;
                foreach (TeamPlayer teamPlayer in this)
                {
                    if (teamPlayer.m_jerseynumber == number)
                    {
                        used = true;
                        break;
                    }
                }
                if (!used) return number;
            }
        }

        public TeamPlayer SearchTeamPlayer(Player player)
        {
            foreach (TeamPlayer teamPlayer in this)
            {
                if (teamPlayer.m_Player == player) return teamPlayer;
            }
            return null;
        }
    }
}
