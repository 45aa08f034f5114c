/*
 * Reads a TGA file's header and pixels into a top-down buffer of 4 bytes per pixel. A bitmap can
 * replace those pixels, and Save writes the buffer back as a 32-bit, bottom-up TGA with the
 * original id bytes. The constructor leaves a 0×0 picture when the file is missing, when the type
 * is not 2, or when the depth is neither 24 nor 32. If the file ends early, the
 * EndOfStreamException is caught and the picture also stays 0×0.
 */
using System;
using System.Drawing;
using System.IO;

namespace FifaLibrary11
{
    /// <summary>
    /// An uncompressed true-colour TGA picture (type 2), written as 32 bits per pixel, bottom-up,
    /// with 8 alpha bits. The header fields of the file it was read from (its id) are kept.
    /// </summary>
    public class Tga
    {
        private byte[] m_Id = new byte[0];
        private int m_Width;
        private int m_Height;
        private byte[] m_Bgra = new byte[0];

        public Tga(string fileName)
        {
            if (!File.Exists(fileName))
                return;
            BinaryReader r = new BinaryReader(new FileStream(fileName, FileMode.Open, FileAccess.Read));
            try
            {
                // The header holds, in order: the id length, a colour map byte (skipped), the
                // image type, 9 colour map and origin bytes (skipped), the width, the height, the
                // bits per pixel and the descriptor.
                int idLength = r.ReadByte();
                r.ReadByte();
                int imageType = r.ReadByte();
                r.ReadBytes(9);
                int width = r.ReadUInt16();
                int height = r.ReadUInt16();
                int bpp = r.ReadByte();
                int descriptor = r.ReadByte();
                m_Id = r.ReadBytes(idLength);
                if (imageType != 2 || (bpp != 32 && bpp != 24))
                    return;
                int bytes = bpp / 8;
                byte[] bgra = new byte[width * height * 4];
                // Bit 5 of the descriptor marks top-down rows. Without it the rows are flipped:
                // with height 4, the first row in the file fills buffer row 3.
                bool topDown = (descriptor & 0x20) != 0;
                for (int y = 0; y < height; y++)
                {
                    int row = topDown ? y : height - 1 - y;
                    for (int x = 0; x < width; x++)
                    {
                        byte[] p = r.ReadBytes(bytes);
                        int q = (row * width + x) * 4;
                        bgra[q] = p[0];
                        bgra[q + 1] = p[1];
                        bgra[q + 2] = p[2];
                        // 24-bit pixels have no alpha byte, so they are made fully opaque.
                        bgra[q + 3] = (bytes == 4) ? p[3] : (byte)255;
                    }
                }
                // The size and pixels are set only after every pixel has been read, so a truncated
                // file leaves them at 0×0.
                m_Width = width;
                m_Height = height;
                m_Bgra = bgra;
            }
            catch (EndOfStreamException)
            {
            }
            finally
            {
                r.Close();
            }
        }

        /// <summary>The picture takes the bitmap's size and pixels.</summary>
        public void ReplaceBitmap(Bitmap bitmap)
        {
            m_Width = bitmap.Width;
            m_Height = bitmap.Height;
            m_Bgra = FshImage.GetBgra(bitmap);
        }

        public void Save(string fileName)
        {
            BinaryWriter w = new BinaryWriter(new FileStream(fileName, FileMode.Create, FileAccess.Write));
            w.Write((byte)m_Id.Length);
            w.Write((byte)0);
            w.Write((byte)2);
            w.Write(new byte[9]);
            w.Write((ushort)m_Width);
            w.Write((ushort)m_Height);
            // The descriptor value 8 means 8 alpha bits with bit 5 clear, that is bottom-up rows.
            // This is why the loop below writes the buffer's last row first.
            w.Write((byte)32);
            w.Write((byte)8);
            w.Write(m_Id);
            for (int y = m_Height - 1; y >= 0; y--)
                w.Write(m_Bgra, y * m_Width * 4, m_Width * 4);
            w.Close();
        }
    }
}
