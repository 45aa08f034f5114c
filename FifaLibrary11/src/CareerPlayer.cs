namespace FifaLibrary11
{
    /// <summary>
    /// A player as a career save holds it: the players record plus the wage the career pays.
    /// </summary>
    public class CareerPlayer : Player
    {
        public float m_wage;

        public CareerPlayer(Record r) : base(r)
        {
            m_wage = r.FloatField[c_WageField];
        }

        private const int c_WageField = 0;

        public void SaveCareerPlayer(Record r)
        {
            SavePlayer(r);
            r.FloatField[c_WageField] = m_wage;
        }

        /// <summary>The mean of the attributes of the role the player plays best.</summary>
        public float GetAverageRoleAttribute()
        {
            return GetBestPerformance();
        }
    }
}
