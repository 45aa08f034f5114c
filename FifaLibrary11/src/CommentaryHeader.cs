/*
 * Parses and rewrites the binary header that goes with a commentary sound bank. The header has a
 * 16-byte fixed block, a per-sample table of start blocks and option bytes, and a tail that is
 * kept byte for byte. Load reads the header from a stream, a disk file or a FifaFile. It picks a
 * target type from the speech id and takes the target id from the digits at the end of the file
 * name, and Save writes the same layout back. Rebuild recomputes the sample table from a
 * SoundCollection, SetTarget resolves the id to a game object, and UpdateName renames the header
 * for a new id. ConvertFrom08To09 rewrites a layout that is 4 bytes shorter, in place.
 */
using System;
using System.IO;

namespace FifaLibrary11
{
    /// <summary>
    /// Holds one parsed header. m_Name must be set before Load(BinaryReader) runs, because Load
    /// reads the target id from the name's trailing digits.
    /// </summary>
    public class CommentaryHeader
    {
        /// <summary>
        /// Used by the parameterless Save. It stays null when the object is built from a path or
        /// with the default constructor.
        /// </summary>
        private FifaFile m_FifaFile;
        /// <summary>
        /// File name without its extension. Its trailing digits carry the target id, and the part
        /// before them is the radix that UpdateName keeps.
        /// </summary>
        private string m_Name;
        private string m_TargetName;
        /// <summary>
        /// Set by SetTarget when a lookup succeeds. A failed lookup leaves the previous object in
        /// place.
        /// </summary>
        private IdObject m_TargetObject;
        /// <summary>
        /// The first Int16 of the header. It selects the target type, and the value 2040 also
        /// changes how the name is split into radix and number.
        /// </summary>
        private int m_SpeechId;
        /// <summary>
        /// The Int32 that Save writes. A value of -1 at load means no target. Load and the TargetId
        /// setter overwrite it with the id taken from the name, so the saved file follows the name.
        /// </summary>
        private int m_TargetReference;
        private int m_TargetId;
        private ETargetType m_TargetType;
        /// <summary>
        /// Its low nibble gives the option bytes per sample entry: 0 gives none, 2 gives two, and 1
        /// or 3 and above give one. The whole byte is written back unchanged.
        /// </summary>
        private int m_NOptionBytes;
        /// <summary>
        /// Read as a single byte, so it ranges from 0 to 255.
        /// </summary>
        private int m_NSamples;
        private byte m_Unknown1;
        private byte m_Unknown2;
        /// <summary>
        /// Rebuild sets this to the bank length in 256-byte blocks, minus one.
        /// </summary>
        private int m_TotalFileBlocks;
        private byte m_Unknown3;
        private byte m_Unknown4;
        private byte m_Unknown5;
        private byte m_Unknown6;
        private byte[] m_OptionByte0;
        private byte[] m_OptionByte1;
        /// <summary>
        /// Start of each sample in 256-byte blocks. The file stores each one as a byte-swapped
        /// Int16.
        /// </summary>
        private int[] m_SampleStartBlock;
        /// <summary>
        /// Number of unparsed bytes after the sample table, up to the length given to Load.
        /// </summary>
        private int m_TailLength;
        /// <summary>
        /// Starts at 256 bytes and grows when needed but never shrinks, so only the first
        /// m_TailLength bytes are meaningful.
        /// </summary>
        private byte[] m_Tail = new byte[256];
        /// <summary>
        /// The length passed to Load. Save() reuses it as the writer size.
        /// </summary>
        private int m_FileLength;

        public FifaFile theFifaFile
        {
            get { return m_FifaFile; }
            set { m_FifaFile = value; }
        }
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        public string HdrFileName
        {
            get { return Name + ".hdr"; }
        }
        public string DatFileName
        {
            get { return Name + ".dat"; }
        }
        public string TargetName
        {
            get { return m_TargetName; }
            set { m_TargetName = value; }
        }
        public IdObject TargetObject
        {
            get { return m_TargetObject; }
            set { m_TargetObject = value; }
        }
        public bool IsClonable
        {
            // True for any header whose target reference was not -1 at load, unless TargetType is
            // later reassigned.
            get { return m_TargetType != ETargetType.Undefined; }
        }
        public override string ToString()
        {
            if (IsClonable)
                return m_Name + " = " + m_TargetName;
            return m_Name;
        }
        public int TargetId
        {
            get { return m_TargetId; }
            // Also copies the id into the reference, so the next Save writes the new id.
            set
            {
                m_TargetId = value;
                m_TargetReference = m_TargetId;
            }
        }
        public ETargetType TargetType
        {
            get { return m_TargetType; }
            set { m_TargetType = value; }
        }
        public int NSamples
        {
            get { return m_NSamples; }
        }
        public int[] SampleStartBlock
        {
            // Returns the field's own array, so writes through it change what Save emits.
            get { return m_SampleStartBlock; }
        }
        public int FileLength
        {
            get { return m_FileLength; }
        }

