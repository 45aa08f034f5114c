using System.Collections;

namespace FifaLibrary11
{
    /// <summary>
    /// One leagues record: key 0 the id (also the asset id of its tournament), string 0 the name,
    /// int 0 the country id, int 1 the level.
    /// </summary>
    public class League : IdObject
    {
        public string m_leaguename;
        public int m_countryid;
        public Country m_Country;
        public int m_level;
        public Tournament m_Tournament;
        /// <summary>The teams read from the league-team links.</summary>
        public ArrayList m_PlayingTeams = new ArrayList();

        public League(int leagueId) : base(leagueId)
        {
            m_leaguename = "League " + leagueId.ToString();
            m_level = 1;
        }

        public League(Record r) : base(r.KeyField[0])
        {
            Load(r);
        }

        public void Load(Record r)
        {
            m_leaguename = r.StringField[0];
            m_countryid = r.GetAndCheckIntField(0);
            m_level = r.GetAndCheckIntField(1);
        }

        public void Save(Record r)
        {
            r.KeyField[0] = Id;
            r.StringField[0] = m_leaguename;
            r.IntField[0] = m_countryid;
            r.IntField[1] = m_level;
        }

        public void LinkCountry(CountryList countryList)
        {
            m_Country = (Country)countryList.SearchId(m_countryid);
        }

        public override string ToString()
        {
            return m_leaguename;
        }
    }
}
