using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using FifaLibrary11;
using Xunit;

namespace FifaLibrary11.Tests
{
    public class PictureTests
    {
        #region Helpers
        private static Bitmap Pattern(int width, int height, int seed)
        {
            Bitmap b = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            for (int x = 0; x < width; x++)
                for (int y = 0; y < height; y++)
                    b.SetPixel(x, y, Color.FromArgb((x * 37 + seed) % 256, (y * 53 + seed) % 256, (x * y + seed) % 256, (x + y * 7 + seed) % 256));
            return b;
        }

        private static void AssertSamePixels(Bitmap expected, Bitmap actual)
        {
            Assert.NotNull(actual);
            Assert.Equal(expected.Size, actual.Size);
            for (int x = 0; x < expected.Width; x++)
                for (int y = 0; y < expected.Height; y++)
                    Assert.Equal(expected.GetPixel(x, y).ToArgb(), actual.GetPixel(x, y).ToArgb());
        }

        /// <summary>An fsh whose images all have the given code and size, one pixel block each.</summary>
        private static Fsh RawFsh(int code, int width, int height, params byte[][] pixels)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            int n = pixels.Length;
            w.Write(new[] { (byte)'S', (byte)'H', (byte)'P', (byte)'I' });
            w.Write(0);
            w.Write(n);
            w.Write(new[] { (byte)'G', (byte)'2', (byte)'6', (byte)'4' });
            int offset = 16 + 8 * n;
            for (int i = 0; i < n; i++)
            {
                w.Write(new[] { (byte)'i', (byte)'m', (byte)'g', (byte)('0' + i) });
                w.Write(offset);
                offset += 16 + pixels[i].Length;
            }
            foreach (byte[] p in pixels)
            {
                w.Write(code);
                w.Write((short)width);
                w.Write((short)height);
                w.Write(new byte[8]);
                w.Write(p);
            }
            ms.Position = 4;
            w.Write((int)ms.Length);
            ms.Position = 0;
            return new Fsh(new BinaryReader(ms));
        }

        private static int Argb(Bitmap b, int x, int y)
        {
            return b.GetPixel(x, y).ToArgb();
        }
        #endregion

        #region Files
        [Fact]
        public void FshWithTwoImagesIsSavedAndReadBackPixelForPixel()
        {
            Fsh fsh = RawFsh(0x7D, 2, 2, new byte[16], new byte[16]);
            Bitmap first = Pattern(5, 3, 1);
            Bitmap second = Pattern(4, 6, 90);
            fsh.ReplaceBitmaps(new[] { first, second });
            fsh.Hash("data/gui/x.fsh");
            string file = Path.Combine(Path.GetTempPath(), "pictures-two.fsh");
            fsh.Save(file);
            Assert.Equal(new FileInfo(file).Length, fsh.FileSize);

            Fsh read = new Fsh(file);
            Assert.Equal(2, read.FshImages.Length);
            Assert.Equal("img1", read.ImageDir[1].Name);
            AssertSamePixels(first, read.GetBitmap(0));
            AssertSamePixels(second, read.GetBitmaps()[1]);
            File.Delete(file);

            // A missing or foreign file reads as an empty fsh.
            Assert.Equal(0, new Fsh(file).FileSize);
        }

        [Fact]
        public void Dxt1DecodesBothColourModes()
        {
            // Block 1: red > blue, four colours. Block 2: blue < red, three colours and transparent black.
            byte[] blocks = {
                0x00, 0xF8, 0x1F, 0x00, 0xE4, 0, 0, 0,
                0x1F, 0x00, 0x00, 0xF8, 0xE4, 0, 0, 0 };
            Bitmap b = RawFsh(0x60, 8, 4, blocks).GetBitmap(0);
            Assert.Equal(Color.FromArgb(255, 255, 0, 0).ToArgb(), Argb(b, 0, 0));
            Assert.Equal(Color.FromArgb(255, 0, 0, 255).ToArgb(), Argb(b, 1, 0));
            Assert.Equal(Color.FromArgb(255, 170, 0, 85).ToArgb(), Argb(b, 2, 0));
            Assert.Equal(Color.FromArgb(255, 85, 0, 170).ToArgb(), Argb(b, 3, 0));
            Assert.Equal(Color.FromArgb(255, 0, 0, 255).ToArgb(), Argb(b, 4, 0));
            Assert.Equal(Color.FromArgb(255, 127, 0, 127).ToArgb(), Argb(b, 6, 0));
            Assert.Equal(0, b.GetPixel(7, 0).A);
        }

        [Fact]
        public void Dxt5DecodesInterpolatedAlphaAndFourColours()
        {
            // alpha 255/0 with codes 0,1,2,7 on the first row; colours black < white still give four colours
            ulong alphaBits = 0 | (1UL << 3) | (2UL << 6) | (7UL << 9);
            byte[] block = new byte[16];
            block[0] = 255;
            block[1] = 0;
            for (int i = 0; i < 6; i++)
                block[2 + i] = (byte)(alphaBits >> (8 * i));
            block[10] = 0xFF;
            block[11] = 0xFF;
            block[12] = 0xE4;
            Bitmap b = RawFsh(0x62, 4, 4, block).GetBitmap(0);
            Assert.Equal(Color.FromArgb(255, 0, 0, 0).ToArgb(), Argb(b, 0, 0));
            Assert.Equal(Color.FromArgb(0, 255, 255, 255).ToArgb(), Argb(b, 1, 0));
            Assert.Equal(Color.FromArgb(218, 85, 85, 85).ToArgb(), Argb(b, 2, 0));
            Assert.Equal(Color.FromArgb(36, 170, 170, 170).ToArgb(), Argb(b, 3, 0));
        }

        [Fact]
        public void TgaKeepsPixelsThroughSaveAndLoad()
        {
            string file = Path.Combine(Path.GetTempPath(), "pictures.tga");
            Tga tga = new Tga(file + ".absent");
            Bitmap pattern = Pattern(6, 5, 7);
            tga.ReplaceBitmap(pattern);
            tga.Save(file);
            Tga read = new Tga(file);
            string again = file + "2.tga";
            read.Save(again);
            Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(again));
            byte[] bytes = File.ReadAllBytes(file);
            Assert.Equal(18 + 6 * 5 * 4, bytes.Length);
            // Rows are stored bottom-up, as B, G, R, A.
            Color bottomLeft = pattern.GetPixel(0, 4);
            Assert.Equal(new[] { bottomLeft.B, bottomLeft.G, bottomLeft.R, bottomLeft.A }, new[] { bytes[18], bytes[19], bytes[20], bytes[21] });
            File.Delete(file);
            File.Delete(again);
        }
        #endregion
    }
}