        public CommentaryHeader()
        {
        }

        public CommentaryHeader(string fileName)
        {
            FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            BinaryReader r = new BinaryReader(fs);
            // The name is set before Load because Load reads the target id from its digits. The
            // header length is the whole stream length.
            m_TargetName = m_Name = Path.GetFileNameWithoutExtension(fileName);
            try
            {
                Load(r, (int)fs.Length);
            }
            finally
            {
                r.Close();
                fs.Close();
            }
        }

        /// <summary>
        /// When GetReader returns null, Load is skipped and the header stays empty. ReleaseReader
        /// is still called with that null reader.
        /// </summary>
        public CommentaryHeader(FifaFile fifaFile)
        {
            m_FifaFile = fifaFile;
            m_TargetName = m_Name = Path.GetFileNameWithoutExtension(fifaFile.Name);
            BinaryReader r = m_FifaFile.GetReader();
            if (r != null)
                Load(r, fifaFile.UncompressedSize);
            m_FifaFile.ReleaseReader(r);
        }

        public void Save(string fileName)
        {
            // FileMode.Create creates the file, or truncates it if it exists.
            FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
            BinaryWriter w = new BinaryWriter(fs);
            Save(w);
            w.Close();
            fs.Close();
        }

        /// <summary>
        /// Needs the FifaFile constructor, since m_FifaFile is otherwise null. The writer is sized
        /// with the length recorded at load.
        /// </summary>
        public void Save()
        {
            BinaryWriter w = m_FifaFile.GetWriter(m_FileLength, false);
            Save(w);
            m_FifaFile.ReleaseWriter(w);
        }

        /// <summary>
        /// Writes the fields in exactly the order Load reads them. Changing either method alone
        /// breaks round-tripping.
        /// </summary>
        public void Save(BinaryWriter w)
        {
            w.Write((Int16)m_SpeechId);
            w.Write((Byte)m_NOptionBytes);
            w.Write((Byte)m_NSamples);
            w.Write(m_TargetReference);
            w.Write(m_Unknown1);
            w.Write(m_Unknown2);
            w.Write(m_TotalFileBlocks);
            w.Write(m_Unknown5);
            w.Write(m_Unknown6);
            for (int i = 0; i < m_NSamples; i++)
            {
                // The value is cast to short, so only its low 16 bits are byte-swapped and
                // written.
                w.Write(FifaUtil.SwapEndian((short)m_SampleStartBlock[i]));
                if ((m_NOptionBytes & 0xF) >= 1) w.Write(m_OptionByte0[i]);
                if ((m_NOptionBytes & 0xF) == 2) w.Write(m_OptionByte1[i]);
            }
            // Writes the tail back unchanged.
            for (int i = 0; i < m_TailLength; i++)
                w.Write(m_Tail[i]);
        }

        public CommentaryHeader Clone()
        {
            // Shallow copy: the sample table, option byte arrays and tail buffer are shared with
            // the original. Load(src) gives separate sample arrays.
            return (CommentaryHeader)this.MemberwiseClone();
        }

