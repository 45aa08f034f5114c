namespace FifaLibrary11
{
    /// <summary>
    /// A career save (also a custom tournament or my-teams file): the container of a database
    /// file, read against fifa.db. A string pointer tagged 0 in its top byte takes the text of the
    /// fifa.db record with the same keys; a non-zero tag marks a text stored in the save.
    /// </summary>
    public class CareerFile
    {
        #region Fields
        private CareerTable[] m_CareerTables;
        private DbFile m_FifaDbFile;

        public CareerTable[] CareerTables
        {
            get { return m_CareerTables; }
        }

        public DbFile FifaDbFile
        {
            get { return m_FifaDbFile; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// langDb is not read here: the lists built on the save take their names from
        /// FifaEnvironment.Language.
        /// </summary>
        public CareerFile(string fileName, DbFile fifaDb, DbFile langDb)
        {
            m_FifaDbFile = fifaDb;
            Load(fileName);
            CTI.InitCTIAsFIFA10(this);
        }
        #endregion

        #region Load, Save
        private void Load(string fileName)
        {
            m_CareerTables = DbFile.LoadTables(fileName, delegate(string name)
            {
                int dbIndex = m_FifaDbFile.GetTableIndex(name);
                return new CareerTable(name, dbIndex >= 0 ? m_FifaDbFile.Table[dbIndex] : null);
            });
        }

        /// <summary>The index of the table with that name, or -1.</summary>
        public int GetTableIndex(string name)
        {
            return DbFile.GetTableIndex(m_CareerTables, name);
        }

        /// <summary>Writes the whole save again, every record through CareerRecord.Save.</summary>
        public void Save(string fileName)
        {
            DbFile.SaveTables(fileName, m_CareerTables);
        }
        #endregion
    }
}
