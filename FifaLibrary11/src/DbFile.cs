using System;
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
            m_Table = LoadTables(fileName, delegate(string name) { return new Table(name, null); });
        }

        /// <summary>
        /// Reads the table directory of a file in this layout, makes each table with createTable
        /// from its name, then loads its block. CareerFile reads its saves through this too.
        /// </summary>
        internal static T[] LoadTables<T>(string fileName, Func<string, T> createTable) where T : Table
        {
            using (BinaryReader r = new BinaryReader(new MemoryStream(File.ReadAllBytes(fileName))))
            {
                r.ReadBytes(4);
                int nTables = r.ReadInt32();
                T[] tables = new T[nTables];
                int[] offsets = new int[nTables];
                for (int i = 0; i < nTables; i++)
                {
                    string name = FifaUtil.ReadString(r, (int)r.BaseStream.Position);
                    r.BaseStream.Position += Encoding.UTF8.GetByteCount(name) + 1;
                    offsets[i] = r.ReadInt32();
                    tables[i] = createTable(name);
                }
                for (int i = 0; i < nTables; i++)
                {
                    r.BaseStream.Position = offsets[i];
                    tables[i].Load(r);
                }
                return tables;
            }
        }

        /// <summary>The index of the table with that name, or -1.</summary>
        public int GetTableIndex(string name)
        {
            return GetTableIndex(m_Table, name);
        }

        /// <summary>The index of the table with that name in tables, or -1.</summary>
        internal static int GetTableIndex(Table[] tables, string name)
        {
            for (int i = 0; i < tables.Length; i++)
                if (tables[i].Name == name)
                    return i;
            return -1;
        }

        /// <summary>Writes the whole file again.</summary>
        public void Save(string fileName)
        {
            SaveTables(fileName, m_Table);
        }

        /// <summary>Writes tables as a whole file in this layout, each block through its table's Save.</summary>
        internal static void SaveTables(string fileName, Table[] tables)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter w = new BinaryWriter(stream);
            w.Write(new byte[] { (byte)'D', (byte)'B', 0x00, 0x08 });
            w.Write(tables.Length);
            long[] offsetPositions = new long[tables.Length];
            for (int i = 0; i < tables.Length; i++)
            {
                w.Write(Encoding.ASCII.GetBytes(tables[i].Name));
                w.Write((byte)0);
                offsetPositions[i] = stream.Position;
                w.Write(0);
            }
            for (int i = 0; i < tables.Length; i++)
            {
                int blockOffset = (int)stream.Position;
                stream.Position = offsetPositions[i];
                w.Write(blockOffset);
                stream.Position = blockOffset;
                tables[i].Save(w);
            }
            w.Flush();
            File.WriteAllBytes(fileName, stream.ToArray());
        }
    }
}
