using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace FifaLibrary11
{
    /// <summary>
    /// One image of an fsh: its 16-byte header and the bytes that follow it up to the next image
    /// (pixels, mipmaps and any attachments), kept as read so that an untouched image is written
    /// back unchanged. Codes: 0x7D 32-bit ARGB (B,G,R,A bytes), 0x60 DXT1, 0x61 DXT3, 0x62 DXT5.
    /// </summary>
    public class FshImage
    {
        private const int c_Argb32 = 0x7D;
        private const int c_Dxt1 = 0x60;
        private const int c_Dxt3 = 0x61;
        private const int c_Dxt5 = 0x62;

        private int m_Code;
        private int m_NextBlock;
        private int m_Width;
        private int m_Height;
        private short[] m_Misc = new short[4];
        private byte[] m_Data;
        private Bitmap m_Bitmap;

        public Bitmap Bitmap
        {
            get
            {
                if (m_Bitmap == null)
                    m_Bitmap = Decode();
                return m_Bitmap;
            }
        }

        /// <summary>Reads an image whose block (header included) is blockSize bytes long.</summary>
        internal FshImage(BinaryReader r, int blockSize)
        {
            int codeAndNext = r.ReadInt32();
            // The low byte is the code and the upper 24 bits the next-block offset. Example:
            // 0x0010007D gives code 0x7D and next block 0x1000.
            m_Code = codeAndNext & 0xFF;
            // The mask keeps 24 bits, because >> on an int copies the sign bit.
            m_NextBlock = (codeAndNext >> 8) & 0xFFFFFF;
            m_Width = r.ReadUInt16();
            m_Height = r.ReadUInt16();
            for (int i = 0; i < 4; i++)
                m_Misc[i] = r.ReadInt16();
            // A blockSize under 16 reads no data rather than a negative count.
            m_Data = r.ReadBytes(Math.Max(0, blockSize - 16));
        }

        internal int BlockSize
        {
            get { return 16 + m_Data.Length; }
        }

        /// <summary>Stores the bitmap as a 32-bit image of the bitmap's size; attachments and mipmaps are dropped.</summary>
        public void ReplaceBitmap(Bitmap bitmap)
        {
            m_Code = c_Argb32;
            // The data are exactly width * height * 4 bytes, with no next block and no extra
            // header values.
            m_NextBlock = 0;
            m_Width = bitmap.Width;
            m_Height = bitmap.Height;
            m_Misc = new short[4];
            m_Data = GetBgra(bitmap);
            m_Bitmap = null;
        }

        internal void Save(BinaryWriter w)
        {
            // m_NextBlock holds at most 24 bits, so shifting it by 8 still fits the int.
            w.Write(m_Code | (m_NextBlock << 8));
            w.Write((ushort)m_Width);
            w.Write((ushort)m_Height);
            for (int i = 0; i < 4; i++)
                w.Write(m_Misc[i]);
            w.Write(m_Data);
        }

        #region Pixels
        private Bitmap Decode()
        {
            if (m_Width <= 0 || m_Height <= 0)
                return null;
            // Bit 7 of the code is ignored for decoding, so 0xFD decodes like 0x7D. Save writes
            // the code unchanged.
            switch (m_Code & 0x7F)
            {
                case c_Argb32:
                    // Data too short for the stated size give no bitmap instead of an exception.
                    if (m_Data.Length < m_Width * m_Height * 4) return null;
                    return MakeBitmap(m_Width, m_Height, m_Data);
                case c_Dxt1:
                case c_Dxt3:
                case c_Dxt5:
                    return MakeBitmap(m_Width, m_Height, DecodeDxt(m_Code & 0x7F));
            }
            return null;
        }

        /// <summary>A 32-bit bitmap from B,G,R,A bytes, row after row.</summary>
        internal static Bitmap MakeBitmap(int width, int height, byte[] bgra)
        {
            Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            BitmapData bd = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            for (int y = 0; y < height; y++)
                Marshal.Copy(bgra, y * width * 4, new IntPtr(bd.Scan0.ToInt64() + (long)y * bd.Stride), width * 4);
            bitmap.UnlockBits(bd);
            return bitmap;
        }

        /// <summary>The pixels of a bitmap as B,G,R,A bytes, row after row.</summary>
        internal static byte[] GetBgra(Bitmap bitmap)
        {
            int width = bitmap.Width;
            int height = bitmap.Height;
            byte[] bgra = new byte[width * height * 4];
            Bitmap source = bitmap;
            // Other pixel formats are drawn into a 32-bit copy, which is disposed here. The
            // caller's bitmap is left alone.
            if (bitmap.PixelFormat != PixelFormat.Format32bppArgb)
            {
                source = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                using (Graphics g = Graphics.FromImage(source))
                    g.DrawImage(bitmap, new Rectangle(0, 0, width, height));
            }
            BitmapData bd = source.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            for (int y = 0; y < height; y++)
                Marshal.Copy(new IntPtr(bd.Scan0.ToInt64() + (long)y * bd.Stride), bgra, y * width * 4, width * 4);
            source.UnlockBits(bd);
            if (source != bitmap)
                source.Dispose();
            return bgra;
        }

        private byte[] DecodeDxt(int code)
        {
            byte[] bgra = new byte[m_Width * m_Height * 4];
            // DXT1 uses 8 bytes per 4x4 block. DXT3 and DXT5 put 8 bytes of alpha before the same
            // 8 colour bytes.
            int blockBytes = (code == c_Dxt1) ? 8 : 16;
            // Partial blocks count, so a width of 10 gives 3 blocks.
            int bw = (m_Width + 3) / 4;
            int bh = (m_Height + 3) / 4;
            int[] colors = new int[4];
            int[] alphas = new int[16];
            for (int by = 0; by < bh; by++)
            {
                for (int bx = 0; bx < bw; bx++)
                {
                    int p = (by * bw + bx) * blockBytes;
                    // With truncated data, the pixels not yet decoded stay 0, which is transparent
                    // black.
                    if (p + blockBytes > m_Data.Length)
                        return bgra;
                    if (code == c_Dxt3)
                    {
                        for (int i = 0; i < 16; i++)
                            alphas[i] = ((m_Data[p + i / 2] >> ((i & 1) * 4)) & 0x0F) * 17;
                    }
                    else if (code == c_Dxt5)
                    {
                        int a0 = m_Data[p];
                        int a1 = m_Data[p + 1];
                        ulong bits = 0;
                        // 48 bits hold 16 three-bit indexes, little-endian.
                        for (int i = 0; i < 6; i++)
                            bits |= (ulong)m_Data[p + 2 + i] << (8 * i);
                        for (int i = 0; i < 16; i++)
                        {
                            int k = (int)((bits >> (3 * i)) & 7);
                            if (k == 0) alphas[i] = a0;
                            else if (k == 1) alphas[i] = a1;
                            else if (a0 > a1) alphas[i] = ((8 - k) * a0 + (k - 1) * a1) / 7;
                            else if (k == 6) alphas[i] = 0;
                            else if (k == 7) alphas[i] = 255;
                            else alphas[i] = ((6 - k) * a0 + (k - 1) * a1) / 5;
                        }
                    }
                    int c = (code == c_Dxt1) ? p : p + 8;
                    int c0 = m_Data[c] | (m_Data[c + 1] << 8);
                    int c1 = m_Data[c + 2] | (m_Data[c + 3] << 8);
                    colors[0] = Rgb565(c0);
                    colors[1] = Rgb565(c1);
                    // DXT3 and DXT5 always use four colours. DXT1 does so only when c0 > c1.
                    if (c0 > c1 || code != c_Dxt1)
                    {
                        colors[2] = Mix(colors[0], colors[1], 2, 1, 3);
                        colors[3] = Mix(colors[0], colors[1], 1, 2, 3);
                    }
                    else
                    {
                        colors[2] = Mix(colors[0], colors[1], 1, 1, 2);
                        // In DXT1 three-colour mode, index 3 is black and, below, fully
                        // transparent.
                        colors[3] = 0;
                    }
                    uint indexes = BitConverter.ToUInt32(m_Data, c + 4);
                    for (int i = 0; i < 16; i++)
                    {
                        // The low two bits of i give x in the block and the high two bits give y.
                        // Pixels past the image edge are skipped.
                        int x = bx * 4 + (i & 3);
                        int y = by * 4 + (i >> 2);
                        if (x >= m_Width || y >= m_Height) continue;
                        int k = (int)((indexes >> (2 * i)) & 3);
                        int color = colors[k];
                        int alpha;
                        if (code == c_Dxt1)
                            alpha = (c0 <= c1 && k == 3) ? 0 : 255;
                        else
                            alpha = alphas[i];
                        int q = (y * m_Width + x) * 4;
                        // Colours are 0xRRGGBB, so the low byte is blue, matching the B,G,R,A
                        // order.
                        bgra[q] = (byte)(color & 0xFF);
                        bgra[q + 1] = (byte)((color >> 8) & 0xFF);
                        bgra[q + 2] = (byte)((color >> 16) & 0xFF);
                        bgra[q + 3] = (byte)alpha;
                    }
                }
            }
            return bgra;
        }

        private static int Rgb565(int c)
        {
            int r = (c >> 11) & 0x1F;
            int g = (c >> 5) & 0x3F;
            int b = c & 0x1F;
            // Top bits are repeated to fill 8 bits. Example: red 31 becomes 255 and red 16 becomes
            // 132. Green 63 becomes 255.
            r = (r << 3) | (r >> 2);
            g = (g << 2) | (g >> 4);
            b = (b << 3) | (b >> 2);
            return (r << 16) | (g << 8) | b;
        }

        /// <summary>
        /// Each channel is weighted on its own and the division truncates. Example: 255 and 0 with
        /// weights 2 and 1 over 3 give 170.
        /// </summary>
        private static int Mix(int a, int b, int wa, int wb, int d)
        {
            int result = 0;
            for (int shift = 0; shift <= 16; shift += 8)
            {
                int ca = (a >> shift) & 0xFF;
                int cb = (b >> shift) & 0xFF;
                // Only bits 0 to 23 are set, so the result has no alpha.
                result |= ((wa * ca + wb * cb) / d) << shift;
            }
            return result;
        }
        #endregion
    }
}
