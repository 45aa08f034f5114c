namespace FifaLibrary11
{
    public class WeatherList : IdArrayList
    {
        public WeatherList(DbFile fifaDbFile) : base(typeof(Weather))
        {
            Load(fifaDbFile);
        }

        public void Load(DbFile fifaDbFile)
        {
            Table t = fifaDbFile.Table[TI.weather];
            // The list is cleared first, so calling Load again replaces the weather entries.
            Clear();
            for (int i = 0; i < t.NRecords; i++)
                InsertId(new Weather(t.Records[i]));
        }

        public void Save(DbFile fifaDbFile)
        {
            Table t = fifaDbFile.Table[TI.weather];
            // The table is resized to the list and written in list order.
            t.ResizeRecords(Count);
            int i = 0;
            foreach (Weather weather in this)
                weather.Save(t.Records[i++]);
        }
    }
}
