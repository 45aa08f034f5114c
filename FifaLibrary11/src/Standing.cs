namespace FifaLibrary11
{
    /// <summary>
    /// One team's row of a career standings table: a squad of the career team_lookup table, whose
    /// ints 4..11 hold position, points, played, won, drawn, lost, goals for and goals against.
    /// </summary>
    public class Standing
    {
        #region Variables
        public Rtsg m_Rtsg;
        public int m_TeamId;
        public Team m_Team;
        public int m_Position;
        public int m_Points;
        public int m_Played;
        public int m_Won;
        public int m_Drawn;
        public int m_Lost;
        public int m_GoalsFor;
        public int m_GoalsAgainst;
        #endregion

        public Standing(Record r)
        {
            m_Rtsg = new Rtsg(r.KeyField[0]);
            m_TeamId = r.IntField[0];
            m_Position = r.IntField[4];
            m_Points = r.IntField[5];
            m_Played = r.IntField[6];
            m_Won = r.IntField[7];
            m_Drawn = r.IntField[8];
            m_Lost = r.IntField[9];
            m_GoalsFor = r.IntField[10];
            m_GoalsAgainst = r.IntField[11];
        }

        /// <summary>Writes only the standings fields; the squad itself belongs to TournamentList.</summary>
        public void Save(Record r)
        {
            r.IntField[4] = m_Position;
            r.IntField[5] = m_Points;
            r.IntField[6] = m_Played;
            r.IntField[7] = m_Won;
            r.IntField[8] = m_Drawn;
            r.IntField[9] = m_Lost;
            r.IntField[10] = m_GoalsFor;
            r.IntField[11] = m_GoalsAgainst;
        }

        public void LinkTeam(TeamList teamList)
        {
            m_Team = teamList.SearchId(m_TeamId) as Team;
        }
    }
}
