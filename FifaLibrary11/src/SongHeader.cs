/*
 * Reads and writes a song list binary as a fixed table of 50 records of 140 bytes each.
 * SongHeaders loads every record through one shared reader when it is constructed, and writes them
 * back in the same order through one writer. Each SongHeader holds a start marker, an 8-byte name,
 * three 40-byte text fields and an 8-byte descriptor. The name and text fields are stored as
 * fixed-width null-terminated byte fields.
 */
using System.IO;
using System.Collections;

namespace FifaLibrary11
{
    public class SongHeaders : ArrayList
    {
        private const int NSongs = 50;
        /// <summary>
        /// 140 = 4 + 8 + 3×40 + 8, which matches the reads in SongHeader.Load.
        /// </summary>
        private const int HeaderSize = 140;
        private FifaFile m_SongListBin;

        public SongHeaders(FifaFile songListBin)
        {
            m_SongListBin = songListBin;
            Load();
        }

        private void Load()
        {
            BinaryReader r = m_SongListBin.GetReader();
            for (int i = 0; i < NSongs; i++)
            {
                // The header is added even when Load returns false on a short stream, so the list
                // always holds 50 entries.
                SongHeader sh = new SongHeader();
                sh.Load(r);
                this.Add(sh);
            }
            m_SongListBin.ReleaseReader(r);
        }

        public void Save()
        {
            BinaryWriter w = m_SongListBin.GetWriter(NSongs * HeaderSize + 4, false);
            foreach (SongHeader ss in this)
                ss.Save(w);
            m_SongListBin.ReleaseWriter(w);
        }
    }

    public class SongHeader
    {
        private int m_StartMarker;
        private string m_Name;
        private string m_Info1;
        private string m_Info2;
        private string m_Info3;
        private byte[] m_Descriptor = new byte[8];

        public string Name
        {
            get { return m_Name; }
        }
        public string Info1
        {
            get { return m_Info1; }
            set { m_Info1 = value; }
        }
        public string Info2
        {
            get { return m_Info2; }
            set { m_Info2 = value; }
        }
        public string Info3
        {
            get { return m_Info3; }
            set { m_Info3 = value; }
        }

        /// <summary>
        /// Returns false without reading when fewer than 140 bytes remain. The fields then keep
        /// their defaults, so the strings stay null.
        /// </summary>
        public bool Load(BinaryReader r)
        {
            if ((r.BaseStream.Length - r.BaseStream.Position) >= 140)
            {
                m_StartMarker = r.ReadInt32();
                m_Name = FifaUtil.ReadNullTerminatedByteArray(r, 8);
                m_Info1 = FifaUtil.ReadNullTerminatedByteArray(r, 40);
                m_Info2 = FifaUtil.ReadNullTerminatedByteArray(r, 40);
                m_Info3 = FifaUtil.ReadNullTerminatedByteArray(r, 40);
                m_Descriptor = r.ReadBytes(8);
                return true;
            }
            return false;
        }

        public void Save(BinaryWriter w)
        {
            // Field order and widths mirror Load, so a saved record occupies 140 bytes.
            w.Write(m_StartMarker);
            FifaUtil.WriteNullTerminatedByteArray(w, m_Name, 8);
            FifaUtil.WriteNullTerminatedByteArray(w, m_Info1, 40);
            FifaUtil.WriteNullTerminatedByteArray(w, m_Info2, 40);
            FifaUtil.WriteNullTerminatedByteArray(w, m_Info3, 40);
            w.Write(m_Descriptor);
        }
    }
}
