using System.IO;

namespace FifaLibrary11
{
    /// <summary>
    /// The shape of a database table: how many key, float, string and int fields a record has,
    /// and the lowest and highest value allowed in each int field.
    /// </summary>
    public class TableDescriptor
    {
        #region Fields
        private int m_NKeyFields;
        private int m_NFloatFields;
        private int m_NStringFields;
        private int m_NIntFields;
        private int[] m_MinValues;
        private int[] m_MaxValues;

        public int NKeyFields
        {
            get { return m_NKeyFields; }
        }

        public int NFloatFields
        {
            get { return m_NFloatFields; }
        }

        public int NStringFields
        {
            get { return m_NStringFields; }
        }

        public int NIntFields
        {
            get { return m_NIntFields; }
        }

        public int[] MinValues
        {
            get { return m_MinValues; }
        }

        public int[] MaxValues
        {
            get { return m_MaxValues; }
        }

        /// <summary>Bytes of one record: every field takes 4 bytes.</summary>
        public int RecordSize
        {
            get { return 4 * (m_NKeyFields + m_NFloatFields + m_NStringFields + m_NIntFields); }
        }
        #endregion

        #region Constructors
        public TableDescriptor(int nKeyFields, int nFloatFields, int nStringFields, int nIntFields)
        {
            m_NKeyFields = nKeyFields;
            m_NFloatFields = nFloatFields;
            m_NStringFields = nStringFields;
            m_NIntFields = nIntFields;
            m_MinValues = new int[nIntFields];
            m_MaxValues = new int[nIntFields];
        }

        /// <summary>Reads the field counts and the int bounds that open a table block.</summary>
        public TableDescriptor(BinaryReader r)
            : this(r.ReadInt32(), r.ReadInt32(), r.ReadInt32(), r.ReadInt32())
        {
            for (int i = 0; i < m_NIntFields; i++)
                m_MinValues[i] = r.ReadInt32();
            for (int i = 0; i < m_NIntFields; i++)
                m_MaxValues[i] = r.ReadInt32();
        }
        #endregion

        public void Save(BinaryWriter w)
        {
            w.Write(m_NKeyFields);
            w.Write(m_NFloatFields);
            w.Write(m_NStringFields);
            w.Write(m_NIntFields);
            for (int i = 0; i < m_NIntFields; i++)
                w.Write(m_MinValues[i]);
            for (int i = 0; i < m_NIntFields; i++)
                w.Write(m_MaxValues[i]);
        }
    }
}