        /// <summary>
        /// Grows the file by 4 bytes in place. With oN as original byte N, the result is [o0 o1 o4
        /// o5][target Int32][o6 o7 o8 o9][00 00][o10 onward]. Other I/O failures throw, so false is
        /// returned only when the file does not exist.
        /// </summary>
        public static bool ConvertFrom08To09(string fileName)
        {
            if (!File.Exists(fileName))
                return false;
            FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite); if (fs == null) return false;
            try
            {
                int fileSize = (int)fs.Length;
                // The buffer is 4 bytes longer so the shifted copy fits.
                byte[] bytes = new byte[fileSize + 4];
                fs.Read(bytes, 0, fileSize);
                // Copies backwards so the 4-byte shift to the right never overwrites bytes it has
                // not yet moved.
                for (int i = fileSize - 1; i >= 0; i--)
                    bytes[i + 4] = bytes[i];
                bytes[0] = bytes[4];
                bytes[1] = bytes[5];
                bytes[2] = bytes[8];
                bytes[3] = bytes[9];
                // bytes[6] and bytes[7] now hold original bytes 2 and 3. When both are 0xFF, the
                // target becomes the Int32 -1 that Load treats as no target.
                if (bytes[6] == 0xFF && bytes[7] == 0xFF)
                    bytes[4] = bytes[5] = bytes[6] = bytes[7] = 0xFF;
                else
                {
                    // Otherwise the number at the end of the file name is stored little-endian as
                    // the target.
                    int n = GetNameNumber(Path.GetFileNameWithoutExtension(fileName));
                    bytes[4] = (byte)((n >> 0) & 0xFF);
                    bytes[5] = (byte)((n >> 8) & 0xFF);
                    bytes[6] = (byte)((n >> 16) & 0xFF);
                    bytes[7] = (byte)((n >> 24) & 0xFF);
                }
                // Moves original bytes 6 to 9 down, then zeroes offsets 12 and 13. Load then reads
                // o8 and o9 as the low half of the Int32 TotalFileBlocks.
                bytes[8] = bytes[10];
                bytes[9] = bytes[11];
                bytes[10] = bytes[12];
                bytes[11] = bytes[13];
                bytes[12] = 0x00;
                bytes[13] = 0x00;
                // Rewrites the file from offset 0, leaving it fileSize + 4 bytes long.
                fs.Seek(0, SeekOrigin.Begin);
                fs.Write(bytes, 0, fileSize + 4);
            }
            finally
            {
                fs.Close();
                fs.Dispose();
            }
            return true;
        }

        /// <summary>
        /// Returns the name up to and including its last non-digit, so "abc00123" gives "abc". For
        /// speech id 2040 it appends "1", mirroring GetNameNumberAsString dropping the first digit,
        /// so radix plus number rebuilds the name. An all-digit name yields null, or "1" for 2040.
        /// </summary>
        public string GetNameRadix()
        {
            char[] digits = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
            string str = null;
            for (int i = m_Name.Length - 1; i >= 0; i--)
            {
                // IndexOfAny starting at i returns i only when the character at i is a digit. The
                // first mismatch while scanning backwards is therefore the last non-digit.
                if (m_Name.IndexOfAny(digits, i) != i)
                {
                    str = m_Name.Substring(0, i + 1);
                    break;
                }
            }
            if (m_SpeechId == 2040) str = str + "1";
            return str;
        }

        public int GetNameNumber()
        {
            // Returns -1 when Convert.ToInt32 throws, such as for an empty string or an
            // overflowing number. A null string from an all-digit name converts to 0.
            string str = GetNameNumberAsString();
            try { return Convert.ToInt32(str); }
            catch { return -1; }
        }

        /// <summary>
        /// Returns the trailing digits of the name. A name ending in a non-digit gives "", and an
        /// all-digit name gives null. With speech id 2040, "abc1234" gives "234".
        /// </summary>
        public string GetNameNumberAsString()
        {
            char[] digits = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
            string str = null;
            for (int i = m_Name.Length - 1; i >= 0; i--)
            {
                if (m_Name.IndexOfAny(digits, i) != i)
                {
                    str = m_Name.Substring(i + 1);
                    break;
                }
            }
            if (m_SpeechId == 2040 && !string.IsNullOrEmpty(str)) str = str.Substring(1);
            return str;
        }

        /// <summary>
        /// Static variant that works on a file name, with no adjustment for 2040. ConvertFrom08To09
        /// uses it.
        /// </summary>
        private static int GetNameNumber(string fileName)
        {
            string str = GetNameNumberAsString(fileName);
            try { return Convert.ToInt32(str); }
            catch { return -1; }
        }

        private static string GetNameNumberAsString(string fileName)
        {
            char[] digits = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
            string str = null;
            for (int i = fileName.Length - 1; i >= 0; i--)
            {
                if (fileName.IndexOfAny(digits, i) != i)
                {
                    str = fileName.Substring(i + 1);
                    break;
                }
            }
            return str;
        }

