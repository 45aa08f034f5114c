using System.IO;
using System.Text;

namespace FifaLibrary11
{
    /// <summary>
    /// One entry of the directory of an fsh: the 4-character name of an image and the offset of
    /// its block from the start of the fsh.
    /// </summary>
    public class FshImageDir
    {
        private string m_Name;
        internal int m_Offset;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        internal FshImageDir(BinaryReader r)
        {
            m_Name = Encoding.ASCII.GetString(r.ReadBytes(4)).TrimEnd('\0');
            m_Offset = r.ReadInt32();
        }

        internal void Save(BinaryWriter w)
        {
            FifaUtil.WriteNullTerminatedByteArray(w, m_Name, 4);
            w.Write(m_Offset);
        }
    }
}
