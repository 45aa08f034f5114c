using System;
using System.IO;

namespace FifaLibrary11
{
    /// <summary>
    /// One file, either archived in a big (zdata or gui package) or on disk. Its bytes are read on
    /// first use and kept as stored (RefPack-compressed or not).
    /// </summary>
    public class FifaFile
    {
        #region Datas
        private string m_Name;
        private bool m_IsCompressed;
        private byte[] m_Data = null;

        // where the bytes come from: a disk file, or a slice of the big that holds the file
        private string m_PhysicalName = null;
        private FifaBigFile m_Owner = null;
        private string m_SourceName = null;
        private long m_Offset;
        private int m_Size;

        private MemoryStream m_WriteStream = null;
        private bool m_CompressOnRelease;

        public string Name
        {
            get { return m_Name; }
        }

        public bool IsCompressed
        {
            get { Load(); return m_IsCompressed; }
        }

        public int UncompressedSize
        {
            get
            {
                Load();
                return m_IsCompressed ? RefPack.GetUncompressedSize(m_Data) : m_Data.Length;
            }
        }
        #endregion

        #region Constructors
        public FifaFile(string path, bool isCompressed)
        {
            m_PhysicalName = path;
            m_Name = Path.GetFileName(path);
            m_IsCompressed = isCompressed;
        }

        internal FifaFile(FifaBigFile owner, string name, string sourceName, long offset, int size)
        {
            m_Owner = owner;
            m_Name = name;
            m_SourceName = sourceName;
            m_Offset = offset;
            m_Size = size;
        }

        internal FifaFile(FifaBigFile owner, string name, byte[] data)
        {
            m_Owner = owner;
            m_Name = name;
            SetData(data);
        }
        #endregion

        #region Bytes
        /// <summary>The bytes as stored in the archive or on disk.</summary>
        internal byte[] Data
        {
            get { Load(); return m_Data; }
        }

        internal void SetData(byte[] data)
        {
            m_Data = data;
            if (m_PhysicalName == null) m_IsCompressed = RefPack.IsCompressed(data);
        }

        private void Load()
        {
            if (m_Data != null) return;
            if (m_PhysicalName != null)
            {
                m_Data = File.ReadAllBytes(m_PhysicalName);
                return;
            }
            byte[] data = new byte[m_Size];
            FileStream fs = new FileStream(m_SourceName, FileMode.Open, FileAccess.Read);
            fs.Seek(m_Offset, SeekOrigin.Begin);
            int read = 0;
            while (read < m_Size)
            {
                int n = fs.Read(data, read, m_Size - read);
                if (n <= 0) break;
                read += n;
            }
            fs.Close();
            SetData(data);
        }

        internal byte[] GetUncompressedData()
        {
            Load();
            return m_IsCompressed ? RefPack.Decompress(m_Data) : m_Data;
        }

        public void Decompress()
        {
            Load();
            if (!m_IsCompressed) return;
            m_Data = RefPack.Decompress(m_Data);
            m_IsCompressed = false;
        }
        #endregion

        #region Reader and writer
        public BinaryReader GetReader()
        {
            return new BinaryReader(new MemoryStream(GetUncompressedData(), false));
        }

        public void ReleaseReader(BinaryReader r)
        {
            if (r != null) r.Close();
        }

        /// <summary>
        /// Returns a writer over size zero bytes; ReleaseWriter makes what was written the new
        /// content of the file (compressed when asked) and writes a disk file back at once.
        /// </summary>
        public BinaryWriter GetWriter(int size, bool compressed)
        {
            m_WriteStream = new MemoryStream(size);
            m_WriteStream.SetLength(size);
            m_CompressOnRelease = compressed;
            return new BinaryWriter(m_WriteStream);
        }

        public void ReleaseWriter(BinaryWriter w)
        {
            if (w == null || m_WriteStream == null) return;
            w.Flush();
            byte[] data = m_WriteStream.ToArray();
            w.Close();
            m_WriteStream = null;
            m_Data = m_CompressOnRelease ? RefPack.Compress(data) : data;
            m_IsCompressed = m_CompressOnRelease;
            if (m_PhysicalName != null)
                File.WriteAllBytes(m_PhysicalName, m_Data);
            else if (m_Owner != null)
                m_Owner.FileChanged();
        }
        #endregion

        #region Operations
        public void Rename(string newName)
        {
            m_Name = newName;
        }

        /// <summary>Writes the uncompressed bytes to folder\Name, making the folders it needs.</summary>
        public bool Export(string folder)
        {
            return ExportAs(folder + "\\" + m_Name);
        }

        /// <summary>Writes the uncompressed bytes to fileName, making the folders it needs.</summary>
        internal bool ExportAs(string fileName)
        {
            CreateFolderOf(fileName);
            File.WriteAllBytes(fileName, GetUncompressedData());
            return true;
        }

        /// <summary>Makes the folder that fileName goes in, if it names one.</summary>
        internal static void CreateFolderOf(string fileName)
        {
            string dir = Path.GetDirectoryName(fileName);
            if (dir != null && dir != "")
                Directory.CreateDirectory(dir);
        }
        #endregion
    }
}
