using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FifaLibrary11;
using GameInstall;
using Xunit;

namespace FifaLibrary11.Tests
{
    public class CommentaryTests
    {
        private static SoundCollection Sounds(params int[] lengths)
        {
            SoundCollection sounds = new SoundCollection();
            foreach (int n in lengths)
                sounds.Add(new Sound(new byte[n]));
            return sounds;
        }

        [Fact]
        public void HeaderWithTwoOptionBytesSavesByteForByteAndRebuildGoesBackIntoZdata()
        {
            TestSupport.NewInstallWithFat();
            string dir = TestSupport.NewFolder();
            FifaFile file = FifaEnvironment.GetFileFromZdata(Commentary.PlayerClip);
            byte[] original = TestSupport.Read(file);
            CommentaryHeader header = new CommentaryHeader(file);
            Assert.Equal("cm_player_00001", header.Name);
            Assert.Equal(3, header.NSamples);
            Assert.Equal(new[] { 0, 3, 7 }, header.SampleStartBlock);

            string saved = Path.Combine(dir, header.HdrFileName);
            header.Save(saved);
            Assert.Equal(original, File.ReadAllBytes(saved));
            CommentaryHeader fromFile = new CommentaryHeader(saved);
            Assert.Equal(header.FileLength, fromFile.FileLength);
            Assert.Equal(header.SampleStartBlock, fromFile.SampleStartBlock);

            // a deep copy keeps the source when it is rebuilt; the rebuilt one goes back into zdata
            CommentaryHeader copy = new CommentaryHeader(file);
            Assert.True(copy.Load(header));
            copy.Rebuild(Sounds(512, 768, 300));
            Assert.Equal(new[] { 0, 2, 5 }, copy.SampleStartBlock);
            Assert.Equal(new[] { 0, 3, 7 }, header.SampleStartBlock);
            copy.Save();
            byte[] rebuilt = TestSupport.Read(FifaEnvironment.GetFileFromZdata(Commentary.PlayerClip));
            Assert.Equal(original.Length, rebuilt.Length);
            Assert.Equal(new byte[] { 0, 0, 0, 2, 0, 5 }, new[] { 16, 17, 20, 21, 24, 25 }.Select(i => rebuilt[i]).ToArray());
            Assert.Equal(1580 / 256 - 1, BitConverter.ToInt32(rebuilt, 10));
            // the option bytes and the tail are kept
            Assert.Equal(original.Where((b, i) => i >= 16 && (i - 16) % 4 >= 2 || i >= 28), rebuilt.Where((b, i) => i >= 16 && (i - 16) % 4 >= 2 || i >= 28));

            string cloned = Path.Combine(dir, "clone.hdr");
            header.Clone().Save(cloned);
            Assert.Equal(original, File.ReadAllBytes(cloned));
        }

        [Fact]
        public void TargetTypeFollowsTheSpeechIdAndTheNameNumberOverridesTheReference()
        {
            TestSupport.NewInstallWithFat();
            string dir = TestSupport.NewFolder();
            Dictionary<string, ETargetType> expected = new Dictionary<string, ETargetType>
            {
                { Commentary.PlayerClip, ETargetType.Player }, { Commentary.TeamClip, ETargetType.Team },
                { Commentary.StadiumClip, ETargetType.Stadium }, { Commentary.NoTargetClip, ETargetType.Undefined },
            };
            foreach (KeyValuePair<string, ETargetType> clip in expected)
            {
                CommentaryHeader h = new CommentaryHeader(FifaEnvironment.GetFileFromZdata(clip.Key));
                Assert.Equal(clip.Value, h.TargetType);
                Assert.Equal(clip.Value != ETargetType.Undefined, h.IsClonable);
            }

            // the same bytes under a name ending in 00042 target player 42, and save it so
            string renamed = Path.Combine(dir, "cm_player_00042.hdr");
            File.Move(TestSupport.Export(Commentary.PlayerClip, dir), renamed);
            CommentaryHeader header = new CommentaryHeader(renamed);
            Assert.Equal(42, header.TargetId);
            Assert.Equal("cm_player_00042 = cm_player_00042", header.ToString());
            header.Save(renamed);
            Assert.Equal(42, BitConverter.ToInt32(File.ReadAllBytes(renamed), 4));

            // names: radix, number, padding by target type, and the extra digit of speech 2040
            Assert.Equal("cm_player_", header.GetNameRadix());
            Assert.Equal(42, header.GetNameNumber());
            Assert.Equal("00042", header.IntToPadString(42));
            Assert.Equal("123456", header.IntToPadString(123456));
            header.UpdateName(7);
            Assert.Equal("cm_player_00007", header.Name);
            header.TargetId = 9;
            header.UpdateName();
            Assert.Equal("cm_player_00009", header.Name);
            Assert.Equal("42", new CommentaryHeader(FifaEnvironment.GetFileFromZdata(Commentary.TeamClip)).IntToPadString(42));

            byte[] bytes = File.ReadAllBytes(renamed);
            bytes[0] = 2040 & 0xFF;
            bytes[1] = 2040 >> 8;
            string s2040 = Path.Combine(dir, "cm_x_100042.hdr");
            File.WriteAllBytes(s2040, bytes);
            CommentaryHeader h2040 = new CommentaryHeader(s2040);
            Assert.Equal(42, h2040.TargetId);
            Assert.Equal("cm_x_1", h2040.GetNameRadix());
            h2040.UpdateName(43);
            Assert.Equal("cm_x_100043", h2040.Name);
        }

