/*
 * Tests the archive layer on real files in folders made by TestSupport. It covers the RefPack
 * compressor on its own, big archives (including one stored inside another), and the fat index
 * that spreads files over numbered zdata archives. The later tests go through FifaEnvironment,
 * whose user options, open fat and open gui are static state shared by every test. So any test
 * that changes an option puts it back in a finally block. Dialogs are checked by their exact text
 * through TestSupport.CloseDialogs, so a test can assert both the return value and the messages
 * shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using FifaLibrary11;
using Xunit;

namespace FifaLibrary11.Tests
{
    public class ArchiveTests
    {
        #region Rules under the jobs
        [Fact]
        public void RefPackRoundTripsDataWithAndWithoutRepeats()
        {
            // The input mixes data with and without repeats, so both literal runs and back
            // references get used. The fixed seed gives the same bytes on every run.
            Random rnd = new Random(11);
            byte[] noise = new byte[40000];
            rnd.NextBytes(noise);
            // repeats far away (offset > 16384), in the middle distance and close by, short and long
            byte[] block = noise.Take(30000).ToArray();
            // Every 50th byte is inverted, so this copy matches the block 30000 bytes back only in
            // runs of 49 bytes, and each long match breaks 600 times.
            byte[] mutated = block.Select((b, i) => i % 50 == 0 ? (byte)~b : b).ToArray();
            byte[] mid = noise.Skip(30000).Take(3000).ToArray();
            // The same idea at middle distance: 3000 bytes back, broken at every 40th byte.
            byte[] midMutated = mid.Select((b, i) => i % 40 == 0 ? (byte)~b : b).ToArray();
            // Random letters from four symbols give many short, close matches.
            byte[] small = Enumerable.Range(0, 5000).Select(i => (byte)"abcd"[rnd.Next(4)]).ToArray();
            // A ramp with period 37 gives long matches at distance 37.
            byte[] periodic = Enumerable.Range(0, 5000).Select(i => (byte)(i % 37)).ToArray();
            // Total length is 30000 + 30000 + 3000 + 3000 + 5000 + 5000 = 76000.
            byte[] repeats = block.Concat(mutated).Concat(mid).Concat(midMutated).Concat(small).Concat(periodic).ToArray();

            byte[] packed = RefPack.Compress(repeats);
            // The header is 0x10 0xFB followed by the length in three big-endian bytes; for 76000
            // (0x0128E0) that is 0x01, 0x28, 0xE0.
            Assert.Equal(new byte[] { 0x10, 0xFB, (byte)(repeats.Length >> 16), (byte)(repeats.Length >> 8), (byte)repeats.Length }, packed.Take(5).ToArray());
            Assert.True(RefPack.IsCompressed(packed));
            // 76000 * 6 / 10 = 45600, so the packed stream must save over 40 percent, which
            // literals alone cannot do.
            Assert.True(packed.Length < repeats.Length * 6 / 10, "matches were found");
            Assert.Equal(repeats, RefPack.Decompress(packed));

            // without repeats, and the shortest inputs (literals only, the end command's 0..3 bytes)
            foreach (byte[] data in new[] { noise, new byte[0], new byte[] { 1 }, new byte[] { 1, 2, 3 }, new byte[] { 1, 2, 3, 4, 5 } })
            {
                // Each case round trips, and the size read back from the header matches it,
                // including 0 for the empty input.
                byte[] p = RefPack.Compress(data);
                Assert.Equal(data.Length, RefPack.GetUncompressedSize(p));
                Assert.Equal(data, RefPack.Decompress(p));
            }
            // The raw random bytes are not mistaken for packed data.
            Assert.False(RefPack.IsCompressed(noise));
        }

        [Fact]
        public void BigWrittenAndReadBackKeepsNamesSizesAndItsNestedBig()
        {
            // Sources are written to disk because ImportFileAs reads from a path; fsh holds the
            // bytes 0 to 255 and then 0 to 43.
            string dir = TestSupport.NewFolder();
            byte[] fsh = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();
            byte[] text = Encoding.ASCII.GetBytes("readme");
            File.WriteAllBytes(Path.Combine(dir, "t1.fsh"), fsh);
            File.WriteAllBytes(Path.Combine(dir, "readme.txt"), text);

            // A path with no file behind it opens as an empty archive, as NFiles shows, and Save
            // creates the file.
            FifaBigFile inner = new FifaBigFile(Path.Combine(dir, "inner.big"));
            Assert.Equal(0, inner.NFiles);
            // The third argument decides whether the source is removed: readme.txt stays for the
            // outer import, t1.fsh is gone afterwards, and a missing source makes the import
            // return false.
            Assert.True(inner.ImportFileAs(Path.Combine(dir, "readme.txt"), "readme.txt", false));
            Assert.True(inner.ImportFileAs(Path.Combine(dir, "t1.fsh"), "t1.fsh", true));
            Assert.False(File.Exists(Path.Combine(dir, "t1.fsh")));
            Assert.False(inner.ImportFileAs(Path.Combine(dir, "missing.fsh"), "x.fsh", false));
            inner.Save();

            FifaBigFile outer = new FifaBigFile(Path.Combine(dir, "outer.big"));
            outer.ImportFileAs(Path.Combine(dir, "readme.txt"), "other.txt", false);
            // The nested archive goes in under a path with folders and mixed case, and that name
            // is kept exactly as given.
            outer.ImportFileAs(Path.Combine(dir, "inner.big"), "data/gui/assetCmn/logos/t1.big", true);
            outer.Save();

            // Reopened from disk, so the asserts check what Save wrote rather than objects in
            // memory.
            outer = new FifaBigFile(Path.Combine(dir, "outer.big"));
            Assert.Equal(2, outer.NFiles);
            Assert.Equal("other.txt", outer.GetArchivedFile(0).Name);
            // Lookup by name ignores case but needs the full path: the bare name t1.big finds
            // nothing.
            FifaFile innerFile = outer.GetArchivedFile("DATA/GUI/ASSETCMN/LOGOS/T1.BIG");
            Assert.Equal("data/gui/assetCmn/logos/t1.big", innerFile.Name);
            Assert.Equal(text.Length, outer.GetArchivedFile("other.txt").UncompressedSize);
            Assert.Null(outer.GetArchivedFile("t1.big"));

            // the nested big read from its parent; a change goes back through the parent
            FifaBigFile nested = new FifaBigFile(innerFile);
            // A wildcard pattern is accepted as a name and finds the one .fsh entry.
            Assert.Equal("t1.fsh", nested.GetArchivedFile("*.fsh").Name);
            Assert.Equal(fsh, TestSupport.Read(nested.GetArchivedFile("t1.fsh")));
            // Export matches T1.FSH regardless of case, but writes the file under its stored name
            // t1.fsh.
            Assert.True(nested.ExportFile("T1.FSH", Path.Combine(dir, "out")));
            Assert.Equal(fsh, File.ReadAllBytes(Path.Combine(dir, "out", "t1.fsh")));
            Assert.True(nested.Delete("readme.txt"));
            // A second delete of the same name finds nothing and reports false.
            Assert.False(nested.Delete("readme.txt"));
            FifaFile picture = nested.GetArchivedFile("t1.fsh");
            // Writing through GetWriter replaces the 300 bytes with zeros; ReleaseWriter is called
            // before either archive is saved.
            BinaryWriter w = picture.GetWriter(fsh.Length, true);
            w.Write(new byte[fsh.Length]);
            picture.ReleaseWriter(w);
            picture.Rename("t2.fsh");
            // The nested archive is saved first, so its new bytes are in the parent entry by the
            // time the outer archive is written.
            nested.Save();
            outer.Save();

            outer = new FifaBigFile(Path.Combine(dir, "outer.big"));
            nested = new FifaBigFile(outer.GetArchivedFile("data/gui/assetCmn/logos/t1.big"));
            // Only the picture is left after the delete: renamed, compressed, 300 bytes once
            // unpacked, all zero.
            Assert.Equal(1, nested.NFiles);
            picture = nested.GetArchivedFile(0);
            Assert.Equal("t2.fsh", picture.Name);
            Assert.True(picture.IsCompressed);
            Assert.Equal(fsh.Length, picture.UncompressedSize);
            Assert.Equal(new byte[fsh.Length], TestSupport.Read(picture));
            // Decompress turns the entry into stored form, which IsCompressed then reports.
            picture.Decompress();
            Assert.False(picture.IsCompressed);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void FatIndexFollowsImportDeleteAndReopen()
        {
            string dir = TestSupport.NewFolder();
            string fatName = Path.Combine(dir, "fifa.fat");
            // 700 bytes of one repeated word, which packs easily.
            byte[] model = Encoding.ASCII.GetBytes(string.Concat(Enumerable.Repeat("vertex ", 100)));
            File.WriteAllBytes(Path.Combine(dir, "m222__1.o"), model);
            File.WriteAllBytes(Path.Combine(dir, "t99__1.fsh"), model);
            // Two empty zdata archives with a gap at 01, so the highest number present is 02.
            new FifaBigFile(Path.Combine(dir, "zdata_00.big")).Save();
            new FifaBigFile(Path.Combine(dir, "zdata_02.big")).Save();

            // The index file does not exist yet; the constructor still gives a usable, empty
            // index.
            FatFile fat = new FatFile(fatName);
            Assert.False(fat.IsArchivedFilePresent("m222__1.o"));
            // After a reset, new files go to the highest zdata number present, here 02.
            fat.ResetDefaultZdata();
            // The name is given with backslashes and capitals; the index stores it as
            // data/balls/m222__1.o, as the raw bytes below show.
            Assert.True(fat.ImportFileAs(Path.Combine(dir, "m222__1.o"), "Data\\Balls\\M222__1.o", true, true));
            Assert.False(File.Exists(Path.Combine(dir, "m222__1.o")));
            // A default of 5 sends the next import to zdata_05.big, which is created by it, as the
            // later lookup in that archive shows.
            fat.SetDefaultZdata(5);
            Assert.True(fat.ImportFile(Path.Combine(dir, "t99__1.fsh"), false, false));
            Assert.False(fat.ImportFile(Path.Combine(dir, "missing.fsh"), false, false));

            // No Save call is made: reopening shows that each import was already written to the
            // index.
            fat = new FatFile(fatName);
            Assert.True(fat.IsArchivedFilePresent("data/balls/m222__1.o"));
            // Lookup ignores case.
            FifaFile packed = fat.GetArchivedFile("DATA/BALLS/m222__1.o");
            Assert.True(packed.IsCompressed);
            Assert.Equal(model, TestSupport.Read(packed));
            // Imported with both flags false, so the entry is stored as is.
            Assert.False(fat.GetArchivedFile("t99__1.fsh").IsCompressed);
            // new files went to the highest zdata, then to the default one
            Assert.Equal(1, new FifaBigFile(Path.Combine(dir, "zdata_02.big")).NFiles);
            Assert.NotNull(new FifaBigFile(Path.Combine(dir, "zdata_05.big")).GetArchivedFile("t99__1.fsh"));
            // The index starts with the tag FAT and a zero byte, then an int32 entry count, then
            // the first entry's zero-terminated name and its int32 zdata number. The name has 20
            // characters at offsets 8 to 27, so the terminator is at 28 and the number 2 sits at
            // 29.
            byte[] index = File.ReadAllBytes(fatName);
            Assert.Equal("FAT\0", Encoding.ASCII.GetString(index, 0, 4));
            Assert.Equal(2, BitConverter.ToInt32(index, 4));
            Assert.Equal("data/balls/m222__1.o\0", Encoding.ASCII.GetString(index, 8, 21));
            Assert.Equal(2, BitConverter.ToInt32(index, 29));

            // Export recreates the archived folders under the target, giving
            // out/data/balls/m222__1.o.
            Assert.True(fat.ExportFile("data/balls/m222__1.o", Path.Combine(dir, "out")));
            Assert.Equal(model, File.ReadAllBytes(Path.Combine(dir, "out", "data", "balls", "m222__1.o")));
            Assert.False(fat.ExportFile("none.o", dir));

            // Deleting removes the entry from the index and the file from zdata_02.big, which is
            // left empty; a repeat delete returns false.
            Assert.True(fat.DeleteFile("data/balls/m222__1.o"));
            Assert.False(fat.DeleteFile("data/balls/m222__1.o"));
            fat = new FatFile(fatName);
            Assert.False(fat.IsArchivedFilePresent("data/balls/m222__1.o"));
            Assert.True(fat.IsArchivedFilePresent("t99__1.fsh"));
            Assert.Equal(0, new FifaBigFile(Path.Combine(dir, "zdata_02.big")).NFiles);
            Directory.Delete(dir, true);
        }
        #endregion

        #region Jobs through FifaEnvironment
        /// <summary>
        /// Full path of the install's index file, so a test can reopen it apart from
        /// FifaEnvironment.
        /// </summary>
        private static string Fat(string root)
        {
            return TestSupport.InstallFile(root, "data\\fifa.fat");
        }

        [Fact]
        public void OpenFatTakesTheOptionsZdataOrTheHighestAndCopesWithAMissingFat()
        {
            string root = TestSupport.NewInstall();
            // UserOptions is shared by every test, so the options changed here are put back in the
            // finally block.
            UserOptions options = FifaEnvironment.UserOptions;
            string src0 = Path.Combine(root, "new_00.bin"), src1 = Path.Combine(root, "new_01.bin");
            File.WriteAllText(src0, "to zdata 0");
            File.WriteAllText(src1, "to zdata 1");
            try
            {
                // With a specific zdata chosen, imports go to that number, here 0; without it they
                // go to the highest one, which the asserts below show is zdata_01.
                options.m_SpecificZdata = true;
                options.m_ZdataNumber = 0;
                Assert.True(FifaEnvironment.OpenFat());
                Assert.True(FifaEnvironment.ImportFileIntoZdata(src0, true, false));
                options.m_SpecificZdata = false;
                Assert.True(FifaEnvironment.OpenFat());
                Assert.True(FifaEnvironment.ImportFileIntoZdata(src1, true, false));
            }
            finally
            {
                options.m_SpecificZdata = false;
            }
            Assert.NotNull(new FifaBigFile(TestSupport.InstallFile(root, "data\\zdata_00.big")).GetArchivedFile("new_00.bin"));
            Assert.NotNull(new FifaBigFile(TestSupport.InstallFile(root, "data\\zdata_01.big")).GetArchivedFile("new_01.bin"));

            // With the index file gone, OpenFat returns false, shows one dialog and leaves no fat
            // open.
            File.Delete(Fat(root));
            bool opened = true;
            Assert.Equal(new[] { "Message 10002" }, TestSupport.CloseDialogs(() => opened = FifaEnvironment.OpenFat()));
            Assert.False(opened);
            Assert.Null(FifaEnvironment.FatFile);

            // OpenOrCreateFat writes a fresh, empty index, so earlier entries such as new_01.bin
            // are no longer listed, while later imports are saved to it.
            Assert.True(FifaEnvironment.OpenOrCreateFat());
            Assert.False(FifaEnvironment.FatFile.IsArchivedFilePresent("new_01.bin"));
            File.WriteAllText(src0, "again");
            Assert.True(FifaEnvironment.ImportFileIntoZdataAs(src0, "data/again.bin", true, true));
            Assert.True(new FatFile(Fat(root)).IsArchivedFilePresent("data/again.bin"));
        }

        [Fact]
        public void ZdataFilesAreFoundExportedClonedAndDeleted()
        {
            // The install comes with an index holding the standin entries used below; the loose
            // copy has the same name as an archived entry.
            string root = TestSupport.NewInstallWithFat();
            // The expected unpacked text of the compressed standin entry.
            string packedText = string.Concat(Enumerable.Repeat(GameInstall.Archives.ZdataText, 40));
            string looseCopy = TestSupport.InstallFile(root, "standin_plain_00.txt");
            File.WriteAllText(TestSupport.InstallFile(root, "loose.txt"), "loose");
            File.WriteAllText(looseCopy, "loose copy");

            // the archive first, then a loose file under the root
            FifaFile packed = FifaEnvironment.GetFileFromZdata(GameInstall.Archives.CompressedInFolder);
            Assert.True(packed.IsCompressed);
            Assert.Equal(packedText, Encoding.ASCII.GetString(TestSupport.Read(packed)));
            // The name exists both archived and loose; the archived copy wins, so the loose text
            // is not returned.
            Assert.NotEqual("loose copy", Encoding.ASCII.GetString(TestSupport.Read(FifaEnvironment.GetFileFromZdata("standin_plain_00.txt"))));
            Assert.Equal("loose", Encoding.ASCII.GetString(TestSupport.Read(FifaEnvironment.GetFileFromZdata("loose.txt"))));
            // A name found neither in the archive nor under the root gives null.
            Assert.Null(FifaEnvironment.GetFileFromZdata("none.txt"));

            // export: a loose file is copied, an archived one written uncompressed under its path
            string outDir = Path.Combine(root, "out");
            Directory.CreateDirectory(outDir);
            Assert.True(FifaEnvironment.ExportFileFromZdata("loose.txt", outDir));
            Assert.Equal("loose", File.ReadAllText(Path.Combine(outDir, "loose.txt")));
            Assert.True(FifaEnvironment.ExportFileFromZdata(GameInstall.Archives.CompressedInFolder, outDir));
            Assert.Equal(packedText, File.ReadAllText(Path.Combine(outDir, "data", "sceneassets", "standin", "compressed_00.bin")));
            Assert.True(FifaEnvironment.ExportFileFromZdata(GameInstall.Archives.PlainInFolder, outDir));
            Assert.Equal(TestSupport.Read(FifaEnvironment.GetFileFromZdata(GameInstall.Archives.PlainInFolder)),
                File.ReadAllBytes(Path.Combine(outDir, "data", "sceneassets", "standin", "plain_01.txt")));
            bool result = true;
            // A missing name fails with exactly one dialog.
            Assert.Equal(new[] { "Message 1028" }, TestSupport.CloseDialogs(() => result = FifaEnvironment.ExportFileFromZdata("none.txt", outDir)));
            Assert.False(result);

            // Cloning copies the packed entry under a new name and keeps it packed; no file of
            // that name is left in TempFolder.
            Assert.True(FifaEnvironment.CloneIntoZdata("standin_compressed_01.bin", "standin_clone.bin"));
            FifaFile clone = new FatFile(Fat(root)).GetArchivedFile("standin_clone.bin");
            Assert.True(clone.IsCompressed);
            Assert.Equal(packedText, Encoding.ASCII.GetString(TestSupport.Read(clone)));
            Assert.False(File.Exists(Path.Combine(FifaEnvironment.TempFolder, "standin_clone.bin")));

            // delete: the loose file first, then the archived one
            Assert.True(FifaEnvironment.DeleteFromZdata("standin_plain_00.txt"));
            Assert.False(File.Exists(looseCopy));
            Assert.True(FifaEnvironment.FatFile.IsArchivedFilePresent("standin_plain_00.txt"));
            Assert.True(FifaEnvironment.DeleteFromZdata("standin_plain_00.txt"));
            Assert.False(new FatFile(Fat(root)).IsArchivedFilePresent("standin_plain_00.txt"));
            Assert.False(FifaEnvironment.DeleteFromZdata("standin_plain_00.txt"));
        }

        [Fact]
        public void ImportIntoZdataCompressesDeletesTheSourceAndShowsEachMessage()
        {
            string root = TestSupport.NewInstallWithFat();
            UserOptions options = FifaEnvironment.UserOptions;
            string src = Path.Combine(root, "import.bin"), template = Path.Combine(root, "t#.bin");
            // 400 bytes of a repeating pattern, easy to pack.
            byte[] data = Encoding.ASCII.GetBytes(string.Concat(Enumerable.Repeat("abcdefgh", 50)));
            File.WriteAllBytes(src, data);
            File.WriteAllBytes(template, data);
            // With (true, true) the source is removed and the entry packed; with (true, false)
            // below, the source stays and the entry is stored plain.
            Assert.True(FifaEnvironment.ImportFileIntoZdata(src, true, true));
            Assert.False(File.Exists(src));
            Assert.True(FifaEnvironment.ImportFileIntoZdataAs(template, "data/plain.bin", true, false));
            Assert.True(File.Exists(template));
            FatFile fat = new FatFile(Fat(root));
            Assert.True(fat.GetArchivedFile("import.bin").IsCompressed);
            Assert.Equal(data, TestSupport.Read(fat.GetArchivedFile("import.bin")));
            Assert.False(fat.GetArchivedFile("data/plain.bin").IsCompressed);

            // the in-folder option: copied under the root at its archived path
            File.WriteAllBytes(src, data);
            // With the in-folder option, the file is written as a loose file at data\folder.bin
            // under the root instead of into the index, and the source is still removed.
            options.m_SaveZdataInFolder = true;
            try
            {
                Assert.True(FifaEnvironment.ImportFileIntoZdataAs(src, "data/folder.bin", true, true));
            }
            finally
            {
                options.m_SaveZdataInFolder = false;
            }
            Assert.False(File.Exists(src));
            Assert.Equal(data, File.ReadAllBytes(TestSupport.InstallFile(root, @"data\folder.bin")));
            Assert.False(FifaEnvironment.FatFile.IsArchivedFilePresent("data/folder.bin"));

            // no name, no source, saving switched off (the source still deleted), no fat
            bool result = true;
            // Each failure shows exactly one dialog: a null source name, a source that no longer
            // exists (the in-folder import removed it), saving switched off, and no fat after
            // Close.
            Assert.Equal(new[] { "Message 10010" }, TestSupport.CloseDialogs(() => result = FifaEnvironment.ImportFileIntoZdata(null, true, true)));
            Assert.False(result);
            Assert.Equal(new[] { "Message 10011" }, TestSupport.CloseDialogs(() => result = FifaEnvironment.ImportFileIntoZdataAs(src, "x.bin", true, true)));
            File.WriteAllBytes(src, data);
            options.m_SaveZdata = false;
            try
            {
                Assert.Equal(new[] { "Message 5035" }, TestSupport.CloseDialogs(() => result = FifaEnvironment.ImportFileIntoZdata(src, true, true)));
            }
            finally
            {
                options.m_SaveZdata = true;
            }
            Assert.False(File.Exists(src));
            File.WriteAllBytes(src, data);
            // Close drops the open fat; the import then fails and leaves the source in place.
            FifaEnvironment.Close();
            Assert.Equal(new[] { "Message 10002" }, TestSupport.CloseDialogs(() => result = FifaEnvironment.ImportFileIntoZdataAs(src, "x.bin", false, true)));
            Assert.False(result);
            Assert.True(File.Exists(src));
        }

        [Fact]
        public void GuiPackagesExportDeleteAndSaveOnlyWhatChanged()
        {
            string root = TestSupport.NewInstall();
            // Opening the gui packages shows no dialog. Files are named without the .big extension
            // when exporting.
            Assert.Empty(TestSupport.CloseDialogs(() => Assert.True(FifaEnvironment.OpenGui())));
            string outDir = Path.Combine(root, "out");
            Assert.True(FifaEnvironment.ExportFromGui("data/gui/assetCmn/logos/t1", outDir));
            // The export is written as t1.fsh, and its first four bytes are checked against SHPI.
            Assert.Equal("SHPI", Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(outDir, "t1.fsh")), 0, 4));
            Assert.True(FifaEnvironment.ExportFromGui("data/gui/assets/heads/p2", outDir));
            Assert.Equal("placeholder picture p2", File.ReadAllText(Path.Combine(outDir, "p2.fsh")));
            Assert.False(FifaEnvironment.ExportFromGui("data/gui/assetCmn/logos/t99", outDir));

            // Full paths of the gui packages listed for the install; their write times show which
            // ones SaveGui rewrote.
            string[] packages = GameInstall.Archives.GuiPackages.Select(p => TestSupport.InstallFile(root, "data\\gui\\" + p + ".big")).ToArray();
            // A fixed old write time; any package that SaveGui writes gets a newer one.
            DateTime old = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // a root change keeps the flags of packages other than the head ones: clear them first
            FifaEnvironment.SaveGui();
            foreach (string p in packages) File.SetLastWriteTimeUtc(p, old);
            // Each delete changes one package, and only those two packages, assetsB and assetsH2,
            // are rewritten by the next SaveGui.
            Assert.True(FifaEnvironment.DeleteFileFromGui("data/gui/assets/kits/j0_00001.big"));
            Assert.True(FifaEnvironment.DeleteFileFromGui("data/gui/assets/heads/p2.big"));
            FifaEnvironment.SaveGui();
            Assert.Equal(new[] { "assetsB.big", "assetsH2.big" }, packages.Where(p => File.GetLastWriteTimeUtc(p) != old).Select(Path.GetFileName).ToArray());
            // the flags were cleared: nothing more to write
            foreach (string p in packages) File.SetLastWriteTimeUtc(p, old);
            FifaEnvironment.SaveGui();
            Assert.All(packages, p => Assert.Equal(old, File.GetLastWriteTimeUtc(p)));

            // Reopening reads the saved packages, so the deleted kit and head are no longer found.
            FifaEnvironment.OpenGui();
            Assert.False(FifaEnvironment.ExportFromGui("data/gui/assets/kits/j0_00001", outDir));
            // A missing head fails with exactly one dialog.
            Assert.Equal(new[] { "Message 5058" }, TestSupport.CloseDialogs(() => Assert.False(FifaEnvironment.ExportFromGui("data/gui/assets/heads/p2", outDir))));
            Assert.True(FifaEnvironment.ExportFromGui("data/gui/assets/heads/p3", outDir));

            // With gui saving off, the delete and SaveGui each refuse and show the same dialog.
            FifaEnvironment.UserOptions.m_SaveGui = false;
            try
            {
                Assert.Equal(new[] { "Message 5036", "Message 5036" }, TestSupport.CloseDialogs(() =>
                {
                    Assert.False(FifaEnvironment.DeleteFileFromGui("data/gui/assetCmn/logos/t1.big"));
                    FifaEnvironment.SaveGui();
                }));
            }
            finally
            {
                FifaEnvironment.UserOptions.m_SaveGui = true;
            }

            // A missing package does not stop OpenGui: it still returns true after one dialog.
            File.Delete(TestSupport.InstallFile(root, "data\\gui\\assetsH4.big"));
            Assert.Equal(new[] { "Message 5000" }, TestSupport.CloseDialogs(() => Assert.True(FifaEnvironment.OpenGui())));
        }

        [Fact]
        public void AskAndExportDialogsExportToTheChosenFolderOrStopOnCancel()
        {
            // Both the index and the gui are open for the exports below.
            string root = TestSupport.NewInstallWithFat();
            FifaEnvironment.OpenGui();
            string path = Path.Combine(root, "chosen");
            Directory.CreateDirectory(path);
            bool result = false;
            // Closing the dialog with the default result exports into the folder passed in path;
            // Cancel makes the call return false.
            TestSupport.CloseDialogs(() => result = FifaEnvironment.AskAndExportFromZdata("standin_plain_00.txt", ref path));
            Assert.True(result);
            Assert.True(File.Exists(Path.Combine(path, "standin_plain_00.txt")));
            TestSupport.CloseDialogs(() => result = FifaEnvironment.AskAndExportFromZdata("standin_plain_00.txt", ref path), DialogResult.Cancel);
            Assert.False(result);

            // The gui export goes to ExportFolder; the old file is deleted first, so File.Exists
            // proves a new write.
            string exported = Path.Combine(FifaEnvironment.ExportFolder, "t1.fsh");
            File.Delete(exported);
            TestSupport.CloseDialogs(() => result = FifaEnvironment.AskAndExportFromGui("data/gui/assetCmn/logos/t1"));
            Assert.True(result);
            Assert.True(File.Exists(exported));
            // A missing gui file shows this dialog among those closed and returns false.
            Assert.Contains("Message 10012", TestSupport.CloseDialogs(() => result = FifaEnvironment.AskAndExportFromGui("data/gui/assetCmn/logos/t99")));
            Assert.False(result);
            TestSupport.CloseDialogs(() => result = FifaEnvironment.AskAndExportFromGui("data/gui/assetCmn/logos/t1"), DialogResult.Cancel);
            Assert.False(result);

            // After Close, the zdata export fails with exactly one dialog.
            FifaEnvironment.Close();
            Assert.Equal(new[] { "Message 10002" }, TestSupport.CloseDialogs(() => result = FifaEnvironment.AskAndExportFromZdata("x", ref path)));
            Assert.False(result);
        }
        #endregion
    }
}
