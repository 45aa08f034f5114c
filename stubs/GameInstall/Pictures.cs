// Stands in for the game's picture files (SHPI "fsh" textures): in zdata the game logo, the flags,
// a kit with its armband, a ball, shoes, a grass texture, a crowd, gloves, the jersey and shorts
// fonts, the armband file and a player's face; in the gui packages (nested bigs, one fsh each,
// named like the big) the gui logo, a banner, the newspaper pictures, a staff picture, a trophy, a
// sponsor logo, the ball icon and a mini kit. Written by this program's own fsh writer (32-bit
// 0x7D images and solid-colour DXT1/DXT5 ones), handed to the Archives writer before it runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GameInstall
{
    public static class Pictures
    {
        public const int Side = 8;

        // ids of the pictures written
        public const int TeamId = 1, KitTeamId = 1, BallId = Archives.BallId,
            ShoesId = 1, GlovesId = 1, JerseyFontId = 1, ShortsFontId = 1,
            TrophyAssetId = 1, SponsorAssetId = 1, ScoutIndex = 1;
        public const string GrassFile = "t229__0_0_3_0.fsh", CrowdFile = "t202__0_0.fsh";
        public const int NewspaperImages = 19;

        /// <summary>One image: its fsh code, size and stored pixel bytes.</summary>
        public class Image
        {
            public int Code, Width, Height;
            public byte[] Pixels;
            public Image(int code, int width, int height, byte[] pixels)
            {
                Code = code; Width = width; Height = height; Pixels = pixels;
            }
        }

        public static void Write(string root)
        {
            // zdata: the kit is stored as DXT1, the ball as DXT5, the grass and shoes as DXT1
            Zdata("t122__" + TeamId + ".fsh", true, Argb(255, 0, 0, 255));
            Zdata("t13__" + TeamId + "_0_0.fsh", false, Argb(255, 255, 0, 0), Argb(255, 0, 255, 0));
            Zdata("t75__0_0_" + KitTeamId + ".fsh", true, Dxt1(255, 0, 0), Argb(255, 255, 255, 0));
            Zdata("t99__" + BallId + ".fsh", true, Dxt5(128, 255, 255, 255));
            Zdata("t20__" + ShoesId + ".fsh", false, Dxt1(0, 0, 0));
            Zdata(GrassFile, true, Dxt1(0, 255, 0));
            Zdata(CrowdFile, false, Argb(255, 0, 0, 255));
            Zdata("t234__" + GlovesId + ".fsh", false, Argb(255, 255, 255, 255));
            Zdata("t70__" + JerseyFontId + ".fsh", true, Argb(255, 255, 255, 255));
            Zdata("t80__" + ShortsFontId + ".fsh", true, Argb(255, 0, 0, 0));
            Zdata("t84__0.fsh", false, Argb(255, 255, 255, 0));
            // the face texture of player 1 (FifaDb: players 1 and 2 have a specific face)
            Zdata("t21__1_0_0.fsh", true, Argb(255, 230, 190, 160));

            // gui
            Gui("data/gui/assetCmn/logos/t" + TeamId + ".big", Argb(255, 0, 0, 255));
            Gui("data/gui/assets/banners/bnr_" + TeamId + ".big", Argb(255, 0, 255, 0));
            Image[] news = new Image[NewspaperImages];
            for (int i = 0; i < news.Length; i++)
                news[i] = Argb(255, i * 10, 255 - i * 10, 0);
            Gui("data/gui/career/304_news.big", news);
            Gui("data/gui/assets/staff/ss" + ScoutIndex + ".big", Argb(255, 128, 128, 128));
            Gui("data/gui/assetCmn/trophies/tr" + TrophyAssetId + ".big", Dxt1(255, 255, 0));
            Gui("data/gui/assets/sponsors/spnsr" + SponsorAssetId + ".big", Argb(255, 255, 0, 255));
            Gui("data/gui/assets/icons/ball/ball" + BallId + ".big", Argb(255, 255, 255, 255));
            Gui("data/gui/assets/kits/j0_" + KitTeamId.ToString("D5") + ".big", Argb(255, 255, 0, 0));
        }

        private static void Zdata(string name, bool compress, params Image[] images)
        {
            Archives.AddZdataFile(name, MakeFsh(images), compress);
        }

        private static void Gui(string nestedBigPath, params Image[] images)
        {
            Archives.AddGuiFile(nestedBigPath, Path.GetFileNameWithoutExtension(nestedBigPath) + ".fsh", MakeFsh(images));
        }

        #region Own fsh writer
        /// <summary>A 32-bit (0x7D) image of one colour, stored as B, G, R, A.</summary>
        public static Image Argb(int a, int r, int g, int b)
        {
            byte[] pixels = new byte[Side * Side * 4];
            for (int i = 0; i < pixels.Length; i += 4)
            {
                pixels[i] = (byte)b; pixels[i + 1] = (byte)g; pixels[i + 2] = (byte)r; pixels[i + 3] = (byte)a;
            }
            return new Image(0x7D, Side, Side, pixels);
        }

        /// <summary>A DXT1 (0x60) image of one colour (components 0 or 255 keep it exact).</summary>
        public static Image Dxt1(int r, int g, int b)
        {
            return new Image(0x60, Side, Side, Blocks(ColorBlock(r, g, b)));
        }

        /// <summary>A DXT5 (0x62) image of one colour and one alpha.</summary>
        public static Image Dxt5(int a, int r, int g, int b)
        {
            byte[] block = new byte[16];
            block[0] = (byte)a;
            block[1] = (byte)a;
            Array.Copy(ColorBlock(r, g, b), 0, block, 8, 8);
            return new Image(0x62, Side, Side, Blocks(block));
        }

        private static byte[] ColorBlock(int r, int g, int b)
        {
            int c = ((r >> 3) << 11) | ((g >> 2) << 5) | (b >> 3);
            // both end colours the same, every index 0
            return new byte[] { (byte)c, (byte)(c >> 8), (byte)c, (byte)(c >> 8), 0, 0, 0, 0 };
        }

        private static byte[] Blocks(byte[] block)
        {
            int n = (Side / 4) * (Side / 4);
            byte[] pixels = new byte[n * block.Length];
            for (int i = 0; i < n; i++)
                Array.Copy(block, 0, pixels, i * block.Length, block.Length);
            return pixels;
        }

        /// <summary>
        /// "SHPI", int32 size, int32 image count, "GIMX", per image a 4-character name and the offset
        /// of its block; each block a 16-byte header (code, 3-byte next-block offset 0, width,
        /// height, four 0 shorts) and the pixels.
        /// </summary>
        public static byte[] MakeFsh(params Image[] images)
        {
            int n = images.Length;
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            int size = 16 + 8 * n;
            foreach (Image image in images)
                size += 16 + image.Pixels.Length;
            w.Write(Encoding.ASCII.GetBytes("SHPI"));
            w.Write(size);
            w.Write(n);
            w.Write(Encoding.ASCII.GetBytes("GIMX"));
            int offset = 16 + 8 * n;
            for (int i = 0; i < n; i++)
            {
                w.Write(Encoding.ASCII.GetBytes(i.ToString("D4")));
                w.Write(offset);
                offset += 16 + images[i].Pixels.Length;
            }
            foreach (Image image in images)
            {
                w.Write(image.Code);
                w.Write((short)image.Width);
                w.Write((short)image.Height);
                w.Write(new byte[8]);
                w.Write(image.Pixels);
            }
            w.Flush();
            return ms.ToArray();
        }
        #endregion
    }
}
