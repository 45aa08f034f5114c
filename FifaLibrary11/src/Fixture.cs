using System;

namespace FifaLibrary11
{
    /// <summary>
    /// One game of a career. Its game number packs the game index in the low 10 bits and the
    /// date (days from FifaUtil's day zero) in the next 22 bits, like the manager's last game.
    /// </summary>
    public class Fixture
    {
        #region Variables
        public Rtsg m_Rtsg;
        public Team m_HomeTeam;
        public Team m_AwayTeam;
        public int m_home_id;
        public int m_away_id;
        public int m_home_score;
        public int m_away_score;
        public DateTime m_GameDate;
        private int m_GameIndex;

        public static DateTime s_FirstGameDate;
        public static DateTime s_LastGameDate;
        private static int s_TodayGameNumber;
        private static DateTime s_TodayGameDate;
        #endregion

        #region Today
        /// <summary>
        /// The packed number of the last game played; 0 means none, and today is then the first
        /// game date.
        /// </summary>
        public static int TodayGameNumber
        {
            get { return s_TodayGameNumber; }
            set
            {
                s_TodayGameNumber = value;
                s_TodayGameDate = (value != 0) ? GameNumberToDate(value) : s_FirstGameDate;
            }
        }

        public static DateTime TodayGameDate
        {
            get { return s_TodayGameDate; }
        }

        private static DateTime GameNumberToDate(int gameNumber)
        {
            return FifaUtil.ConvertToDate(gameNumber >> 10 & 4194303);
        }
        #endregion

        #region Constructor
        public Fixture(Record r)
        {
            Load(r);
        }
        #endregion

        #region Load, Save
        private int GameNumber
        {
            get { return (FifaUtil.ConvertFromDate(m_GameDate) << 10) | m_GameIndex; }
        }

        public void Load(Record r)
        {
            m_GameIndex = r.KeyField[0] & 1023;
            m_GameDate = GameNumberToDate(r.KeyField[0]);
            m_Rtsg = new Rtsg(r.IntField[0]);
            m_home_id = r.IntField[1];
            m_away_id = r.IntField[2];
            m_home_score = r.IntField[3];
            m_away_score = r.IntField[4];
        }

        public void Save(Record r)
        {
            r.KeyField[0] = GameNumber;
            r.IntField[0] = m_Rtsg.RtsgId;
            r.IntField[1] = (m_HomeTeam != null) ? m_HomeTeam.Id : m_home_id;
            r.IntField[2] = (m_AwayTeam != null) ? m_AwayTeam.Id : m_away_id;
            r.IntField[3] = m_home_score;
            r.IntField[4] = m_away_score;
        }
        #endregion

        /// <summary>
        /// True when the game comes after today's game, so its date and teams may still change.
        /// </summary>
        public bool IsFuture()
        {
            return GameNumber > s_TodayGameNumber;
        }

        public void LinkTeams(TeamList teamList)
        {
            m_HomeTeam = teamList.SearchId(m_home_id) as Team;
            m_AwayTeam = teamList.SearchId(m_away_id) as Team;
        }
    }
}
