/*
 * Loads the stadiums table into an id list, links each stadium to its home team and its weather
 * entry, and writes the list back. Load has to run before the Link calls, because they turn the
 * stored ids into objects held by the team and weather lists. Save then rewrites the whole
 * stadiums table from the list.
 */
namespace FifaLibrary11
{
    public class StadiumList : IdArrayList
    {
        public StadiumList() : base(typeof(Stadium)) { }

        public StadiumList(DbFile fifaDbFile) : base(typeof(Stadium))
        {
            Load(fifaDbFile);
        }

        public void Load(DbFile fifaDbFile)
        {
            // Stadium ids span the limits of column 3 of the teams table.
            TableDescriptor td = fifaDbFile.Table[TI.teams].TableDescriptor;
            MinId = td.MinValues[3];
            MaxId = td.MaxValues[3];
            // Clearing first makes a second Load replace the stadiums instead of adding to them.
            Clear();
            Table t = fifaDbFile.Table[TI.stadiums];
            for (int i = 0; i < t.NRecords; i++)
                InsertId(new Stadium(t.Records[i]));
        }

        public void LinkTeam(TeamList teamList)
        {
            foreach (Stadium stadium in this)
                stadium.LinkTeam(teamList);
        }

        public void LinkWeather(WeatherList weatherList)
        {
            foreach (Stadium stadium in this)
                stadium.LinkWeather(weatherList);
        }

        /// <summary>The table is resized to the list and written in list order.</summary>
        public void Save(DbFile fifaDbFile)
        {
            Table t = fifaDbFile.Table[TI.stadiums];
            // Extra records are dropped and missing ones are created, so the table ends with one
            // record per stadium.
            t.ResizeRecords(Count);
            int i = 0;
            // Stadium.Save writes only the key, the name and ints 0, 6, 8 and 9, so any other
            // field of a reused record keeps its old value.
            foreach (Stadium stadium in this)
                stadium.Save(t.Records[i++]);
        }
    }
}
