namespace FifaLibrary11
{
    /// <summary>
    /// A turn (stage) of a tournament holding up to 32 groups.
    /// </summary>
    public class Turn
    {
        public Tournament m_Tournament;
        public int m_TurnId;
        public int m_Stage;
        public int m_NGames;
        public int m_NGroups;
        public Group[] m_Groups = new Group[32];

        // Calendar
        public bool m_StartNextYear;
        public int m_StartMonth;
        public int m_StartWeek;
        public bool m_EndNextYear;
        public int m_EndMonth;
        public int m_EndWeek;
        public int m_Monday;
        public int m_Tuesday;
        public int m_Wednesday;
        public int m_Thursday;
        public int m_Friday;
        public int m_Saturday;
        public int m_Sunday;
        public bool m_UseAwayGoalRule;

        public Turn()
        {
        }

        /// <summary>
        /// nGroups is the new total: the group goes to index nGroups-1 with group id nGroups-1
        /// and an rtsg of this turn (squad 0).
        /// </summary>
        public Group AddGroup(int nGroups)
        {
            Group g = new Group();
            g.m_Turn = this;
            g.m_GroupId = nGroups - 1;
            g.m_NSquads = 0;
            g.m_Rtsg = new Rtsg(0);
            g.m_Rtsg.TurnId = m_TurnId;
            g.m_Rtsg.GroupId = g.m_GroupId;
            g.m_Rtsg.TournamentId = (m_Tournament != null) ? m_Tournament.Id : -1;
            m_Groups[nGroups - 1] = g;
            m_NGroups = nGroups;
            return g;
        }

        public override string ToString()
        {
            return "Turn " + (m_TurnId + 1).ToString();
        }
    }
}
