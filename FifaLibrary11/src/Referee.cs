namespace FifaLibrary11
{
    /// <summary>
    /// One referees record: key 0 the id, strings 0 and 1 the first name and surname, int 0 the
    /// country id.
    /// </summary>
    public class Referee : IdObject
    {
        public string m_firstname;
        public string m_surname;
        public int m_countryid;
        public Country m_Country;

        public Referee(Record r) : base(r.KeyField[0])
        {
            m_firstname = r.StringField[0];
            m_surname = r.StringField[1];
            m_countryid = r.GetAndCheckIntField(0);
        }

        public void Save(Record r)
        {
            r.KeyField[0] = Id;
            r.StringField[0] = m_firstname;
            r.StringField[1] = m_surname;
            r.IntField[0] = m_countryid;
        }

        public override string ToString()
        {
            return m_firstname + " " + m_surname;
        }
    }
}
