using System;
using System.IO;

namespace FifaLibrary11
{
    /// <summary>
    /// A named table of a database file: its descriptor and its records. On disk a table block is
    /// the descriptor, the record count, the absolute offset of its string area, the records and
    /// then the string area.
    /// </summary>
    public class Table
    {
        #region Fields
        protected string m_Name;
        protected TableDescriptor m_TableDescriptor;
        protected Record[] m_Records = new Record[0];
        protected int m_StringBase;

        public string Name
        {
            get { return m_Name; }
        }

        public TableDescriptor TableDescriptor
        {
            get { return m_TableDescriptor; }
        }

        public Record[] Records
        {
            get { return m_Records; }
        }

        public int NRecords
        {
            get { return m_Records.Length; }
        }
        #endregion

        #region Constructors
        public Table(string name, TableDescriptor tableDescriptor)
        {
            m_Name = name;
            m_TableDescriptor = tableDescriptor;
        }
        #endregion

        #region Load, Save
        /// <summary>Reads the table block that starts at the reader's position.</summary>
        public virtual void Load(BinaryReader r)
        {
            m_TableDescriptor = new TableDescriptor(r);
            int nRecords = r.ReadInt32();
            m_StringBase = r.ReadInt32();
            m_Records = new Record[nRecords];
            for (int i = 0; i < nRecords; i++)
            {
                m_Records[i] = CreateRecord();
                m_Records[i].Load(r, m_StringBase);
            }
        }

        /// <summary>Writes the table block at the writer's position and leaves the writer after it.</summary>
        public void Save(BinaryWriter w)
        {
            m_TableDescriptor.Save(w);
            w.Write(m_Records.Length);
            m_StringBase = (int)w.BaseStream.Position + 4 + m_Records.Length * m_TableDescriptor.RecordSize;
            w.Write(m_StringBase);
            int stringOffset = m_StringBase;
            for (int i = 0; i < m_Records.Length; i++)
                stringOffset = SaveRecord(w, m_Records[i], stringOffset);
            w.BaseStream.Position = stringOffset;
        }

        /// <summary>Writes one record of Save and returns the string offset after its strings.</summary>
        protected virtual int SaveRecord(BinaryWriter w, Record record, int stringOffset)
        {
            return record.Save(w, m_StringBase, stringOffset);
        }
        #endregion

        /// <summary>A new, empty record of this table (CareerTable makes career records).</summary>
        protected virtual Record CreateRecord()
        {
            return new Record(m_TableDescriptor);
        }

        /// <summary>
        /// Makes the table hold n records: the first ones are kept, new ones hold 0, "" and the
        /// lowest int values. The array keeps its element type.
        /// </summary>
        public void ResizeRecords(int n)
        {
            Record[] records = (Record[])Array.CreateInstance(m_Records.GetType().GetElementType(), n);
            for (int i = 0; i < n; i++)
                records[i] = (i < m_Records.Length) ? m_Records[i] : CreateRecord();
            m_Records = records;
        }

        /// <summary>The first record whose key fields equal those of r, or null.</summary>
        public Record SearchByKeys(Record r)
        {
            foreach (Record record in m_Records)
            {
                bool same = true;
                for (int k = 0; k < m_TableDescriptor.NKeyFields && same; k++)
                    same = (record.KeyField[k] == r.KeyField[k]);
                if (same)
                    return record;
            }
            return null;
        }
    }
}
