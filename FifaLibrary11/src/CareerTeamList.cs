namespace FifaLibrary11
{
    /// <summary>
    /// The teams of a career: the career's teams, teamwrite, teamplayerlinks and
    /// career_team_prestige tables. Save writes back the career tables that were read and the
    /// team names to the language.
    /// </summary>
    public class CareerTeamList : TeamList
    {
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
            SaveTeams(careerFile.CareerTables[CTI.teams], careerFile.CareerTables[CTI.teamwrite]);

            if (m_PlayerLinksFilled) SavePlayerLinks(careerFile.CareerTables[CTI.teamplayerlinks]);

            if (m_PrestigeFilled)
            {
                Table t = careerFile.CareerTables[CTI.career_team_prestige];
                t.ResizeRecords(Count);
                int i = 0;
                foreach (CareerTeam team in this) team.SaveCareerTeamPrestige(t.Records[i++]);
            }

            foreach (Team team in this) team.SaveLangTable();
        }
        #endregion
    }
}