        public bool Load(BinaryReader r, int fileLength)
        {
            m_FileLength = fileLength;
            // Positions are measured from the header start, so the tail size stays correct when
            // the reader sits inside a larger stream.
            long headerPos = r.BaseStream.Position;
            m_SpeechId = r.ReadInt16();
            m_NOptionBytes = r.ReadByte();
            m_NSamples = r.ReadByte();
            m_TargetReference = r.ReadInt32();
            // A reference of -1 marks no target, and TargetId then keeps its previous value.
            if (m_TargetReference != -1)
            {
                // Called only after m_SpeechId is read, because the 2040 case strips a digit from
                // the name.
                string str = GetNameNumberAsString();
                // Maps the listed speech ids to Player, Stadium or Team, and any other id defaults
                // to Team. Load never produces League.
                switch (m_SpeechId)
                {
                    case 2034: m_TargetType = ETargetType.Stadium; break;
                    case 2017: m_TargetType = ETargetType.Player; break;
                    case 2018: m_TargetType = ETargetType.Player; break;
                    case 2019: m_TargetType = ETargetType.Player; break;
                    case 2010: m_TargetType = ETargetType.Player; break;
                    case 2011: m_TargetType = ETargetType.Player; break;
                    case 2003: m_TargetType = ETargetType.Player; break;
                    case 2004: m_TargetType = ETargetType.Player; break;
                    case 2012: m_TargetType = ETargetType.Player; break;
                    case 2020: m_TargetType = ETargetType.Player; break;
                    case 2013: m_TargetType = ETargetType.Player; break;
                    case 2005: m_TargetType = ETargetType.Player; break;
                    case 2014: m_TargetType = ETargetType.Player; break;
                    case 2015: m_TargetType = ETargetType.Player; break;
                    case 2006: m_TargetType = ETargetType.Player; break;
                    case 2021: m_TargetType = ETargetType.Player; break;
                    case 2007: m_TargetType = ETargetType.Team; break;
                    case 2022: m_TargetType = ETargetType.Team; break;
                    case 2008: m_TargetType = ETargetType.Team; break;
                    case 2016: m_TargetType = ETargetType.Team; break;
                    case 2059: m_TargetType = ETargetType.Player; break;
                    case 2060: m_TargetType = ETargetType.Player; break;
                    case 2048: m_TargetType = ETargetType.Player; break;
                    case 2061: m_TargetType = ETargetType.Player; break;
                    case 2062: m_TargetType = ETargetType.Player; break;
                    case 2045: m_TargetType = ETargetType.Player; break;
                    case 2032: m_TargetType = ETargetType.Team; break;
                    case 2033: m_TargetType = ETargetType.Team; break;
                    case 2040: m_TargetType = ETargetType.Player; break;
                    case 2041: m_TargetType = ETargetType.Player; break;
                    case 2026: m_TargetType = ETargetType.Player; break;
                    case 2023: m_TargetType = ETargetType.Player; break;
                    case 2024: m_TargetType = ETargetType.Player; break;
                    case 2042: m_TargetType = ETargetType.Player; break;
                    case 2050: m_TargetType = ETargetType.Player; break;
                    case 2065: m_TargetType = ETargetType.Player; break;
                    case 2027: m_TargetType = ETargetType.Player; break;
                    case 2066: m_TargetType = ETargetType.Player; break;
                    case 2051: m_TargetType = ETargetType.Player; break;
                    case 2028: m_TargetType = ETargetType.Player; break;
                    case 2052: m_TargetType = ETargetType.Player; break;
                    case 2053: m_TargetType = ETargetType.Player; break;
                    case 2076: m_TargetType = ETargetType.Player; break;
                    case 2083: m_TargetType = ETargetType.Player; break;
                    case 2133: m_TargetType = ETargetType.Player; break;
                    case 2134: m_TargetType = ETargetType.Player; break;
                    case 2136: m_TargetType = ETargetType.Player; break;
                    case 2138: m_TargetType = ETargetType.Player; break;
                    case 2140: m_TargetType = ETargetType.Player; break;
                    case 2142: m_TargetType = ETargetType.Player; break;
                    case 2143: m_TargetType = ETargetType.Player; break;
                    case 2144: m_TargetType = ETargetType.Player; break;
                    case 2146: m_TargetType = ETargetType.Player; break;
                    case 2147: m_TargetType = ETargetType.Player; break;
                    case 2148: m_TargetType = ETargetType.Player; break;
                    case 5439: m_TargetType = ETargetType.Player; break;
                    case 5440: m_TargetType = ETargetType.Player; break;
                    case 5551: m_TargetType = ETargetType.Player; break;
                    case 5553: m_TargetType = ETargetType.Player; break;
                    case 5554: m_TargetType = ETargetType.Player; break;
                    case 5555: m_TargetType = ETargetType.Player; break;
                    case 5556: m_TargetType = ETargetType.Player; break;
                    case 5557: m_TargetType = ETargetType.Player; break;
                    case 5558: m_TargetType = ETargetType.Player; break;
                    case 2067: m_TargetType = ETargetType.Team; break;
                    case 2068: m_TargetType = ETargetType.Stadium; break;
                    case 2030: m_TargetType = ETargetType.Team; break;
                    case 2054: m_TargetType = ETargetType.Team; break;
                    case 2056: m_TargetType = ETargetType.Team; break;
                    case 2043: m_TargetType = ETargetType.Team; break;
                    case 2044: m_TargetType = ETargetType.Team; break;
                    case 2055: m_TargetType = ETargetType.Team; break;
                    case 971: m_TargetType = ETargetType.Player; break;
                    case 2064: m_TargetType = ETargetType.Team; break;
                    case 2047: m_TargetType = ETargetType.Team; break;
                    case 2046: m_TargetType = ETargetType.Team; break;
                    case 1681: m_TargetType = ETargetType.Team; break;
                    case 2085: m_TargetType = ETargetType.Team; break;
                    case 5530: m_TargetType = ETargetType.Player; break;
                    case 5531: m_TargetType = ETargetType.Player; break;
                    case 5532: m_TargetType = ETargetType.Player; break;
                    case 5533: m_TargetType = ETargetType.Player; break;
                    case 5534: m_TargetType = ETargetType.Player; break;
                    case 5535: m_TargetType = ETargetType.Player; break;
                    default: m_TargetType = ETargetType.Team; break;
                }
                // When the name has trailing digits, the name wins over the file. For example,
                // "x00123" with a stored reference of 99 gives both TargetId and the reference
                // 123. Otherwise the stored reference is kept.
                if (str != null && str != string.Empty)
                {
                    m_TargetId = Convert.ToInt32(str);
                    if (m_TargetId != m_TargetReference)
                    {
                        m_TargetReference = m_TargetId;
                    }
                }
            }
            else
                m_TargetType = ETargetType.Undefined;
            m_Unknown1 = r.ReadByte();
            m_Unknown2 = r.ReadByte();
            m_TotalFileBlocks = r.ReadInt32();
            m_Unknown5 = r.ReadByte();
            m_Unknown6 = r.ReadByte();
            // The option arrays are sized to the sample count even when no option bytes are
            // present, so index i is always valid in Save and Load(src).
            m_OptionByte0 = new byte[m_NSamples];
            m_OptionByte1 = new byte[m_NSamples];
            m_SampleStartBlock = new int[m_NSamples];
            for (int i = 0; i < m_NSamples; i++)
            {
                m_SampleStartBlock[i] = FifaUtil.SwapEndian(r.ReadInt16());
                if ((m_NOptionBytes & 0xF) >= 1) m_OptionByte0[i] = r.ReadByte();
                if ((m_NOptionBytes & 0xF) == 2) m_OptionByte1[i] = r.ReadByte();
            }
            // The tail is whatever remains within fileLength. For example, fileLength 40 with 4
            // samples of one option byte reads 16 + 4×3 = 28 bytes, leaving a tail of 12. If
            // reading already ran past fileLength, the tail is 0.
            if (r.BaseStream.Position - headerPos > fileLength)
                m_TailLength = 0;
            else
                m_TailLength = fileLength - ((int)(r.BaseStream.Position - headerPos));
            // Grows the buffer only when the tail exceeds it.
            if (m_TailLength > m_Tail.Length)
                m_Tail = new byte[m_TailLength];
            for (int i = 0; i < m_TailLength; i++)
                m_Tail[i] = r.ReadByte();
            return true;
        }

