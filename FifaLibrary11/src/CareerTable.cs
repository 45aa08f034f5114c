using System.IO;

namespace FifaLibrary11
{
    /// <summary>
    /// A table of a career save. Its records are CareerRecords shaped like the fifa.db table of
    /// the same name (the reference table), or like the career block itself where fifa.db has no
    /// such table. String pointers count from StringBasePointer, the absolute offset of the
    /// table's string area in the save.
    /// </summary>
    public class CareerTable : Table
    {
        #region Fields
        private Table m_DbTable;

        public CareerRecord[] CareerRecords
        {
            get { return (CareerRecord[])m_Records; }
        }

        public int StringBasePointer
        {
            get { return m_StringBase; }
        }
        #endregion

        #region Constructor
        /// <summary>dbTable is fifa.db's table of the same name, or null.</summary>
        public CareerTable(string name, Table dbTable) : base(name, null)
        {
            m_DbTable = dbTable;
            m_Records = new CareerRecord[0];
        }
        #endregion

        #region Load, Save
        /// <summary>Reads the table block that starts at the reader's position.</summary>
        public override void Load(BinaryReader r)
        {
            m_TableDescriptor = new TableDescriptor(r);
            if (m_DbTable == null)
                m_DbTable = this;
            else
                m_TableDescriptor = m_DbTable.TableDescriptor;
            int nRecords = r.ReadInt32();
            m_StringBase = r.ReadInt32();
            // All records exist before any is read, so a table that is its own reference can be
            // searched while it loads.
            CareerRecord[] records = new CareerRecord[nRecords];
            for (int i = 0; i < nRecords; i++)
                records[i] = (CareerRecord)CreateRecord();
            m_Records = records;
            for (int i = 0; i < nRecords; i++)
                records[i].Load(r);
        }

        protected override int SaveRecord(BinaryWriter w, Record record, int stringOffset)
        {
            return ((CareerRecord)record).Save(w, stringOffset);
        }
        #endregion

        protected override Record CreateRecord()
        {
            return new CareerRecord(m_DbTable, this);
        }
    }
}
