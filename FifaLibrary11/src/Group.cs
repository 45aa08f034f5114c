namespace FifaLibrary11
{
    /// <summary>
    /// A group of a turn (one rtsg record) holding up to 64 squads.
    /// </summary>
    public class Group
    {
        public Turn m_Turn;
        public Rtsg m_Rtsg;
        public int m_GroupId;
        public int m_NSquads;
        public Squad[] m_Squads = new Squad[64];

        public Group()
        {
        }
    }
}
