namespace FifaLibrary11
{
    /// <summary>
    /// The packed id of a tournament slot: squad in bits 0..5, group in 6..10, turn in 11..14 and
    /// tournament in 15..26. An id of -1 means no slot, and every part of it reads -1.
    /// </summary>
    public class Rtsg
    {
        private int m_RtsgId;
        private int m_TournamentId;
        private int m_TurnId;
        private int m_GroupId;
        private int m_SquadId;

        public Rtsg(int rtsgId)
        {
            RtsgId = rtsgId;
        }

        /// <summary>Setting the id splits it into its parts.</summary>
        public int RtsgId
        {
            get { return m_RtsgId; }
            set
            {
                m_RtsgId = value;
                if (value == -1)
                {
                    m_TournamentId = -1;
                    m_TurnId = -1;
                    m_GroupId = -1;
                    m_SquadId = -1;
                }
                else
                {
                    m_SquadId = value & 0x3F;
                    m_GroupId = (value >> 6) & 0x1F;
                    m_TurnId = (value >> 11) & 0x0F;
                    m_TournamentId = (value >> 15) & 0xFFF;
                }
            }
        }

        /// <summary>Setting a part rebuilds the id from the parts.</summary>
        public int TournamentId
        {
            get { return m_TournamentId; }
            set { m_TournamentId = value; BuildId(); }
        }

        public int TurnId
        {
            get { return m_TurnId; }
            set { m_TurnId = value; BuildId(); }
        }

        public int GroupId
        {
            get { return m_GroupId; }
            set { m_GroupId = value; BuildId(); }
        }

        public int SquadId
        {
            get { return m_SquadId; }
            set { m_SquadId = value; BuildId(); }
        }

        private void BuildId()
        {
            if (m_TournamentId < 0)
            {
                m_RtsgId = -1;
                return;
            }
            // A part of -1 next to a real tournament counts as 0.
            m_RtsgId = ((m_TournamentId & 0xFFF) << 15) | ((m_TurnId < 0 ? 0 : m_TurnId & 0x0F) << 11)
                | ((m_GroupId < 0 ? 0 : m_GroupId & 0x1F) << 6) | (m_SquadId < 0 ? 0 : m_SquadId & 0x3F);
        }

        public bool IsEqual(Rtsg rtsg)
        {
            return rtsg != null && rtsg.m_RtsgId == m_RtsgId;
        }
    }
}
