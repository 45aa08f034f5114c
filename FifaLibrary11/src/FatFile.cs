/*
 * Maps each archived name to the number of the zdata archive that holds it. The constructor fills
 * m_Names, which keeps the file order for writing, and m_ZdataOf, which is used for lookups. Every
 * lookup first normalizes the name. Each zdata archive is opened only on first use and is set to
 * write itself at each change. Import and delete change the zdata archive, save it, and then
 * rewrite the whole fat index.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace FifaLibrary11
{
    /// <summary>
    /// data\fifa.fat, the index of the zdata archives: "FAT", 0x00, int32 entry count, then per entry
    /// its name (0-terminated, lower case, '/' separators) and the int32 number of the zdata_NN.big
    /// (in the fat file's folder) that holds it. Every change is written to disk at once.
    /// </summary>
    public class FatFile
    {
        #region Datas
        private string m_FatFileName;
        private string m_Folder;
        // archived name -> zdata number, in file order
        private ArrayList m_Names = new ArrayList();
        private Hashtable m_ZdataOf = new Hashtable();
        /// <summary>
        /// This is indexed directly by zdata number, so GetZdata can only take numbers 0 to 99.
        /// </summary>
        private FifaBigFile[] m_Zdata = new FifaBigFile[100];
        /// <summary>
        /// A value of -1 means no default has been set, and GetTargetZdata then searches for one.
        /// </summary>
        private int m_DefaultZdata = -1;
        #endregion

        #region Constructor
        public FatFile(string fatFileName)
        {
            m_FatFileName = fatFileName;
            m_Folder = Path.GetDirectoryName(fatFileName);
            // A missing fat file leaves the index empty, and the first import creates the file
            // through Save.
            if (!File.Exists(fatFileName)) return;
            FileStream fs = new FileStream(fatFileName, FileMode.Open, FileAccess.Read);
            BinaryReader r = new BinaryReader(fs);
            // A file shorter than 8 bytes, or one without the "FAT\0" mark, is read as an empty
            // index.
            if (fs.Length >= 8 && Encoding.ASCII.GetString(r.ReadBytes(4)) == "FAT\0")
            {
                int nEntries = r.ReadInt32();
                for (int i = 0; i < nEntries; i++)
                {
                    StringBuilder name = new StringBuilder();
                    for (byte c = r.ReadByte(); c != 0; c = r.ReadByte())
                        name.Append((char)c);
                    int zdata = r.ReadInt32();
                    // A name listed twice keeps its first position in the order, while its zdata
                    // number comes from the last entry read.
                    if (!m_ZdataOf.ContainsKey(name.ToString())) m_Names.Add(name.ToString());
                    m_ZdataOf[name.ToString()] = zdata;
                }
            }
            r.Close();
            fs.Close();
        }
        #endregion

        #region Zdata
        private static string Normalize(string name)
        {
            // For example, "Data\\Ball.FSH" becomes "data/ball.fsh", the stored form.
            return name.Replace('\\', '/').ToLowerInvariant();
        }

        private string ZdataFileName(int n)
        {
            // For example, 5 gives folder\zdata_05.big, because D2 pads the number to two digits.
            return m_Folder + "\\zdata_" + n.ToString("D2") + ".big";
        }

        private FifaBigFile GetZdata(int n)
        {
            if (m_Zdata[n] == null)
            {
                m_Zdata[n] = new FifaBigFile(ZdataFileName(n));
                m_Zdata[n].m_SaveOnChange = true;
            }
            return m_Zdata[n];
        }

        public void SetDefaultZdata(int n)
        {
            m_DefaultZdata = n;
        }

        /// <summary>New files go again to the highest-numbered zdata.</summary>
        public void ResetDefaultZdata()
        {
            m_DefaultZdata = -1;
        }

        private int GetTargetZdata()
        {
            // A default set with SetDefaultZdata always wins over the search below.
            if (m_DefaultZdata >= 0) return m_DefaultZdata;
            int highest = 0;
            foreach (int n in m_ZdataOf.Values)
                if (n > highest) highest = n;
            // Example: if the index uses 0, 1 and 3, the files zdata_99 down to zdata_04 are
            // checked, and the first one that exists is returned. If none exists, 3 is returned.
            // With an empty index the search ends at 0.
            for (int n = 99; n > highest; n--)
                if (File.Exists(ZdataFileName(n))) return n;
            return highest;
        }

        private void Save()
        {
            FileStream fs = new FileStream(m_FatFileName, FileMode.Create, FileAccess.Write);
            BinaryWriter w = new BinaryWriter(fs);
            w.Write(Encoding.ASCII.GetBytes("FAT\0"));
            w.Write(m_Names.Count);
            foreach (string name in m_Names)
            {
                // The names are written one byte per character, in the same way the constructor
                // reads them.
                w.Write(Encoding.ASCII.GetBytes(name));
                w.Write((byte)0);
                w.Write((int)m_ZdataOf[name]);
            }
            w.Close();
            fs.Close();
        }
        #endregion

        #region Archived files
        public bool IsArchivedFilePresent(string name)
        {
            // A null name counts as absent, so GetArchivedFile and DeleteFile then give null or
            // false.
            return name != null && m_ZdataOf.ContainsKey(Normalize(name));
        }

        public FifaFile GetArchivedFile(string name)
        {
            if (!IsArchivedFilePresent(name)) return null;
            string key = Normalize(name);
            return GetZdata((int)m_ZdataOf[key]).GetArchivedFile(key);
        }

        /// <summary>Writes the file uncompressed to folder\name.</summary>
        public bool ExportFile(string name, string folder)
        {
            FifaFile file = GetArchivedFile(name);
            if (file == null) return false;
            // The archived name is kept as a relative path under folder, with any '/' parts it
            // holds.
            return file.ExportAs(folder + "\\" + name);
        }

        public bool ImportFile(string fileName, bool delete, bool compress)
        {
            return ImportFileAs(fileName, Path.GetFileName(fileName), delete, compress);
        }

        /// <summary>
        /// Archives the file as archivedName: a file already archived is replaced in its zdata, a
        /// new one goes to the default zdata.
        /// </summary>
        public bool ImportFileAs(string fileName, string archivedName, bool delete, bool compress)
        {
            if (fileName == null || archivedName == null || !File.Exists(fileName)) return false;
            byte[] data = File.ReadAllBytes(fileName);
            // Data that is already compressed is left as it is, so it is never compressed twice.
            if (compress && !RefPack.IsCompressed(data))
                data = RefPack.Compress(data);
            string key = Normalize(archivedName);
            int n;
            // A name that is already archived stays in its own zdata, whatever the default is.
            if (m_ZdataOf.ContainsKey(key))
                n = (int)m_ZdataOf[key];
            else
            {
                n = GetTargetZdata();
                m_Names.Add(key);
                m_ZdataOf[key] = n;
            }
            FifaBigFile zdata = GetZdata(n);
            zdata.AddFile(key, data);
            zdata.Save();
            Save();
            // The source file is deleted only after both the zdata archive and the fat index have
            // been written.
            if (delete) File.Delete(fileName);
            return true;
        }

        public bool DeleteFile(string name)
        {
            if (!IsArchivedFilePresent(name)) return false;
            string key = Normalize(name);
            FifaBigFile zdata = GetZdata((int)m_ZdataOf[key]);
            zdata.Delete(key);
            zdata.Save();
            // Both collections are updated together so that the order list and the lookup table
            // name the same files.
            m_Names.Remove(key);
            m_ZdataOf.Remove(key);
            Save();
            return true;
        }
        #endregion
    }
}
