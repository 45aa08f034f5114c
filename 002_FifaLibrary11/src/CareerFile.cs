using System.IO;
using System.Text;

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
            using (BinaryReader r = new BinaryReader(new MemoryStream(File.ReadAllBytes(fileName))))
            {
                r.ReadBytes(4);
                int nTables = r.ReadInt32();
                m_CareerTables = new CareerTable[nTables];
                int[] offsets = new int[nTables];
                for (int i = 0; i < nTables; i++)
                {
                    string name = FifaUtil.ReadString(r, (int)r.BaseStream.Position);
                    r.BaseStream.Position += Encoding.UTF8.GetByteCount(name) + 1;
                    offsets[i] = r.ReadInt32();
                    int dbIndex = m_FifaDbFile.GetTableIndex(name);
                    m_CareerTables[i] = new CareerTable(name, dbIndex >= 0 ? m_FifaDbFile.Table[dbIndex] : null);
                }
                for (int i = 0; i < nTables; i++)
                {
                    r.BaseStream.Position = offsets[i];
                    m_CareerTables[i].Load(r);
                }
            }
        }

        /// <summary>The index of the table with that name, or -1.</summary>
        public int GetTableIndex(string name)
        {
            for (int i = 0; i < m_CareerTables.Length; i++)
                if (m_CareerTables[i].Name == name)
                    return i;
            return -1;
        }

        /// <summary>Writes the whole save again, every record through CareerRecord.Save.</summary>
        public void Save(string fileName)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter w = new BinaryWriter(stream);
            w.Write(new byte[] { (byte)'D', (byte)'B', 0x00, 0x08 });
            w.Write(m_CareerTables.Length);
            long[] offsetPositions = new long[m_CareerTables.Length];
            for (int i = 0; i < m_CareerTables.Length; i++)
            {
                w.Write(Encoding.ASCII.GetBytes(m_CareerTables[i].Name));
                w.Write((byte)0);
                offsetPositions[i] = stream.Position;
                w.Write(0);
            }
            for (int i = 0; i < m_CareerTables.Length; i++)
            {
                int blockOffset = (int)stream.Position;
                stream.Position = offsetPositions[i];
                w.Write(blockOffset);
                stream.Position = blockOffset;
                m_CareerTables[i].Save(w);
            }
            w.Flush();
            File.WriteAllBytes(fileName, stream.ToArray());
        }
        #endregion
    }
}
