namespace FifaLibrary11
{
    /// <summary>
    /// One weather record: key 0 the stadium id, ints 0..3 the chances (percent) of clear,
    /// overcast, rainy and snowy weather there.
    /// </summary>
    public class Weather : IdObject
    {
        public int m_clear;
        public int m_overcast;
        public int m_rain;
        public int m_snow;

        public Weather(Record r) : base(r.KeyField[0])
        {
            m_clear = r.GetAndCheckIntField(0);
            m_overcast = r.GetAndCheckIntField(1);
            m_rain = r.GetAndCheckIntField(2);
            m_snow = r.GetAndCheckIntField(3);
        }

        public void Save(Record r)
        {
            r.KeyField[0] = Id;
            r.IntField[0] = m_clear;
            r.IntField[1] = m_overcast;
            r.IntField[2] = m_rain;
            r.IntField[3] = m_snow;
        }
    }
}
