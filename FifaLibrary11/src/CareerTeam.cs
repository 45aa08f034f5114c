namespace FifaLibrary11
{
    /// <summary>
    /// A team as a career save holds it (career teams table), with the prestige the career has
    /// given it (career_team_prestige).
    /// </summary>
    public class CareerTeam : Team
    {
        public CareerTeam(Record r) : base(r)
        {
        }

        /// <summary>Int 0 is the international prestige, int 1 the domestic prestige.</summary>
        public void FillFromCareerTeamPrestige(Record r)
        {
            m_internationalprestige = r.GetAndCheckIntField(0);
            m_domesticprestige = r.GetAndCheckIntField(1);
        }

        public void SaveCareerTeamPrestige(Record r)
        {
            r.KeyField[0] = Id;
            r.IntField[0] = m_internationalprestige;
            r.IntField[1] = m_domesticprestige;
        }
    }
}