        [Fact]
        public void OlderLayoutHeaderConvertsToTheNewOne()
        {
            TestSupport.NewInstallWithFat();
            string dir = TestSupport.NewFolder();
            string old = TestSupport.Export(Commentary.OldClip, dir);
            byte[] oldBytes = File.ReadAllBytes(old);

            Assert.True(CommentaryHeader.ConvertFrom08To09(old));
            CommentaryHeader header = new CommentaryHeader(old);
            Assert.Equal(oldBytes.Length + 4, header.FileLength);
            Assert.Equal(ETargetType.Player, header.TargetType);
            Assert.Equal(Commentary.PlayerId, header.TargetId);
            Assert.Equal(new[] { 0, 6 }, header.SampleStartBlock);
            byte[] converted = File.ReadAllBytes(old);
            Assert.Equal(9, BitConverter.ToInt32(converted, 10));
            Assert.Equal(new byte[] { 0x11, 0x22, 0x55, 0x66 }, new[] { 8, 9, 14, 15 }.Select(i => converted[i]).ToArray());
            string saved = Path.Combine(dir, "saved.hdr");
            header.Save(saved);
            Assert.Equal(converted, File.ReadAllBytes(saved));

            // 0xFFFF as the old target gives no target
            oldBytes[2] = oldBytes[3] = 0xFF;
            File.WriteAllBytes(old, oldBytes);
            Assert.True(CommentaryHeader.ConvertFrom08To09(old));
            Assert.Equal(ETargetType.Undefined, new CommentaryHeader(old).TargetType);
            Assert.False(CommentaryHeader.ConvertFrom08To09(Path.Combine(dir, "missing.hdr")));
        }

        [Fact]
        public void SetTargetFindsTheObjectInTheLoadedLists()
        {
            TestSupport.NewInstallWithFat();
            FifaEnvironment.LoadLists();
            Dictionary<string, IdObject> expected = new Dictionary<string, IdObject>
            {
                { Commentary.PlayerClip, FifaEnvironment.Players.SearchId(Commentary.PlayerId) },
                { Commentary.TeamClip, FifaEnvironment.Teams.SearchId(Commentary.TeamId) },
                { Commentary.StadiumClip, FifaEnvironment.Stadiums.SearchId(Commentary.StadiumId) },
            };
            foreach (KeyValuePair<string, IdObject> clip in expected)
            {
                Assert.NotNull(clip.Value);
                CommentaryHeader h = new CommentaryHeader(FifaEnvironment.GetFileFromZdata(clip.Key));
                h.SetTarget(FifaEnvironment.Leagues, FifaEnvironment.Teams, FifaEnvironment.Players, FifaEnvironment.Stadiums);
                Assert.Same(clip.Value, h.TargetObject);
                Assert.Equal(clip.Value.ToString(), h.TargetName);

                // an id no object has clears the name and keeps the object
                h.TargetId = 99999;
                h.SetTarget(FifaEnvironment.Leagues, FifaEnvironment.Teams, FifaEnvironment.Players, FifaEnvironment.Stadiums);
                Assert.Equal(string.Empty, h.TargetName);
                Assert.Same(clip.Value, h.TargetObject);
            }
        }

        [Fact]
        public void SongListEditedInfoIsSavedAndReadBack()
        {
            TestSupport.NewInstallWithFat();
            SongHeaders songs = new SongHeaders(FifaEnvironment.GetFileFromZdata(Commentary.SongList));
            Assert.Equal(50, songs.Count);
            SongHeader song = (SongHeader)songs[3];
            Assert.Equal("song03", song.Name);
            Assert.Equal("Artist 3", song.Info2);
            song.Info2 = "Another artist";
            songs.Save();

            SongHeaders again = new SongHeaders(FifaEnvironment.GetFileFromZdata(Commentary.SongList));
            Assert.Equal("Another artist", ((SongHeader)again[3]).Info2);
            Assert.Equal("Title 3", ((SongHeader)again[3]).Info1);
            Assert.Equal("Album 49", ((SongHeader)again[49]).Info3);
        }

        [Fact]
        public void AuxiliaryDialogAsksFirstAndGivesTheChosenFile()
        {
            TestSupport.NewInstallWithFat();
            string path = "/tmp";
            string result = "x";
            List<string> captions = TestSupport.CloseDialogs(() => result = FifaEnvironment.BrowseAndCheckAuxiliary(ref path, "out", "bdae"), DialogResult.Cancel);
            Assert.Null(result);
            Assert.Equal("/tmp", path);
            Assert.Equal(new[] { "Confirm" }, captions);

            // Yes, then a header exported from zdata and named to the "cm-*.hdr" pattern
            string dir = TestSupport.NewFolder();
            string chosen = Path.Combine(dir, "cm-player.hdr");
            File.Move(TestSupport.Export(Commentary.PlayerClip, dir), chosen);
            path = dir;
            captions = TestSupport.CloseDialogs(() => result = FifaEnvironment.BrowseAndCheckAuxiliary(ref path, "cm", "hdr"), DialogResult.Yes, chosen);
            Assert.Equal(chosen, result);
            Assert.Equal(chosen, path);
            Assert.Equal(2, captions.Count);
            Assert.Equal("Confirm", captions[0]);
            Assert.Equal(3, new CommentaryHeader(result).NSamples);
        }
    }
}
