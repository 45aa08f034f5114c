using System.Collections;

namespace FifaLibrary11
{
    /// <summary>
    /// The standings table of one group: its rows, sorted by position once linked.
    /// </summary>
    public class Classifica
    {
        public Rtsg m_Rtsg;
        public Group m_Group;
        public ArrayList m_Standings = new ArrayList();

        /// <summary>rtsg is the group's id, its squad part 0.</summary>
        public Classifica(Rtsg rtsg)
        {
            m_Rtsg = rtsg;
        }

        public void LinkTournament(TournamentList tournamentList)
        {
            m_Group = tournamentList.SearchGroup(m_Rtsg.TournamentId, m_Rtsg.TurnId, m_Rtsg.GroupId);
            m_Standings.Sort(new PositionComparer());
        }

        private class PositionComparer : IComparer
        {
            public int Compare(object x, object y)
            {
                return ((Standing)x).m_Position.CompareTo(((Standing)y).m_Position);
            }
        }
    }
}
