// Stands in for the game's database writer: this program's own code that writes fifa.db and the
// language db in the layout the game uses (little-endian): "DB", 0x00, 0x08; int32 table count;
// per table its 0-terminated name and the int32 absolute offset of its block. A block: int32
// counts of key, float, string and int fields; int32 MinValues[]; int32 MaxValues[]; int32 record
// count; int32 absolute offset of its string area; the records (keys, floats, string pointers
// relative to the string area, ints); the string area (0-terminated UTF-8 strings).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GameInstall
{
    /// <summary>One record: its key, float, string and int fields.</summary>
    public class DbRow
    {
        public int[] Keys;
        public float[] Floats;
        public string[] Strings;
        public int[] Ints;
    }

    /// <summary>A table: its name, field counts, int bounds and rows.</summary>
    public class DbTable
    {
        public string Name;
        public int NKeys, NFloats, NStrings, NInts;
        public int[] Min, Max;
        public List<DbRow> Rows = new List<DbRow>();

        /// <summary>Every int field gets the bounds 0..65535 until Bounds changes them.</summary>
        public DbTable(string name, int nKeys, int nFloats, int nStrings, int nInts)
        {
            Name = name;
            NKeys = nKeys;
            NFloats = nFloats;
            NStrings = nStrings;
            NInts = nInts;
            Min = new int[nInts];
            Max = new int[nInts];
            for (int i = 0; i < nInts; i++)
                Max[i] = 65535;
        }

        /// <summary>Sets the bounds of int field i; returns the table so calls can be chained.</summary>
        public DbTable Bounds(int i, int min, int max)
        {
            Min[i] = min;
            Max[i] = max;
            return this;
        }

        /// <summary>
        /// Adds a row. Missing trailing values are filled: keys and floats with 0, strings with "",
        /// ints with the field's lowest value. Any array may be null.
        /// </summary>
        public DbRow Add(int[] keys, string[] strings, int[] ints, float[] floats = null)
        {
            DbRow row = new DbRow();
            row.Keys = new int[NKeys];
            row.Floats = new float[NFloats];
            row.Strings = new string[NStrings];
            row.Ints = (int[])Min.Clone();
            for (int i = 0; i < NStrings; i++)
                row.Strings[i] = "";
            if (keys != null) Array.Copy(keys, row.Keys, Math.Min(keys.Length, NKeys));
            if (floats != null) Array.Copy(floats, row.Floats, Math.Min(floats.Length, NFloats));
            if (strings != null) Array.Copy(strings, row.Strings, Math.Min(strings.Length, NStrings));
            if (ints != null) Array.Copy(ints, row.Ints, Math.Min(ints.Length, NInts));
            Rows.Add(row);
            return row;
        }
    }

    /// <summary>A whole database file: tables in the order they are added.</summary>
    public class DbWriter
    {
        public List<DbTable> Tables = new List<DbTable>();

        /// <summary>
        /// Gives the pointer written for string field i of a row; by default the text goes into
        /// the table's string area (the stream passed) and the pointer is its offset there.
        /// </summary>
        public Func<DbTable, DbRow, int, MemoryStream, int> StringPointer = LocalString;

        public static int LocalString(DbTable t, DbRow row, int i, MemoryStream strings)
        {
            int pointer = (int)strings.Length;
            byte[] bytes = Encoding.UTF8.GetBytes(row.Strings[i] ?? "");
            strings.Write(bytes, 0, bytes.Length);
            strings.WriteByte(0);
            return pointer;
        }

        public DbTable AddTable(string name, int nKeys, int nFloats, int nStrings, int nInts)
        {
            DbTable t = new DbTable(name, nKeys, nFloats, nStrings, nInts);
            Tables.Add(t);
            return t;
        }

        /// <summary>The table with that name, or null.</summary>
        public DbTable this[string name]
        {
            get { return Tables.Find(t => t.Name == name); }
        }

        public byte[] ToBytes()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(new byte[] { (byte)'D', (byte)'B', 0, 8 });
            w.Write(Tables.Count);
            int headerSize = 8;
            foreach (DbTable t in Tables)
                headerSize += Encoding.ASCII.GetByteCount(t.Name) + 1 + 4;
            List<byte[]> blocks = new List<byte[]>();
            int offset = headerSize;
            foreach (DbTable t in Tables)
            {
                byte[] block = MakeBlock(t, offset);
                w.Write(Encoding.ASCII.GetBytes(t.Name));
                w.Write((byte)0);
                w.Write(offset);
                blocks.Add(block);
                offset += block.Length;
            }
            foreach (byte[] block in blocks)
                w.Write(block);
            return ms.ToArray();
        }

        public void Write(string fileName)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            File.WriteAllBytes(fileName, ToBytes());
        }

        /// <summary>A table block that will sit at blockOffset in the file.</summary>
        private byte[] MakeBlock(DbTable t, int blockOffset)
        {
            MemoryStream strings = new MemoryStream();
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(t.NKeys);
            w.Write(t.NFloats);
            w.Write(t.NStrings);
            w.Write(t.NInts);
            foreach (int v in t.Min) w.Write(v);
            foreach (int v in t.Max) w.Write(v);
            w.Write(t.Rows.Count);
            int recordSize = 4 * (t.NKeys + t.NFloats + t.NStrings + t.NInts);
            w.Write(blockOffset + (int)ms.Position + 4 + t.Rows.Count * recordSize);
            foreach (DbRow row in t.Rows)
            {
                foreach (int v in row.Keys) w.Write(v);
                foreach (float v in row.Floats) w.Write(v);
                for (int i = 0; i < t.NStrings; i++)
                    w.Write(StringPointer(t, row, i, strings));
                foreach (int v in row.Ints) w.Write(v);
            }
            w.Write(strings.ToArray());
            return ms.ToArray();
        }
    }
}
