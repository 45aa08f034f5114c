namespace FifaLibrary11
{
    /// <summary>
    /// One country record: key 0 the id, string 0 the database name, int 0 the id of its national
    /// team, int 1 the language string id of its name.
    /// </summary>
    public class Country : IdObject
    {
        public string m_DatabaseName;
        public string m_LanguageName;
        public int m_Stringid;
        public int m_nationalteamid;

        public Country(Record r) : base(r.KeyField[0])
        {
            Load(r);
        }

        /// <summary>The name comes from the language db; a missing string falls back to the database name.</summary>
        public void Load(Record r)
        {
            m_DatabaseName = r.StringField[0];
            m_nationalteamid = r.GetAndCheckIntField(0);
            m_Stringid = r.GetAndCheckIntField(1);
            m_LanguageName = null;
            if (FifaEnvironment.Language != null)
                m_LanguageName = FifaEnvironment.Language.GetString(m_Stringid);
            if (m_LanguageName == null || m_LanguageName == string.Empty)
                m_LanguageName = m_DatabaseName;
        }

        public void Save(Record r)
        {
            r.KeyField[0] = Id;
            r.StringField[0] = m_DatabaseName;
            r.IntField[0] = m_nationalteamid;
            r.IntField[1] = m_Stringid;
        }

        public override string ToString()
        {
            return m_LanguageName;
        }
    }
}
