namespace FifaLibrary11
{
    /// <summary>
    /// One speech sample of a commentary .dat file, kept as its raw bytes.
    /// </summary>
    public class Sound
    {
        private byte[] m_Data;

        public int Length
        {
            get { return m_Data.Length; }
        }

        public Sound(byte[] data)
        {
            m_Data = data;
        }
    }
}
