/*
 * A big is either read from disk, where its entries keep the source file name, offset and size, or
 * from the uncompressed data of a parent file, where each entry gets its own copy of its bytes.
 * The files are kept in m_Files in archive order. Save always rebuilds the whole archive, with the
 * data packed one after another in that order. It then writes the result either to disk or back
 * into the parent through its writer, keeping the parent's compression. Files call FileChanged,
 * which saves only when m_SaveOnChange is set.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace FifaLibrary11
{
    /// <summary>
    /// A BIGF archive: "BIGF", int32 file size, big-endian int32 entry count and header size, then
    /// per entry its big-endian offset and size and its 0-terminated name; the data follow.
    /// It sits on disk or, nested, inside a file of another big.
    /// </summary>
    public class FifaBigFile
    {
        #region Datas
        private string m_FileName = null;
        /// <summary>
        /// This is non-null only for a nested big, and it decides where Save writes.
        /// </summary>
        private FifaFile m_ParentFile = null;
        private ArrayList m_Files = new ArrayList();
        // set by FatFile: a zdata archive writes itself back at each change
        internal bool m_SaveOnChange = false;

        public int NFiles
        {
            get { return m_Files.Count; }
        }
        #endregion

        #region Constructors
        public FifaBigFile(string fileName)
        {
            m_FileName = fileName;
            // A missing file gives an empty archive, and Save later writes it at m_FileName.
            if (!File.Exists(fileName)) return;
            FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            BinaryReader r = new BinaryReader(fs);
            ReadIndex(r, fileName, null);
            r.Close();
            fs.Close();
        }

        public FifaBigFile(FifaFile archivedFile)
        {
            m_ParentFile = archivedFile;
            // For a nested big, the parent's whole content is taken in uncompressed form before
            // the index is read.
            byte[] data = archivedFile.GetUncompressedData();
            BinaryReader r = new BinaryReader(new MemoryStream(data, false));
            ReadIndex(r, null, data);
            r.Close();
        }

        private void ReadIndex(BinaryReader r, string sourceName, byte[] data)
        {
            // Input shorter than 16 bytes, or without the "BIGF" mark, leaves the archive with no
            // files.
            if (r.BaseStream.Length < 16 || Encoding.ASCII.GetString(r.ReadBytes(4)) != "BIGF") return;
            // The stored total size and, below, the header size are skipped, because the entries
            // are read one after another.
            r.ReadInt32();
            int nFiles = ReadBigEndian(r);
            ReadBigEndian(r);
            for (int i = 0; i < nFiles; i++)
            {
                int offset = ReadBigEndian(r);
                int size = ReadBigEndian(r);
                StringBuilder name = new StringBuilder();
                for (byte c = r.ReadByte(); c != 0; c = r.ReadByte())
                    name.Append((char)c);
                if (data == null)
                    m_Files.Add(new FifaFile(this, name.ToString(), sourceName, offset, size));
                else
                {
                    byte[] fileData = new byte[size];
                    // The offsets count from the start of the big, so each entry copies its size
                    // bytes straight out of the parent data.
                    Buffer.BlockCopy(data, offset, fileData, 0, size);
                    m_Files.Add(new FifaFile(this, name.ToString(), fileData));
                }
            }
        }

        private static int ReadBigEndian(BinaryReader r)
        {
            byte[] b = r.ReadBytes(4);
            // For example, the bytes 00 00 01 2C give 300.
            return (b[0] << 24) | (b[1] << 16) | (b[2] << 8) | b[3];
        }

        private static void WriteBigEndian(BinaryWriter w, int value)
        {
            // The high byte is written first, which is the inverse of ReadBigEndian.
            w.Write((byte)(value >> 24));
            w.Write((byte)(value >> 16));
            w.Write((byte)(value >> 8));
            w.Write((byte)value);
        }
        #endregion

        #region Archived files
        /// <summary>
        /// The file with that name, ignoring case; "*.ext" gives the first file whose name ends so.
        /// </summary>
        public FifaFile GetArchivedFile(string name)
        {
            if (name == null) return null;
            // For example, "*.fsh" is matched as the ending ".fsh". Any other name must match in
            // full.
            bool byExtension = name.StartsWith("*");
            string pattern = byExtension ? name.Substring(1) : name;
            foreach (FifaFile file in m_Files)
            {
                if (byExtension ? file.Name.EndsWith(pattern, StringComparison.OrdinalIgnoreCase)
                                : string.Equals(file.Name, pattern, StringComparison.OrdinalIgnoreCase))
                    return file;
            }
            return null;
        }

        public FifaFile GetArchivedFile(int i)
        {
            // An index out of range gives null and never throws.
            if (i < 0 || i >= m_Files.Count) return null;
            return (FifaFile)m_Files[i];
        }

        public bool ExportFile(string name, string folder)
        {
            FifaFile file = GetArchivedFile(name);
            if (file == null) return false;
            return file.Export(folder);
        }

        /// <summary>Adds the bytes under archivedName, replacing a file of that name.</summary>
        internal void AddFile(string archivedName, byte[] data)
        {
            FifaFile file = GetArchivedFile(archivedName);
            // A name that matches ignoring case keeps its entry and its place, while a new name is
            // added at the end.
            if (file != null)
                file.SetData(data);
            else
                m_Files.Add(new FifaFile(this, archivedName, data));
        }

        public bool ImportFileAs(string fileName, string archivedName, bool delete)
        {
            // A missing source returns false and changes nothing. The bytes are stored exactly as
            // they are read.
            if (!File.Exists(fileName)) return false;
            AddFile(archivedName, File.ReadAllBytes(fileName));
            if (delete) File.Delete(fileName);
            return true;
        }

        public bool Delete(string name)
        {
            FifaFile file = GetArchivedFile(name);
            if (file == null) return false;
            // Only the first file that matches is removed.
            m_Files.Remove(file);
            return true;
        }

        internal void FileChanged()
        {
            // Nothing happens unless FatFile has set the flag.
            if (m_SaveOnChange) Save();
        }
        #endregion

        #region Save
        /// <summary>Writes the archive to its file, or back into the file of the big that holds it.</summary>
        public void Save()
        {
            // The 16 bytes are the mark, the total size, the entry count and the header size.
            int headerSize = 16;
            byte[][] names = new byte[m_Files.Count][];
            byte[][] datas = new byte[m_Files.Count][];
            for (int i = 0; i < m_Files.Count; i++)
            {
                FifaFile file = (FifaFile)m_Files[i];
                names[i] = Encoding.ASCII.GetBytes(file.Name);
                datas[i] = file.Data;
                // Each entry takes 8 bytes for its offset and size, plus its name and a
                // terminating 0. For example, "a.fsh" and "bb.dat" give 16 + 14 + 15 = 45.
                headerSize += 8 + names[i].Length + 1;
            }
            int totalSize = headerSize;
            foreach (byte[] data in datas) totalSize += data.Length;

            MemoryStream ms = new MemoryStream(totalSize);
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(Encoding.ASCII.GetBytes("BIGF"));
            // The total size is written little-endian by BinaryWriter, while the count and header
            // size are written big-endian.
            w.Write(totalSize);
            WriteBigEndian(w, m_Files.Count);
            WriteBigEndian(w, headerSize);
            // The first file's data starts right after the header, and each later offset adds the
            // length of the data before it.
            int offset = headerSize;
            for (int i = 0; i < m_Files.Count; i++)
            {
                WriteBigEndian(w, offset);
                WriteBigEndian(w, datas[i].Length);
                w.Write(names[i]);
                w.Write((byte)0);
                offset += datas[i].Length;
            }
            foreach (byte[] data in datas) w.Write(data);
            w.Flush();
            byte[] bytes = ms.ToArray();
            w.Close();

            if (m_ParentFile != null)
            {
                // The parent's current compression setting is passed, so a compressed parent stays
                // compressed after the nested big is rewritten.
                BinaryWriter pw = m_ParentFile.GetWriter(bytes.Length, m_ParentFile.IsCompressed);
                pw.Write(bytes);
                m_ParentFile.ReleaseWriter(pw);
            }
            else
            {
                FifaFile.CreateFolderOf(m_FileName);
                File.WriteAllBytes(m_FileName, bytes);
            }
        }
        #endregion
    }
}
