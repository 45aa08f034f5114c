using System.Collections;

namespace FifaLibrary11
{
    /// <summary>
    /// The standings rows of a career, one per record of its team_lookup table, in table order.
    /// </summary>
    public class StandingList : ArrayList
    {
        #region Constructor
        public StandingList(CareerFile careerFile)
        {
            Load(careerFile);
        }
        #endregion

        #region Load, Save
        public void Load(CareerFile careerFile)
        {
            Clear();
            Table t = careerFile.CareerTables[CTI.team_lookup];
            for (int i = 0; i < t.NRecords; i++)
                Add(new Standing(t.Records[i]));
        }

        /// <summary>
        /// Writes each row back to the record it came from: team_lookup keeps its records and
        /// their order in a career (TournamentList.Save only rewrites the team ids).
        /// </summary>
        public void Save(CareerFile careerFile)
        {
            Table t = careerFile.CareerTables[CTI.team_lookup];
            for (int i = 0; i < Count && i < t.NRecords; i++)
                ((Standing)this[i]).Save(t.Records[i]);
        }
        #endregion

        public void LinkTeam(TeamList teamList)
        {
            foreach (Standing s in this)
                s.LinkTeam(teamList);
        }
    }
}
