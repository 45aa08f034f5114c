using System;
using System.IO;
using System.Text;

namespace FifaLibrary11
{
    /// <summary>
    /// Helpers shared by the file formats: strings at absolute positions, fixed-width text fields,
    /// byte order and the game's day numbers.
    /// </summary>
    public class FifaUtil
    {
        /// <summary>The game counts days from this date (day 0).</summary>
        private static readonly DateTime s_DayZero = new DateTime(1582, 10, 14);

        #region Strings
        /// <summary>The 0-terminated UTF-8 string at position; the stream is left where it was.</summary>
        public static string ReadString(BinaryReader r, int position)
        {
            long savedPosition = r.BaseStream.Position;
            r.BaseStream.Position = position;
            MemoryStream bytes = new MemoryStream();
            int b;
            while ((b = r.BaseStream.ReadByte()) > 0)
                bytes.WriteByte((byte)b);
            r.BaseStream.Position = savedPosition;
            return Encoding.UTF8.GetString(bytes.ToArray());
        }

        /// <summary>Writes s and a 0 byte at position, leaves the stream where it was and returns the position after them.</summary>
        public static int WriteString(BinaryWriter w, int position, string s)
        {
            long savedPosition = w.BaseStream.Position;
            byte[] bytes = Encoding.UTF8.GetBytes(s == null ? string.Empty : s);
            w.BaseStream.Position = position;
            w.Write(bytes);
            w.Write((byte)0);
            w.BaseStream.Position = savedPosition;
            return position + bytes.Length + 1;
        }

        /// <summary>Left-pads s with blanks to width characters.</summary>
        public static string PadBlanks(string s, int width)
        {
            return s.PadLeft(width, ' ');
        }

        /// <summary>Reads a fixed-width field of length bytes; the text ends at the first 0.</summary>
        public static string ReadNullTerminatedByteArray(BinaryReader r, int length)
        {
            byte[] bytes = r.ReadBytes(length);
            int end = Array.IndexOf(bytes, (byte)0);
            if (end < 0)
                end = bytes.Length;
            return Encoding.ASCII.GetString(bytes, 0, end);
        }

        /// <summary>Writes s into a fixed-width field of length bytes, padded with 0.</summary>
        public static void WriteNullTerminatedByteArray(BinaryWriter w, string s, int length)
        {
            byte[] field = new byte[length];
            if (s != null)
            {
                byte[] bytes = Encoding.ASCII.GetBytes(s);
                Array.Copy(bytes, field, Math.Min(bytes.Length, length));
            }
            w.Write(field);
        }
        #endregion

        public static short SwapEndian(short value)
        {
            return (short)(((value & 0xFF) << 8) | ((value >> 8) & 0xFF));
        }

        #region Dates
        public static DateTime ConvertToDate(int days)
        {
            return s_DayZero.AddDays(days);
        }

        public static int ConvertFromDate(DateTime date)
        {
            return (int)(date.Date - s_DayZero).TotalDays;
        }
        #endregion
    }
}
