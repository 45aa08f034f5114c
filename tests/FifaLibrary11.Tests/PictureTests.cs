/*
 * Tests reading and writing game pictures: fsh files built byte by byte, DXT1 and DXT5 blocks, tga
 * files, and the FifaEnvironment jobs that read, import, clone and delete pictures. These jobs
 * work in the fat-file archives (zdata) and the gui packages, and honour the options that save
 * loose files under the install root instead. Helpers build pixel patterns and raw fsh files and
 * compare bitmaps. Most tests open a fresh install first, and the dialog tests answer dialogs
 * through TestSupport.CloseDialogs and check their captions. Two tests set a static user option
 * and clear it in finally, so later tests see it off.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using FifaLibrary11;
using GameInstall;
using Xunit;

namespace FifaLibrary11.Tests
{
    public class PictureTests
    {
        #region Helpers
        /// <summary>
        /// Every channel, alpha included, depends on x, y and seed mod 256, so neighbouring pixels
        /// differ and a mixed-up row, column or channel order fails; e.g. seed 1 at (0,0) gives A
        /// 1, R 1, G 1, B 1.
        /// </summary>
        private static Bitmap Pattern(int width, int height, int seed)
        {
            Bitmap b = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            for (int x = 0; x < width; x++)
                for (int y = 0; y < height; y++)
                    b.SetPixel(x, y, Color.FromArgb((x * 37 + seed) % 256, (y * 53 + seed) % 256, (x * y + seed) % 256, (x + y * 7 + seed) % 256));
            return b;
        }

        /// <summary>
        /// Compares sizes, then each pixel's full ARGB value, so alpha must survive too.
        /// </summary>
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
            // Layout: "SHPI", total size, image count, "G264", then one 8-byte entry per image
            // (name img0, img1 and so on, plus offset), then per image a 16-byte header (code as
            // int, width and height as shorts, 8 zero bytes) followed by its pixels.
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            int n = pixels.Length;
            w.Write(new[] { (byte)'S', (byte)'H', (byte)'P', (byte)'I' });
            w.Write(0);
            w.Write(n);
            w.Write(new[] { (byte)'G', (byte)'2', (byte)'6', (byte)'4' });
            // The first image starts after the 16-byte header and n directory entries; with two
            // 16-byte blocks the offsets are 32 and 64 and the file is 96 bytes.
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
            // The total size is known only at the end, so it is patched in at byte 4 before the
            // stream is rewound for reading.
            ms.Position = 4;
            w.Write((int)ms.Length);
            ms.Position = 0;
            return new Fsh(new BinaryReader(ms));
        }

        private static int Argb(Bitmap b, int x, int y)
        {
            return b.GetPixel(x, y).ToArgb();
        }

        /// <summary>A fresh install with its fat file and gui packages open.</summary>
        private static string OpenInstall()
        {
            string root = TestSupport.NewInstall();
            FifaEnvironment.OpenFat();
            FifaEnvironment.OpenGui();
            return root;
        }

        /// <summary>
        /// Checks only the bottom-right pixel, which is enough for pictures of one colour.
        /// </summary>
        private static void AssertColor(Color expected, Bitmap actual)
        {
            Assert.NotNull(actual);
            Assert.Equal(expected.ToArgb(), actual.GetPixel(actual.Width - 1, actual.Height - 1).ToArgb());
        }
        #endregion

        #region Files
        [Fact]
        public void FshWithTwoImagesIsSavedAndReadBackPixelForPixel()
        {
            // The fsh starts with two 2x2 images that are replaced; the new bitmaps need not match
            // that size, 5x3 and 4x6 here.
            Fsh fsh = RawFsh(0x7D, 2, 2, new byte[16], new byte[16]);
            Bitmap first = Pattern(5, 3, 1);
            Bitmap second = Pattern(4, 6, 90);
            fsh.ReplaceBitmaps(new[] { first, second });
            fsh.Hash("data/gui/x.fsh");
            string file = Path.Combine(TestSupport.NewFolder(), "pictures-two.fsh");
            fsh.Save(file);
            // The FileSize reported after saving equals the length on disk.
            Assert.Equal(new FileInfo(file).Length, fsh.FileSize);

            Fsh read = new Fsh(file);
            Assert.Equal(2, read.FshImages.Length);
            // Directory names come back as they were written, the second as img1.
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
            // An 8x4 image is two 4x4 blocks side by side. In each 8-byte block the first two
            // little-endian 16-bit colours are RGB565, so 0xF800 is pure red and 0x001F pure blue;
            // 0xE4 is 11 10 01 00 in binary, giving the first row's four pixels the indices 0, 1,
            // 2, 3.
            Bitmap b = RawFsh(0x60, 8, 4, blocks).GetBitmap(0);
            Assert.Equal(Color.FromArgb(255, 255, 0, 0).ToArgb(), Argb(b, 0, 0));
            Assert.Equal(Color.FromArgb(255, 0, 0, 255).ToArgb(), Argb(b, 1, 0));
            // In four-colour mode index 2 is 2/3 of colour 0 plus 1/3 of colour 1: 2/3 of 255 red
            // gives 170 and 1/3 of 255 blue gives 85; index 3 is the reverse.
            Assert.Equal(Color.FromArgb(255, 170, 0, 85).ToArgb(), Argb(b, 2, 0));
            Assert.Equal(Color.FromArgb(255, 85, 0, 170).ToArgb(), Argb(b, 3, 0));
            // Block 2 begins at x = 4. Its colour 0 is blue and lies below colour 1, so index 2 is
            // the plain mean (127, 0, 127) and index 3 is transparent.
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
            // Bytes 8 and 9 stay 0, so colour 0 is black; bytes 10 and 11 make colour 1 white;
            // 0xE4 again gives colour indices 0 to 3 along the first row.
            block[10] = 0xFF;
            block[11] = 0xFF;
            block[12] = 0xE4;
            Bitmap b = RawFsh(0x62, 4, 4, block).GetBitmap(0);
            Assert.Equal(Color.FromArgb(255, 0, 0, 0).ToArgb(), Argb(b, 0, 0));
            Assert.Equal(Color.FromArgb(0, 255, 255, 255).ToArgb(), Argb(b, 1, 0));
            // With the first alpha (255) above the second (0), codes 2 to 7 step in sevenths: code
            // 2 is 6/7 of 255 = 218 and code 7 is 1/7 of 255 = 36; the colours 85 and 170 are the
            // thirds between black and white.
            Assert.Equal(Color.FromArgb(218, 85, 85, 85).ToArgb(), Argb(b, 2, 0));
            Assert.Equal(Color.FromArgb(36, 170, 170, 170).ToArgb(), Argb(b, 3, 0));
        }

        [Fact]
        public void TgaKeepsPixelsThroughSaveAndLoad()
        {
            string file = Path.Combine(TestSupport.NewFolder(), "pictures.tga");
            // A Tga built from a path that does not exist still takes a bitmap and saves.
            Tga tga = new Tga(file + ".absent");
            Bitmap pattern = Pattern(6, 5, 7);
            tga.ReplaceBitmap(pattern);
            tga.Save(file);
            Tga read = new Tga(file);
            string again = file + "2.tga";
            read.Save(again);
            // Saving a loaded file again must give the very same bytes.
            Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(again));
            byte[] bytes = File.ReadAllBytes(file);
            // An 18-byte header plus 4 bytes per pixel: 18 + 6 * 5 * 4 = 138.
            Assert.Equal(18 + 6 * 5 * 4, bytes.Length);
            // Rows are stored bottom-up, as B, G, R, A.
            Color bottomLeft = pattern.GetPixel(0, 4);
            Assert.Equal(new[] { bottomLeft.B, bottomLeft.G, bottomLeft.R, bottomLeft.A }, new[] { bytes[18], bytes[19], bytes[20], bytes[21] });
            File.Delete(file);
            File.Delete(again);
        }
        #endregion

        #region Jobs
        [Fact]
        public void ZdataPicturesAreReadSetThroughTemplatesAndDeleted()
        {
            OpenInstall();
            Kit kit = new Kit(Pictures.KitTeamId, 0);
            // the stand-in kit is DXT1, its armband 32-bit; the ball DXT5 with alpha 128
            AssertColor(Color.Red, kit.GetKitTexture());
            AssertColor(Color.FromArgb(128, 255, 255, 255), Ball.GetBallTexture(Pictures.BallId));

            // a present kit keeps its armband when image 0 is replaced
            Bitmap texture = Pattern(6, 4, 3);
            // Replacing the texture keeps the armband in the same file, which still reads yellow.
            Assert.True(kit.SetKitTexture(texture));
            AssertSamePixels(texture, kit.GetKitTexture());
            AssertColor(Color.Yellow, kit.GetArmBand());

            Bitmap logo = Pattern(5, 5, 11);
            // The "#" in the template name is replaced by the id 9, giving the file
            // GameLogoFileName(9) finds.
            Assert.True(FifaEnvironment.ImportBmpIntoZdata("t122__#.fsh", 9, logo));
            AssertSamePixels(logo, FifaEnvironment.GetBmpFromZdata(Team.GameLogoFileName(9), 0));
            Bitmap[] flags = { Pattern(3, 2, 1), Pattern(2, 3, 2) };
            Assert.True(FifaEnvironment.ImportBmpsIntoZdata("t13__#_0_0.fsh", 9, flags));
            Bitmap[] read = FifaEnvironment.GetBmpsFromZdata(Team.FlagsFileName(9));
            AssertSamePixels(flags[0], read[0]);
            AssertSamePixels(flags[1], read[1]);
            // The import leaves no t122__9.fsh behind in the templates folder.
            Assert.False(File.Exists(Path.Combine(TestSupport.TemplatesDir, "t122__9.fsh")));

            Assert.True(FifaEnvironment.DeleteFromZdata(Team.GameLogoFileName(9)));
            // Starts non-null so the check below shows the getter really returned null.
            Bitmap missing = new Bitmap(1, 1);
            // After deletion the getter shows one dialog, captioned Message 1016, and returns
            // null.
            List<string> captions = TestSupport.CloseDialogs(() => missing = FifaEnvironment.GetBmpFromZdata(Team.GameLogoFileName(9), 0));
            Assert.Null(missing);
            Assert.Equal(new[] { "Message 1016" }, captions);
        }

        [Fact]
        public void ZdataFshIsImportedAndALooseFileWins()
        {
            string root = OpenInstall();
            // Ball 2's texture is first set from the picture ball's fsh in zdata.
            Fsh crowd = Crowd.GetCrowd(Crowd.ECrowdQuantity.Medium, 0, 0);
            Fsh ball = FifaEnvironment.GetFshFromZdata(Ball.BallTextureFileName(Pictures.BallId));
            Assert.True(Ball.SetBallTexture(2, ball));
            AssertSamePixels(ball.GetBitmap(0), Ball.GetBallTexture(2));

            // A crowd fsh saved as a loose file at ball 2's path under the root is then what the
            // getter returns, ahead of the archived copy.
            crowd.Save(Path.Combine(root, Ball.BallTextureFileName(2)));
            AssertSamePixels(crowd.GetBitmap(0), Ball.GetBallTexture(2));

            // in-folder option: the fsh lands under the root, at its path, where the getters find it
            string inFolder = "data/sceneassets/crowd/crowd_9.fsh";
            // Static option; it is reset in finally so other tests run with it off.
            FifaEnvironment.UserOptions.m_SaveZdataInFolder = true;
            try
            {
                Assert.True(Gloves.SetGloves(3, crowd));
                Assert.True(FifaEnvironment.ImportFshIntoZdataAs(crowd, inFolder));
            }
            finally
            {
                FifaEnvironment.UserOptions.m_SaveZdataInFolder = false;
            }
            // With the option on, the gloves file is written under the root and not into the fat
            // archive, and the getter still finds it.
            Assert.True(File.Exists(Path.Combine(root, Gloves.GlovesFileName(3))));
            Assert.False(FifaEnvironment.FatFile.IsArchivedFilePresent(Gloves.GlovesFileName(3)));
            AssertSamePixels(crowd.GetBitmap(0), Gloves.GetGloves(3));
            Assert.True(File.Exists(Path.Combine(root, inFolder)));
            AssertSamePixels(crowd.GetBitmap(0), FifaEnvironment.GetBmpFromZdata(inFolder, 0));
            // and that loose file is exported to its path under the folder given
            string dir = TestSupport.NewFolder();
            // Exporting a loose file recreates its relative path under the folder given.
            Assert.True(FifaEnvironment.ExportFileFromZdata(inFolder, dir));
            Assert.True(File.Exists(Path.Combine(dir, inFolder)));
        }

        [Fact]
        public void LoadedTeamLogosAreSetFromABitmapAndAnFshAndDeleted()
        {
            TestSupport.NewInstall();
            FifaEnvironment.OpenGui();
            TestSupport.LoadLists();
            // The gui packages must be open and the lists loaded for the team to be found by id
            // with both logos.
            Team team = FifaEnvironment.Teams.SearchId(Pictures.TeamId) as Team;
            Assert.NotNull(team);
            AssertColor(Color.Blue, team.GetGameLogo());
            AssertColor(Color.Blue, team.GetGuiLogo());

            Bitmap logo = Pattern(5, 5, 21);
            Assert.True(team.SetGameLogo(logo));
            AssertSamePixels(logo, team.GetGameLogo());
            Assert.True(team.SetGuiLogo(logo));
            AssertSamePixels(logo, team.GetGuiLogo());

            // Setting from an fsh: the flags fsh's first image becomes both logos.
            Fsh flags = FifaEnvironment.GetFshFromZdata(team.FlagsFileName());
            Assert.True(team.SetGameLogo(flags));
            AssertSamePixels(flags.GetBitmap(0), team.GetGameLogo());
            Assert.True(team.SetGuiLogo(flags));
            AssertSamePixels(flags.GetBitmap(0), team.GetGuiLogo());

            Assert.True(team.DeleteGameLogo());
            Assert.True(team.DeleteGuiLogo());
            Bitmap game = new Bitmap(1, 1), gui = new Bitmap(1, 1);
            // Once deleted, both getters return null; any dialogs they raise are closed.
            TestSupport.CloseDialogs(() => { game = team.GetGameLogo(); gui = team.GetGuiLogo(); });
            Assert.Null(game);
            Assert.Null(gui);
        }

        [Fact]
        public void GuiPicturesAreReadImportedAndDeleted()
        {
            string root = OpenInstall();
            AssertColor(Color.FromArgb(255, 180, 75, 0), Newspaper.GetWideNewspaper(Newspaper.ENewspaperCountry.England));
            // The staff id is 600 plus the scout index; each asserted colour is the one the
            // install's picture carries.
            AssertColor(Color.FromArgb(255, 128, 128, 128), new Staff(600 + Pictures.ScoutIndex).GetStaffPicture());

            Kit kit = new Kit(42, 3);
            Bitmap mini = Pattern(4, 7, 5);
            // Mini kit 42 index 3 goes into the gui package j3_00042.big, leaves no copy in
            // templates, and after deletion its getter gives null.
            Assert.True(kit.SetMiniKit(mini));
            AssertSamePixels(mini, FifaEnvironment.GetBmpFromGui("data/gui/assets/kits/j3_00042.big"));
            Assert.False(File.Exists(Path.Combine(TestSupport.TemplatesDir, "j3_00042.big")));
            Assert.True(kit.DeleteMiniKit());
            Assert.Null(kit.GetMiniKit());
            Ball ball = new Ball(6);
            // Ball 6's icon is set from the same bitmap and read back.
            Assert.True(ball.SetIcon(mini));
            AssertSamePixels(mini, ball.GetIcon());

            // a trophy from an fsh, and in-folder: the big lands under the root, where the getter finds it
            Tournament cup = new Tournament(1);
            // Asset id 8 leads to tr8.big, which the in-folder option writes under the root.
            cup.m_AssetId = 8;
            Fsh trophy = FifaEnvironment.GetFshFromGui(Tournament.TrophyBaseFileName(Pictures.TrophyAssetId) + ".big");
            FifaEnvironment.UserOptions.m_SaveGuiInFolder = true;
            try
            {
                Assert.True(cup.SetTrophy(trophy));
            }
            finally
            {
                FifaEnvironment.UserOptions.m_SaveGuiInFolder = false;
            }
            Assert.True(File.Exists(Path.Combine(root, "data/gui/assetCmn/trophies/tr8.big")));
            AssertSamePixels(trophy.GetBitmap(0), cup.GetTrophy());

            // a clone goes to the import path it is given
            Assert.True(FifaEnvironment.CloneIntoGui(Team.GuiBannerBaseFileName(Pictures.TeamId), "bnr_#", 7, "data/gui/assets/banners/"));
            AssertColor(Color.Lime, FifaEnvironment.GetBmpFromGui(Team.GuiBannerBaseFileName(7) + ".big"));
        }

        [Fact]
        public void TemplatesMakeTgaAndMissingBigTemplatesAreReported()
        {
            OpenInstall();
            // A 2x2 tga template is made for this test and deleted in finally.
            string template = Path.Combine(TestSupport.TemplatesDir, "tpicture#.tga");
            Tga blank = new Tga(template);
            blank.ReplaceBitmap(new Bitmap(2, 2));
            blank.Save(template);
            try
            {
                string made = FifaEnvironment.CreateTgaFromTemplate("tpicture#.tga", 4, Pattern(3, 3, 4));
                // The made file has "#" replaced by 4 and holds the 3x3 bitmap: 18 + 3 * 3 * 4 =
                // 54 bytes.
                Assert.Equal(18 + 3 * 3 * 4, new FileInfo(Path.Combine(TestSupport.TemplatesDir, "tpicture4.tga")).Length);
                Assert.True(FifaEnvironment.ImportTgaIntoZdataAs(new Tga(made), "data/gui/tpicture4.tga"));
                Assert.True(FifaEnvironment.FatFile.IsArchivedFilePresent("data/gui/tpicture4.tga"));
                File.Delete(made);
            }
            finally
            {
                File.Delete(template);
            }

            // a big template with no "#" in its name is edited in place
            string plainBig = Path.Combine(TestSupport.TemplatesDir, "tplain.big");
            // A copy of the ball template under a name without "#".
            File.Copy(Path.Combine(TestSupport.TemplatesDir, "ball#.big"), plainBig, true);
            try
            {
                string made = FifaEnvironment.CreateBigFromTemplate("tplain.big", 4, Pattern(3, 3, 4));
                // The returned path is the template itself, and its first fsh now holds the new
                // bitmap.
                Assert.Equal(new FileInfo(plainBig).FullName, new FileInfo(made).FullName);
                BinaryReader reader = new FifaBigFile(made).GetArchivedFile("*.fsh").GetReader();
                AssertSamePixels(Pattern(3, 3, 4), new Fsh(reader).GetBitmap(0));
                reader.Close();
            }
            finally
            {
                File.Delete(plainBig);
            }

            string big = "";
            // A missing template gives null and one dialog, Message 5026.
            List<string> captions = TestSupport.CloseDialogs(() => big = FifaEnvironment.CreateBigFromTemplate("absent#.big", 1, new Bitmap(1, 1)));
            Assert.Null(big);
            Assert.Equal(new[] { "Message 5026" }, captions);
        }

        [Fact]
        public void ShadowedKitTextureMultipliesByTheShadowFile()
        {
            string shadow = Path.Combine(TestSupport.NewFolder(), "pictures-shadow.png");
            Bitmap half = new Bitmap(2, 2);
            for (int i = 0; i < 4; i++)
                half.SetPixel(i % 2, i / 2, Color.FromArgb(255, 128, 255, 0));
            half.Save(shadow, ImageFormat.Png);
            Bitmap texture = new Bitmap(2, 2);
            for (int i = 0; i < 4; i++)
                texture.SetPixel(i % 2, i / 2, Color.FromArgb(100, 200, 100, 50));
            // Shadow pixels R 128, G 255, B 0 scale the texture's channels by value/255 while its
            // alpha stays: 200 * 128 / 255 ≈ 100, 100 * 255 / 255 = 100, 50 * 0 = 0, alpha 100.
            Bitmap shadowed = Kit.GetShadowedTexture(texture, shadow);
            AssertColor(Color.FromArgb(100, 100, 100, 0), shadowed);
            File.Delete(shadow);
        }

        [Fact]
        public void PictureDialogsSaveBrowseAndCheck()
        {
            TestSupport.NewInstall();
            string dir = TestSupport.NewFolder();
            string bmp = Path.Combine(dir, "pictures-dialog.bmp");
            Bitmap picture = new Bitmap(8, 8);
            // Pixel (1,1) has alpha 100, below 192; (2,2) is opaque red; the whole top row is
            // white.
            picture.SetPixel(1, 1, Color.FromArgb(100, 255, 0, 0));
            picture.SetPixel(2, 2, Color.FromArgb(255, 255, 0, 0));
            for (int x = 0; x < 8; x++)
                picture.SetPixel(x, 0, Color.White);
            // Answers Yes and gives the bmp path; the save dialog's caption must be among those
            // shown.
            Assert.Contains("Save picture as .bmp or .png", TestSupport.CloseDialogs(() => FifaEnvironment.AskAndSaveBitmap(picture), DialogResult.Yes, bmp));
            Assert.True(File.Exists(bmp));

            // the bmp's background (and the pixel below alpha 192 painted with it) turns transparent
            Bitmap read = null;
            TestSupport.CloseDialogs(() => read = FifaEnvironment.BrowseAndCheckBitmap(4, 4, 2, 1), DialogResult.Yes, bmp);
            // (1,1) comes back fully transparent, while (2,2) stays opaque red.
            Assert.Equal(0, read.GetPixel(1, 1).A);
            Assert.Equal(Color.Red.ToArgb(), read.GetPixel(2, 2).ToArgb());
            // The same file read with the arguments 3, 3, 1, 0 is refused: null, with Message 5015
            // among the captions.
            List<string> captions = TestSupport.CloseDialogs(() => read = FifaEnvironment.BrowseAndCheckBitmap(3, 3, 1, 0), DialogResult.Yes, bmp);
            Assert.Null(read);
            Assert.Contains("Message 5015", captions);

            string fshFile = Path.Combine(dir, "pictures-dialog.fsh");
            // A copy of the two-image flags template serves as the fsh to browse to.
            new Fsh(Path.Combine(TestSupport.TemplatesDir, "t13__#_0_0.fsh")).Save(fshFile);
            string name = null;
            Fsh fsh = null;
            TestSupport.CloseDialogs(() => name = FifaEnvironment.BrowseFshFileName(), DialogResult.Yes, fshFile);
            TestSupport.CloseDialogs(() => fsh = FifaEnvironment.BrowseFsh(), DialogResult.Yes, fshFile);
            Assert.Equal(fshFile, name);
            Assert.Equal(2, fsh.FshImages.Length);
            // Answering No to the first dialog gives null, and only the Confirm dialog appears.
            captions = TestSupport.CloseDialogs(() => name = FifaEnvironment.BrowseFshFileName(), DialogResult.No);
            Assert.Null(name);
            Assert.Equal(new[] { "Confirm" }, captions);
            File.Delete(bmp);
            File.Delete(fshFile);
        }
        #endregion
    }
}