        /// <summary>
        /// Copies all header data from src into fresh sample arrays, so later edits do not leak
        /// between the two. Name, target name, target object and FifaFile are not copied, and the
        /// receiver keeps its own.
        /// </summary>
        public bool Load(CommentaryHeader src)
        {
            m_FileLength = src.m_FileLength;
            m_SpeechId = src.m_SpeechId;
            m_TargetReference = src.m_TargetReference;
            m_TargetId = src.m_TargetId;
            m_TargetType = src.m_TargetType;
            m_NOptionBytes = src.m_NOptionBytes;
            m_NSamples = src.m_NSamples;
            m_Unknown1 = src.m_Unknown1;
            m_Unknown2 = src.m_Unknown2;
            m_Unknown3 = src.m_Unknown3;
            m_Unknown4 = src.m_Unknown4;
            m_Unknown5 = src.m_Unknown5;
            m_Unknown6 = src.m_Unknown6;
            m_TotalFileBlocks = src.m_TotalFileBlocks;
            m_OptionByte0 = new byte[m_NSamples];
            m_OptionByte1 = new byte[m_NSamples];
            m_SampleStartBlock = new int[m_NSamples];
            for (int i = 0; i < m_NSamples; i++)
            {
                m_SampleStartBlock[i] = src.m_SampleStartBlock[i];
                if ((m_NOptionBytes & 0xF) >= 1) m_OptionByte0[i] = src.m_OptionByte0[i];
                if ((m_NOptionBytes & 0xF) == 2) m_OptionByte1[i] = src.m_OptionByte1[i];
            }
            m_TailLength = src.m_TailLength;
            // The tail is copied into the receiver's own buffer, which is replaced only when too
            // small.
            if (m_TailLength > m_Tail.Length)
                m_Tail = new byte[m_TailLength];
            for (int i = 0; i < m_TailLength; i++)
                m_Tail[i] = src.m_Tail[i];
            return true;
        }

