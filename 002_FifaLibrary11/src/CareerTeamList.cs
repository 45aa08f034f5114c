namespace FifaLibrary11
{
    /// <summary>
    /// The teams of a career: the career's teams, teamwrite, teamplayerlinks and
    /// career_team_prestige tables. Save writes back the career tables that were read and the
    /// team names to the language.
    /// </summary>
    public class CareerTeamList : TeamList
    {
        private bool m_PlayerLinksFilled;
        private bool m_PrestigeFilled;

        #region Constructor
        public CareerTeamList(CareerFile careerFile) : base(typeof(CareerTeam))
        {
            Load(careerFile);
        }
        #endregion

        #region Load
        /// <summary>Team ids span the limits of int 0 of the teams table, as in TeamList.</summary>
        public void Load(CareerFile careerFile)
        {
            Table t = careerFile.CareerTables[CTI.teams];
            MinId = t.TableDescriptor.MinValues[0];
            MaxId = t.TableDescriptor.MaxValues[0];
            Clear();
            for (int i = 0; i < t.NRecords; i++)
                InsertId(new CareerTeam(t.Records[i]));
            FillFromTeamwrite(careerFile.CareerTables[CTI.teamwrite]);
        }

        public void FillFromTeamplayerlinks(CareerTable t)
        {
            base.FillFromTeamplayerlinks(t);
            m_PlayerLinksFilled = true;
        }

        public void FillFromCareerTeamPrestige(CareerFile careerFile)
        {
            Table t = careerFile.CareerTables[CTI.career_team_prestige];
            for (int i = 0; i < t.NRecords; i++)
            {
                CareerTeam team = SearchId(t.Records[i].KeyField[0]) as CareerTeam;
                if (team != null) team.FillFromCareerTeamPrestige(t.Records[i]);
            }
            m_PrestigeFilled = true;
        }
        #endregion

        #region Save
        /// <summary>
        /// fifa.db keeps its own teams: only the career tables are written, and the names through
        /// Team.SaveLangTable.
        /// </summary>
        public void Save(DbFile fifaDbFile, CareerFile careerFile)
        {
            Table t = careerFile.CareerTables[CTI.teams];
            t.ResizeRecords(Count);
            int i = 0;
            foreach (Team team in this) team.SaveTeam(t.Records[i++]);

            t = careerFile.CareerTables[CTI.teamwrite];
            t.ResizeRecords(Count);
            i = 0;
            foreach (Team team in this) team.SaveTeamWrite(t.Records[i++]);

            if (m_PlayerLinksFilled)
            {
                int n = 0;
                foreach (Team team in this)
                    foreach (TeamPlayer teamPlayer in team.m_Roster)
                        if (teamPlayer.m_Player != null) n++;
                t = careerFile.CareerTables[CTI.teamplayerlinks];
                t.ResizeRecords(n);
                i = 0;
                foreach (Team team in this)
                    foreach (TeamPlayer teamPlayer in team.m_Roster)
                        if (teamPlayer.m_Player != null) team.SavePlayerLink(t.Records[i++], teamPlayer);
            }

            if (m_PrestigeFilled)
            {
                t = careerFile.CareerTables[CTI.career_team_prestige];
                t.ResizeRecords(Count);
                i = 0;
                foreach (CareerTeam team in this) team.SaveCareerTeamPrestige(t.Records[i++]);
            }

            foreach (Team team in this) team.SaveLangTable();
        }
        #endregion
    }
}
