using System.IO;
using System.Text;

namespace FifaLibrary11
{
    /// <summary>
    /// A database file (fifa.db, the language db): "DB", 0x00, 0x08, the table count, then per
    /// table its 0-terminated name and the absolute offset of its block, then the blocks.
    /// </summary>
    public class DbFile
    {
        private Table[] m_Table;

        public Table[] Table
        {
            get { return m_Table; }
        }

        public DbFile(string fileName)
        {
            using (BinaryReader r = new BinaryReader(new MemoryStream(File.ReadAllBytes(fileName))))
            {
                r.ReadBytes(4);
                int nTables = r.ReadInt32();
                m_Table = new Table[nTables];
                int[] offsets = new int[nTables];
                string[] names = new string[nTables];
                for (int i = 0; i < nTables; i++)
                {
                    names[i] = FifaUtil.ReadString(r, (int)r.BaseStream.Position);
                    r.BaseStream.Position += Encoding.UTF8.GetByteCount(names[i]) + 1;
                    offsets[i] = r.ReadInt32();
                }
                for (int i = 0; i < nTables; i++)
                {
                    r.BaseStream.Position = offsets[i];
                    m_Table[i] = new Table(names[i], null);
                    m_Table[i].Load(r);
                }
            }
        }

        /// <summary>The index of the table with that name, or -1.</summary>
        public int GetTableIndex(string name)
        {
            for (int i = 0; i < m_Table.Length; i++)
                if (m_Table[i].Name == name)
                    return i;
            return -1;
        }

        /// <summary>Writes the whole file again.</summary>
        public void Save(string fileName)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter w = new BinaryWriter(stream);
            w.Write(new byte[] { (byte)'D', (byte)'B', 0x00, 0x08 });
            w.Write(m_Table.Length);
            long[] offsetPositions = new long[m_Table.Length];
            for (int i = 0; i < m_Table.Length; i++)
            {
                w.Write(Encoding.ASCII.GetBytes(m_Table[i].Name));
                w.Write((byte)0);
                offsetPositions[i] = stream.Position;
                w.Write(0);
            }
            for (int i = 0; i < m_Table.Length; i++)
            {
                int blockOffset = (int)stream.Position;
                stream.Position = offsetPositions[i];
                w.Write(blockOffset);
                stream.Position = blockOffset;
                m_Table[i].Save(w);
            }
            w.Flush();
            File.WriteAllBytes(fileName, stream.ToArray());
        }
    }
}