        /// <summary>
        /// Sets each start block to the total length of the earlier sounds divided by 256, rounded
        /// down. For example, sounds of 0x300 and 0x200 bytes give starts 0 and 3, and a total of
        /// 0x500/0x100 − 1 = 4. The collection must not hold more sounds than the existing sample
        /// table, and NSamples is not changed.
        /// </summary>
        public void Rebuild(SoundCollection datFile)
        {
            int cumulativeLength = 0;
            int j = 0;
            foreach (Sound s in datFile)
            {
                m_SampleStartBlock[j] = cumulativeLength / 0x100;
                cumulativeLength += s.Length;
                j++;
            }
            m_TotalFileBlocks = (cumulativeLength) / 0x100 - 1;
        }

        /// <summary>
        /// Player ids are zero-padded to 5 digits, so 123 gives "00123", or to 6 digits up to
        /// 999999. Larger player ids give null. Other target types are not padded.
        /// </summary>
        public string IntToPadString(int n)
        {
            if (m_TargetType == ETargetType.Player)
            {
                if (n <= 99999) return n.ToString("00000");
                if (n <= 999999) return n.ToString("000000");
                return null;
            }
            return n.ToString();
        }

        /// <summary>
        /// Looks up TargetId in the list that matches TargetType. A miss clears TargetName but
        /// keeps any earlier TargetObject, and Undefined only clears the name.
        /// </summary>
        public void SetTarget(LeagueList leagueList, TeamList teamList, PlayerList playerList, StadiumList stadiumList)
        {
            switch (TargetType)
            {
                case ETargetType.League:
                    {
                        League searched = (League)leagueList.SearchId(TargetId);
                        if (searched != null)
                        {
                            TargetName = searched.ToString();
                            TargetObject = searched;
                        }
                        else
                        {
                            TargetName = string.Empty;
                        }
                        break;
                    }
                case ETargetType.Team:
                    {
                        Team searched = (Team)teamList.SearchId(TargetId);
                        if (searched != null)
                        {
                            TargetName = searched.ToString();
                            TargetObject = searched;
                        }
                        else
                        {
                            TargetName = string.Empty;
                        }
                        break;
                    }
                case ETargetType.Player:
                    {
                        Player searched = (Player)playerList.SearchId(TargetId);
                        if (searched != null)
                        {
                            TargetName = searched.ToString();
                            TargetObject = searched;
                        }
                        else
                        {
                            TargetName = string.Empty;
                        }
                        break;
                    }
                case ETargetType.Stadium:
                    {
                        Stadium searched = (Stadium)stadiumList.SearchId(TargetId);
                        if (searched != null)
                        {
                            TargetName = searched.ToString();
                            TargetObject = searched;
                        }
                        else
                        {
                            TargetName = string.Empty;
                        }
                        break;
                    }
                default:
                    TargetName = string.Empty;
                    break;
            }
        }

        public void UpdateName(int id)
        {
            // Renames the header without changing TargetId. For example, "abc00123" as a Player
            // with id 45 becomes "abc00045". A player id above 999999 pads to null, leaving just
            // the radix.
            m_Name = GetNameRadix() + IntToPadString(id);
        }

        public void UpdateName()
        {
            // Uses the current TargetId, so set TargetId first when retargeting.
            m_Name = GetNameRadix() + IntToPadString(m_TargetId);
        }
    }
}
