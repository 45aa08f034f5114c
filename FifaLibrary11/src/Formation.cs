namespace FifaLibrary11
{
    /// <summary>
    /// One formations record: key 0 the id, string 0 the name, int 11 the team it belongs to and,
    /// for each of the 11 playing roles, the fields PlayingRole reads (role ids at 0..10).
    /// </summary>
    public class Formation : IdObject
    {
        public string m_Name;
        public int m_teamid;
        public Team m_Team;
        private PlayingRole[] m_PlayingRoles = new PlayingRole[11];

        /// <summary>The roles a new formation starts with (a 4-4-2).</summary>
        private static readonly ERole[] s_DefaultRoles = new ERole[] {
            ERole.Goalkeeper, ERole.RightBack, ERole.RightCentralBack, ERole.LeftCentralBack, ERole.LeftBack,
            ERole.RightMidfielder, ERole.RightCentralMidfielder, ERole.LeftCentralMidfielder, ERole.LeftMidfielder,
            ERole.RightStriker, ERole.LeftStriker };

        public PlayingRole[] PlayingRoles
        {
            get { return m_PlayingRoles; }
        }

        /// <summary>A new formation of no team, with the default roles when the roles are loaded.</summary>
        public Formation(int formationId) : base(formationId)
        {
            m_Name = "Formation " + formationId.ToString();
            m_teamid = -1;
            if (FifaEnvironment.Roles == null)
                return;
            for (int i = 0; i < 11; i++)
            {
                Role role = (Role)FifaEnvironment.Roles.SearchId((int)s_DefaultRoles[i]);
                if (role != null)
                    m_PlayingRoles[i] = new PlayingRole(role);
            }
        }

        public Formation(Record r) : base(r.KeyField[0])
        {
            Load(r);
        }

        public void Load(Record r)
        {
            m_Name = r.StringField[0];
            m_teamid = r.GetAndCheckIntField(11);
            for (int i = 0; i < 11; i++)
                m_PlayingRoles[i] = new PlayingRole(r, i);
        }

        public void Save(Record r)
        {
            r.KeyField[0] = Id;
            r.StringField[0] = m_Name;
            r.IntField[11] = m_teamid;
            for (int i = 0; i < 11; i++)
            {
                if (m_PlayingRoles[i] != null)
                    m_PlayingRoles[i].Save(r, i);
            }
        }

        public void LinkTeam(Team team)
        {
            m_Team = team;
        }

        public void LinkRoles(RoleList roleList)
        {
            foreach (PlayingRole playingRole in m_PlayingRoles)
            {
                if (playingRole != null)
                    playingRole.LinkRole(roleList);
            }
        }

        public override string ToString()
        {
            return m_Name;
        }
    }
}
