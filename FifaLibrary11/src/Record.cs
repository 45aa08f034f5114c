using System.IO;

namespace FifaLibrary11
{
    /// <summary>
    /// One record of a database table: its keys, floats, strings (with the pointers they were read
    /// from) and ints, in that order on disk.
    /// </summary>
    public class Record
    {
        #region Fields
        private TableDescriptor m_TableDescriptor;
        public int[] KeyField;
        public float[] FloatField;
        public string[] StringField;
        public int[] PtrToStringField;
        public int[] IntField;

        public TableDescriptor TableDescriptor
        {
            get { return m_TableDescriptor; }
        }
        #endregion

        /// <summary>A new record holds 0 keys and floats, empty strings and the lowest int values.</summary>
        public Record(TableDescriptor tableDescriptor)
        {
            m_TableDescriptor = tableDescriptor;
            KeyField = new int[tableDescriptor.NKeyFields];
            FloatField = new float[tableDescriptor.NFloatFields];
            StringField = new string[tableDescriptor.NStringFields];
            PtrToStringField = new int[tableDescriptor.NStringFields];
            IntField = (int[])tableDescriptor.MinValues.Clone();
            for (int i = 0; i < StringField.Length; i++)
                StringField[i] = string.Empty;
        }

        /// <summary>The int field clamped into the table's MinValues..MaxValues for that field.</summary>
        public int GetAndCheckIntField(int i)
        {
            int value = IntField[i];
            if (value < m_TableDescriptor.MinValues[i])
                value = m_TableDescriptor.MinValues[i];
            if (value > m_TableDescriptor.MaxValues[i])
                value = m_TableDescriptor.MaxValues[i];
            return value;
        }

        #region Load
        /// <summary>Reads a whole record; string pointers are offsets from stringBase.</summary>
        public bool Load(BinaryReader r, int stringBase)
        {
            LoadKeyFields(r);
            LoadFloatFields(r);
            for (int i = 0; i < PtrToStringField.Length; i++)
            {
                PtrToStringField[i] = r.ReadInt32();
                StringField[i] = FifaUtil.ReadString(r, stringBase + PtrToStringField[i]);
            }
            return LoadIntFields(r);
        }

        public void LoadKeyFields(BinaryReader r)
        {
            for (int i = 0; i < KeyField.Length; i++)
                KeyField[i] = r.ReadInt32();
        }

        public void LoadFloatFields(BinaryReader r)
        {
            for (int i = 0; i < FloatField.Length; i++)
                FloatField[i] = r.ReadSingle();
        }

        /// <summary>Reads the int fields; false when the stream ends before all of them are read.</summary>
        public bool LoadIntFields(BinaryReader r)
        {
            try
            {
                for (int i = 0; i < IntField.Length; i++)
                    IntField[i] = r.ReadInt32();
            }
            catch (EndOfStreamException)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region Save
        /// <summary>
        /// Writes the record and its strings: each string goes at stringOffset (absolute), its
        /// pointer is stringOffset - stringBase. Returns the offset after the last string written.
        /// </summary>
        public int Save(BinaryWriter w, int stringBase, int stringOffset)
        {
            SaveKeyFields(w);
            SaveFloatFields(w);
            for (int i = 0; i < StringField.Length; i++)
            {
                PtrToStringField[i] = stringOffset - stringBase;
                stringOffset = FifaUtil.WriteString(w, stringOffset, StringField[i]);
                w.Write(PtrToStringField[i]);
            }
            SaveIntFields(w);
            return stringOffset;
        }

        public void SaveKeyFields(BinaryWriter w)
        {
            for (int i = 0; i < KeyField.Length; i++)
                w.Write(KeyField[i]);
        }

        public void SaveFloatFields(BinaryWriter w)
        {
            for (int i = 0; i < FloatField.Length; i++)
                w.Write(FloatField[i]);
        }

        public void SaveIntFields(BinaryWriter w)
        {
            for (int i = 0; i < IntField.Length; i++)
                w.Write(IntField[i]);
        }
        #endregion
    }
}
