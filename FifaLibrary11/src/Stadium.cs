namespace FifaLibrary11
{
    /// <summary>
    /// One stadiums record: key 0 the id, string 0 the name, int 0 the home team, int 6 the net
    /// colour, int 8 the mowing pattern, int 9 the pitch surround. Its weather entry has the
    /// stadium's id.
    /// </summary>
    public class Stadium : IdObject
    {
        public string m_name;
        public int m_hometeamid;
        public Team m_HomeTeam;
        public int m_netcolor;
        public int m_mowpattern;
        public int m_pitchsurround;
        public Weather m_Weather;

        public Stadium(Record r) : base(r.KeyField[0])
        {
            Load(r);
        }

        public void Load(Record r)
        {
            m_name = r.StringField[0];
            m_hometeamid = r.GetAndCheckIntField(0);
            m_netcolor = r.GetAndCheckIntField(6);
            m_mowpattern = r.GetAndCheckIntField(8);
            m_pitchsurround = r.GetAndCheckIntField(9);
        }

        public void Save(Record r)
        {
            r.KeyField[0] = Id;
            r.StringField[0] = m_name;
            r.IntField[0] = m_hometeamid;
            r.IntField[6] = m_netcolor;
            r.IntField[8] = m_mowpattern;
            r.IntField[9] = m_pitchsurround;
        }

        public void LinkTeam(TeamList teamList)
        {
            m_HomeTeam = (Team)teamList.SearchId(m_hometeamid);
        }

        public void LinkWeather(WeatherList weatherList)
        {
            m_Weather = (Weather)weatherList.SearchId(Id);
        }

        public override string ToString()
        {
            return m_name;
        }
    }
}
