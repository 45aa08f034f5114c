using System.Collections;

namespace FifaLibrary11
{
    /// <summary>
    /// One standings table (Classifica) per group, built from the standings rows of a career.
    /// </summary>
    public class ClassificaList : ArrayList
    {
        public ClassificaList(StandingList standingList)
        {
            foreach (Standing s in standingList)
            {
                int groupRtsgId = s.m_Rtsg.RtsgId & ~0x3F;
                Classifica classifica = null;
                foreach (Classifica c in this)
                {
                    if (c.m_Rtsg.RtsgId == groupRtsgId)
                    {
                        classifica = c;
                        break;
                    }
                }
                if (classifica == null)
                {
                    classifica = new Classifica(new Rtsg(groupRtsgId));
                    Add(classifica);
                }
                classifica.m_Standings.Add(s);
            }
        }

        /// <summary>Links each table to its group and sorts its rows by position.</summary>
        public void LinkTournament(TournamentList tournamentList)
        {
            foreach (Classifica c in this)
                c.LinkTournament(tournamentList);
        }
    }
}
