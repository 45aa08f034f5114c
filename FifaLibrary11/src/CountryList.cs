/*
 * Keeps the records of fifa.db's country table as Country objects that can be looked up by id.
 * Load rebuilds the list from the table, and Save writes it back.
 */
namespace FifaLibrary11
{
    public class CountryList : IdArrayList
    {
        public CountryList() : base(typeof(Country)) { }

        public CountryList(DbFile fifaDbFile) : base(typeof(Country))
        {
            Load(fifaDbFile);
        }

        public void Load(DbFile fifaDbFile)
        {
            Table t = fifaDbFile.Table[TI.country];
            // The id limits are fixed at 0 to 255 and are not taken from the table descriptor.
            MinId = 0;
            MaxId = 255;
            // Clearing first means that a second Load replaces the list instead of adding to it.
            Clear();
            for (int i = 0; i < t.NRecords; i++)
                InsertId(new Country(t.Records[i]));
        }

        /// <summary>The table is resized to the list and written in list order.</summary>
        public void Save(DbFile fifaDbFile)
        {
            Table t = fifaDbFile.Table[TI.country];
            t.ResizeRecords(Count);
            int i = 0;
            foreach (Country country in this)
                country.Save(t.Records[i++]);
        }

        /// <summary>The country whose national team has that id, or null.</summary>
        public Country SearchNationalTeamId(int teamId)
        {
            foreach (Country country in this)
            {
                // The search goes in list order and returns the first country whose national team
                // id matches.
                if (country.m_nationalteamid == teamId)
                    return country;
            }
            return null;
        }
    }
}
