using System;
using System.Collections;

namespace FifaLibrary11
{
    /// <summary>
    /// The games of a career, one per record of its fixtures table, in table order.
    /// </summary>
    public class FixtureList : ArrayList
    {
        #region Constructor
        public FixtureList(CareerFile careerFile)
        {
            Load(careerFile);
        }
        #endregion

        #region Load, Save
        public void Load(CareerFile careerFile)
        {
            Clear();
            Table t = careerFile.CareerTables[CTI.fixtures];
            for (int i = 0; i < t.NRecords; i++)
                Add(new Fixture(t.Records[i]));
        }

        /// <summary>
        /// Writes every fixture back, in list order, into a table of exactly Count records.
        /// </summary>
        public void Save(CareerFile careerFile)
        {
            Table t = careerFile.CareerTables[CTI.fixtures];
            t.ResizeRecords(Count);
            for (int i = 0; i < Count; i++)
                ((Fixture)this[i]).Save(t.Records[i]);
        }
        #endregion

        #region Dates
        /// <summary>The date of the earliest game (DateTime.MinValue when there is none).</summary>
        public DateTime GetFirstDate()
        {
            DateTime first = DateTime.MaxValue;
            foreach (Fixture f in this)
                if (f.m_GameDate < first) first = f.m_GameDate;
            return (Count == 0) ? DateTime.MinValue : first;
        }

        /// <summary>The date of the latest game (DateTime.MinValue when there is none).</summary>
        public DateTime GetLastDate()
        {
            DateTime last = DateTime.MinValue;
            foreach (Fixture f in this)
                if (f.m_GameDate > last) last = f.m_GameDate;
            return last;
        }
        #endregion

        #region Links
        /// <summary>
        /// Links both teams of every game by id. The tournament list is not needed here: a game's
        /// rtsg stays a key that is looked up in FifaEnvironment.Tournaments when shown.
        /// </summary>
        public void LinkTeams(TeamList teamList, TournamentList tournamentList)
        {
            foreach (Fixture f in this)
                f.LinkTeams(teamList);
        }
        #endregion
    }
}
