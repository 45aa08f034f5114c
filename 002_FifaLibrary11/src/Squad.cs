namespace FifaLibrary11
{
    /// <summary>
    /// A team slot of a group (one team_lookup record).
    /// </summary>
    public class Squad
    {
        public Group m_Group;
        public Rtsg m_Rtsg;
        public int m_SquadId;
        public int m_TeamId = -1;
        public string m_MediumName = string.Empty;
        private Rtsg m_MoveFromRtsg = new Rtsg(-1);
        private Rtsg m_MoveToRtsg = new Rtsg(-1);
        private Rtsg m_QualifyFromRtsg = new Rtsg(-1);

        public Squad(Rtsg rtsg)
        {
            m_Rtsg = rtsg;
            m_SquadId = rtsg.SquadId;
        }

        public Rtsg MoveFromRtsg
        {
            get { return m_MoveFromRtsg; }
            set { m_MoveFromRtsg = (value != null) ? value : new Rtsg(-1); }
        }

        public Rtsg MoveToRtsg
        {
            get { return m_MoveToRtsg; }
            set { m_MoveToRtsg = (value != null) ? value : new Rtsg(-1); }
        }

        public Rtsg QualifyFromRtsg
        {
            get { return m_QualifyFromRtsg; }
            set { m_QualifyFromRtsg = (value != null) ? value : new Rtsg(-1); }
        }
    }
}
