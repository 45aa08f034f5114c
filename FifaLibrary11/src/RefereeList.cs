/*
 * Holds the referees keyed by id, loads and saves them through the referees table, and links each
 * one to its country. The referee kits are kept separately in a static array shared by every
 * instance.
 */
namespace FifaLibrary11
{
    public class RefereeList : IdArrayList
    {
        /// <summary>The referee kits: type 5 of the teams 6004..6014 (see KitList.Load), shared by every referee.</summary>
        public static Kit[] s_RefereeKits = new Kit[11];

        public RefereeList(DbFile fifaDbFile) : base(typeof(Referee))
        {
            Load(fifaDbFile);
        }

        public void Load(DbFile fifaDbFile)
        {
            Table t = fifaDbFile.Table[TI.referees];
            Clear();
            for (int i = 0; i < t.NRecords; i++)
                InsertId(new Referee(t.Records[i]));
        }

        public void LinkCountry(CountryList countryList)
        {
            foreach (Referee referee in this)
                referee.m_Country = (Country)countryList.SearchId(referee.m_countryid);
        }

        public static void LinkRefereeKits(KitList kitList)
        {
            // Index i takes the type 5 kit of team 6004 + i, and each call replaces the array
            // contents for every instance.
            for (int i = 0; i < s_RefereeKits.Length; i++)
                s_RefereeKits[i] = kitList.GetKit(6004 + i, 5);
        }

        public void Save(DbFile fifaDbFile)
        {
            Table t = fifaDbFile.Table[TI.referees];
            // The table is resized to the referee count, and record i receives the i-th referee in
            // list order.
            t.ResizeRecords(Count);
            int i = 0;
            foreach (Referee referee in this)
                referee.Save(t.Records[i++]);
        }
    }
}
