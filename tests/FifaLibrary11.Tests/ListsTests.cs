/*
 * Runs FifaEnvironment's list layer against a freshly built install. LoadLists fills and
 * cross-links teams, players, kits, countries and the other lists; a save and reopen through
 * TestSupport carries edits into the files; FindMissedFiles reports objects whose files are
 * absent; Clone copies archived files to a new id; and Close empties everything. Tests fetch lists
 * through FifaEnvironment's static properties each time instead of keeping references, because
 * loading puts new list objects there.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using FifaLibrary11;
using GameInstall;
using Xunit;

namespace FifaLibrary11.Tests
{
    /// <summary>Loading, saving, checking and closing the lists FifaEnvironment holds.</summary>
    public class ListsTests
    {
        /// <summary>
        /// Shortcuts to TeamTests' lookups of a loaded team or player by id.
        /// </summary>
        private static Team TeamOf(int id) { return TeamTests.TeamOf(id); }
        private static Player PlayerOf(int id) { return TeamTests.PlayerOf(id); }

        /// <summary>The list LoadLists fills for each flag.</summary>
        private static readonly Tuple<EFifaObjects, Func<object>>[] s_Lists =
        {
            Tuple.Create(EFifaObjects.FifaAdboard, (Func<object>)(() => FifaEnvironment.Adboards)),
            Tuple.Create(EFifaObjects.FifaBall, (Func<object>)(() => FifaEnvironment.Balls)),
            Tuple.Create(EFifaObjects.FifaColor, (Func<object>)(() => FifaEnvironment.Colors)),
            Tuple.Create(EFifaObjects.FifaCountry, (Func<object>)(() => FifaEnvironment.Countries)),
            Tuple.Create(EFifaObjects.FifaFormation, (Func<object>)(() => FifaEnvironment.Formations)),
            Tuple.Create(EFifaObjects.FifaGrass, (Func<object>)(() => FifaEnvironment.Grasses)),
            Tuple.Create(EFifaObjects.FifaJerseyFont, (Func<object>)(() => FifaEnvironment.JerseyFonts)),
            Tuple.Create(EFifaObjects.FifaKit, (Func<object>)(() => FifaEnvironment.Kits)),
            Tuple.Create(EFifaObjects.FifaLeague, (Func<object>)(() => FifaEnvironment.Leagues)),
            Tuple.Create(EFifaObjects.FifaMowingPattern, (Func<object>)(() => FifaEnvironment.MowingPatterns)),
            Tuple.Create(EFifaObjects.FifaNet, (Func<object>)(() => FifaEnvironment.Nets)),
            Tuple.Create(EFifaObjects.FifaPlayer, (Func<object>)(() => FifaEnvironment.Players)),
            Tuple.Create(EFifaObjects.FifaReferee, (Func<object>)(() => FifaEnvironment.Referees)),
            Tuple.Create(EFifaObjects.FifaReward, (Func<object>)(() => FifaEnvironment.Rewards)),
            Tuple.Create(EFifaObjects.FifaRole, (Func<object>)(() => FifaEnvironment.Roles)),
            Tuple.Create(EFifaObjects.FifaShoes, (Func<object>)(() => FifaEnvironment.Shoes)),
            Tuple.Create(EFifaObjects.FifaShortsFont, (Func<object>)(() => FifaEnvironment.ShortsFonts)),
            Tuple.Create(EFifaObjects.FifaSponsor, (Func<object>)(() => FifaEnvironment.Sponsors)),
            Tuple.Create(EFifaObjects.FifaStadium, (Func<object>)(() => FifaEnvironment.Stadiums)),
            Tuple.Create(EFifaObjects.FifaTeam, (Func<object>)(() => FifaEnvironment.Teams)),
            Tuple.Create(EFifaObjects.FifaTournament, (Func<object>)(() => FifaEnvironment.Tournaments)),
            Tuple.Create(EFifaObjects.FifaWeather, (Func<object>)(() => FifaEnvironment.Weathers)),
        };

        [Fact]
        public void LoadListsLinksTeamsPlayersKitsAndCountries()
        {
            TestSupport.NewInstall();
            // Every list is loaded, so each getter must then return a list.
            TestSupport.LoadLists();
            foreach (var list in s_Lists)
                Assert.True(list.Item2() != null, list.Item1.ToString());
            Team team = TeamOf(FifaDb.ClubA);
            Assert.Equal("Club One", team.m_Name);
            // The roster holds every player linked to the club, and the captain, kits, formation,
            // country and opponent are resolved to loaded objects.
            Assert.Equal(FifaDb.PlayersPerClub, team.m_Roster.Count);
            Assert.Equal(10, team.m_PlayerCaptain.Id);
            Assert.Equal(3, team.m_KitList.Count);
            Assert.Equal(FifaDb.FormationA, team.m_Formation.Id);
            Assert.Equal(FifaDb.CountryA, team.m_Country.Id);
            // Same checks that it is the very team object held in the Teams list, not a copy.
            Assert.Same(TeamOf(FifaDb.ClubB), team.m_OpponentTeam);
            Assert.True(team.HasTactics());
            Assert.Equal(FifaDb.CountryA, TeamOf(FifaDb.NationalTeam).m_Country.Id);
            Player player = PlayerOf(2);
            // Player 2 is linked to both the club and the national team, in that order.
            Assert.Equal(new[] { team, TeamOf(FifaDb.NationalTeam) }, player.m_Teams.Cast<Team>());
            Assert.Equal(1, player.m_Shoes.Id);
            // Every player has a team, so there are no free agents.
            Assert.Empty(FifaEnvironment.FreeAgents);
        }

        [Fact]
        public void LoadListsWithAFlagLoadsOnlyThatList()
        {
            TestSupport.NewInstall();
            TestSupport.CloseDialogs(() => FifaEnvironment.OpenFat());
            foreach (var flag in s_Lists)
            {
                // Takes a snapshot of every list object before loading a single flag.
                object[] before = s_Lists.Select(l => l.Item2()).ToArray();
                TestSupport.CloseDialogs(() => FifaEnvironment.LoadLists(flag.Item1));
                for (int i = 0; i < s_Lists.Length; i++)
                {
                    // Only the flagged list is a new object afterwards, and every other reference
                    // is unchanged.
                    bool replaced = !ReferenceEquals(before[i], s_Lists[i].Item2());
                    Assert.True(replaced == (s_Lists[i].Item1 == flag.Item1), flag.Item1 + " -> " + s_Lists[i].Item1);
                }
            }
        }

        [Fact]
        public void SavedEditsAreInTheFilesAfterReopeningAndTheRestIsUnchanged()
        {
            TestSupport.NewInstall();
            TestSupport.LoadLists();
            // The int fields are cloned, so the snapshot keeps the values even if the records'
            // arrays change later.
            int[][] playersBefore = FifaEnvironment.FifaDb.Table[TI.players].Records.Select(r => (int[])r.IntField.Clone()).ToArray();
            // Describe flattens club B into one string, so any change to it shows up as a mismatch
            // after the save.
            string clubB = Describe(TeamOf(FifaDb.ClubB));

            Team team = TeamOf(FifaDb.ClubA);
            team.m_teamchemistry = 33;
            team.m_ShortName = "Club Uno";
            PlayerOf(5).m_surname = "Renamed";
            PlayerOf(5).m_freekicks = 91;
            // Edits also reach a kit, a roster entry, a reward and a sponsor, so each of those
            // lists has something to save.
            team.GetKit(0).m_jerseycolor1 = 5;
            team.m_Roster.SearchTeamPlayer(PlayerOf(3)).m_jerseynumber = 30;
            ((Reward)FifaEnvironment.Rewards[0]).m_name = "Silver Kit";
            Sponsor sponsor = (Sponsor)FifaEnvironment.Sponsors.SearchId(FifaDb.SponsorId);
            sponsor.m_Name = "Acme Water";
            // Every lookup below runs after SaveAndReopen and fetches its object again, instead of
            // reusing team from before.
            TestSupport.SaveAndReopen();

            team = TeamOf(FifaDb.ClubA);
            Assert.Equal(33, team.m_teamchemistry);
            Assert.Equal("Club Uno", team.m_ShortName);
            Assert.Equal("Renamed", PlayerOf(5).m_surname);
            Assert.Equal(91, PlayerOf(5).m_freekicks);
            Assert.Equal(5, team.GetKit(0).m_jerseycolor1);
            Assert.Equal(30, team.m_Roster.SearchTeamPlayer(PlayerOf(3)).m_jerseynumber);
            Assert.Equal("Silver Kit", ((Reward)FifaEnvironment.Rewards[0]).m_name);
            Assert.Equal("Acme Water", ((Sponsor)FifaEnvironment.Sponsors.SearchId(FifaDb.SponsorId)).m_Name);
            // Club B was not edited and must give the same description after the round trip.
            Assert.Equal(clubB, Describe(TeamOf(FifaDb.ClubB)));
            Assert.Equal(FifaDb.PlayersPerClub, team.m_Roster.Count);
            Record[] players = FifaEnvironment.FifaDb.Table[TI.players].Records;
            Assert.Equal(playersBefore.Length, players.Length);
            for (int i = 0; i < players.Length; i++)
                if (players[i].KeyField[0] != 5) Assert.Equal(playersBefore[i], players[i].IntField);

            // SaveLists(flags) saves the flagged lists only
            TeamOf(FifaDb.ClubB).m_teamchemistry = 44;
            PlayerOf(6).m_freekicks = 92;
            // Only the team list is saved, so the team edit survives the reopen and the player
            // edit is lost.
            TestSupport.SaveAndReopen(EFifaObjects.FifaTeam);
            Assert.Equal(44, TeamOf(FifaDb.ClubB).m_teamchemistry);
            Assert.NotEqual(92, PlayerOf(6).m_freekicks);
        }

        private static string Describe(Team t)
        {
            // Joins each public int, bool or string field of the team, then each roster entry's
            // player id, jersey number, position and contract year, into one string that can be
            // compared.
            return string.Join(",", typeof(Team).GetFields().Where(f => f.FieldType == typeof(int) || f.FieldType == typeof(bool) || f.FieldType == typeof(string))
                .Select(f => f.Name + "=" + f.GetValue(t))) + ";" + string.Join(",", t.m_Roster.Cast<TeamPlayer>()
                .Select(tp => tp.m_Player.Id + "/" + tp.m_jerseynumber + "/" + tp.m_position + "/" + tp.m_yearcontractvalidtil));
        }

        [Fact]
        public void FindMissedFilesListsEveryMissingFileThenTheCount()
        {
            TestSupport.NewInstall();
            TestSupport.LoadLists();
            // Each entry is one line ending in CR LF that names the object whose file is missing,
            // and the last entry is a summary count.
            ArrayList missed = FifaEnvironment.FindMissedFiles();
            Assert.Contains("Logo of Club Two\r\n", missed.Cast<string>());
            Assert.Contains("Flags file of Northland\r\n", missed.Cast<string>());
            Assert.DoesNotContain("Flags file of Club One\r\n", missed.Cast<string>());
            Assert.Contains("Kit type #1 of Club One\r\n", missed.Cast<string>());
            // Kit type 0 of Club One has its file while type 1 does not, so files are checked kit
            // by kit.
            Assert.DoesNotContain("Kit type #0 of Club One\r\n", missed.Cast<string>());
            Assert.Contains("Ball #2 used by team Club Two\r\n", missed.Cast<string>());
            Assert.Contains("Jersey Font #2 used by team Northland\r\n", missed.Cast<string>());
            Assert.Contains("Shorts Font #2 used by team Northland\r\n", missed.Cast<string>());
            Assert.Contains("Adboards #2 used by team Club Two\r\n", missed.Cast<string>());
            Assert.Contains("Net #2 used by stadium Stadium Two\r\n", missed.Cast<string>());
            Assert.Contains("Mowing Pattern #2 used by stadium Stadium Two\r\n", missed.Cast<string>());
            Assert.Contains("Shoes #2 used by player Player1\r\n", missed.Cast<string>());
            Assert.Contains("Face of player Player2\r\n", missed.Cast<string>());
            Assert.DoesNotContain("Face of player Player1\r\n", missed.Cast<string>());
            // The summary counts every entry before it.
            Assert.Equal((missed.Count - 1) + " missed files found.", missed[missed.Count - 1]);

            // keep only what has its files
            Team team = TeamOf(FifaDb.ClubA);
            // ToList copies the matches first, because removing from Teams while enumerating it
            // would throw.
            foreach (Team other in FifaEnvironment.Teams.Cast<Team>().Where(t => t != team).ToList())
                FifaEnvironment.Teams.Remove(other);
            foreach (Kit kit in team.m_KitList.Cast<Kit>().Where(k => k.m_kittype != 0).ToList())
                team.m_KitList.Remove(kit);
            // The adboard is pointed at the first loaded one, or at -1 when none are loaded.
            team.m_adboardid = FifaEnvironment.Adboards.Count > 0 ? ((Adboard)FifaEnvironment.Adboards[0]).Id : -1;
            // With players and stadiums gone, their faces, shoes, nets and mowing patterns are no
            // longer checked.
            FifaEnvironment.Players.Clear();
            FifaEnvironment.Stadiums.Clear();
            // With nothing missing, the list holds only this one line and no count.
            Assert.Equal(new[] { "No missed files found." }, FifaEnvironment.FindMissedFiles().Cast<string>());
        }

        [Fact]
        public void RewardsSponsorsAndKitFontsServeTheirEditors()
        {
            TestSupport.NewInstall();
            TestSupport.LoadLists();
            // Club A has no third-kit reward yet, so the search gives -1.
            Assert.Equal(-1, FifaEnvironment.Rewards.Search3rdKit(FifaDb.ClubA));
            Reward reward = FifaEnvironment.Rewards.Add3rdKit(FifaDb.ClubA);
            // A second third-kit reward for the same team is refused.
            Assert.Null(FifaEnvironment.Rewards.Add3rdKit(FifaDb.ClubA));

            // The name id and description id follow from the new sponsor id and lie 100 apart: the
            // first new sponsor gets 11000 and 11100.
            Sponsor first = new Sponsor(FifaEnvironment.Sponsors.GetNewId());
            Assert.Equal(11000, first.m_nameid);
            Assert.Equal(11100, first.m_descid);
            FifaEnvironment.Sponsors.InsertId(first);
            // Once the first sponsor is inserted, the next new id yields 11001 and 11101.
            Sponsor second = new Sponsor(FifaEnvironment.Sponsors.GetNewId());
            Assert.Equal(11001, second.m_nameid);
            Assert.Equal(11101, second.m_descid);

            // Font 1 is used by a loaded kit and font 3 by none.
            Assert.True(FifaEnvironment.Kits.IsJerseyFontUsed(1));
            Assert.False(FifaEnvironment.Kits.IsJerseyFontUsed(3));
            Assert.True(FifaEnvironment.Kits.IsShortsFontUsed(1));
            Assert.False(FifaEnvironment.Kits.IsShortsFontUsed(3));
            // Using & rather than && runs both setters even if the first returns false.
            Assert.True(JerseyFont.SetJerseyFont(1, new Bitmap(8, 8)) & ShortsFont.SetShortsFont(1, new Bitmap(8, 8)));
            // Setting font 1 again leaves a single font with that id instead of adding a second.
            Assert.Single(FifaEnvironment.JerseyFonts.Cast<IdObject>(), font => font.Id == 1);
            Assert.Single(FifaEnvironment.ShortsFonts.Cast<IdObject>(), font => font.Id == 1);

            TestSupport.SaveAndReopen();
            int n = FifaEnvironment.Rewards.Search3rdKit(FifaDb.ClubA);
            // Add3rdKit names its reward KIT followed by the team id.
            Assert.Equal("KIT" + FifaDb.ClubA, ((Reward)FifaEnvironment.Rewards[n]).m_name);
            // The sponsor that was never given a name reads back as Sponsor Name followed by its
            // id.
            Assert.Equal("Sponsor Name " + first.Id, ((Sponsor)FifaEnvironment.Sponsors.SearchId(first.Id)).m_Name);
            // Removing succeeds once, then reports false when there is nothing left to remove.
            Assert.True(FifaEnvironment.Rewards.Remove3rdKit(FifaDb.ClubA));
            Assert.False(FifaEnvironment.Rewards.Remove3rdKit(FifaDb.ClubA));
            TestSupport.SaveAndReopen();
            // The removal reached the saved files too.
            Assert.Equal(-1, FifaEnvironment.Rewards.Search3rdKit(FifaDb.ClubA));
        }

        [Fact]
        public void CloneCopiesTheFilesInZdata()
        {
            TestSupport.NewInstall();
            TestSupport.LoadLists();
            IdObject[] originals =
            {
                (Ball)FifaEnvironment.Balls.SearchId(Pictures.BallId), (Shoes)FifaEnvironment.Shoes.SearchId(Pictures.ShoesId),
                (Grass)FifaEnvironment.Grasses[0], (JerseyFont)FifaEnvironment.JerseyFonts.SearchId(Pictures.JerseyFontId),
                (ShortsFont)FifaEnvironment.ShortsFonts.SearchId(Pictures.ShortsFontId),
            };
            // Maps an object and an id to the archive path of that object's file, so the same
            // function checks both the new id and the original one.
            Func<IdObject, int, string> fileName = (o, id) =>
                o is Ball ? Ball.BallTextureFileName(id) : o is Shoes ? Shoes.ShoesFileName(id) : o is Grass ? Grass.GrassFileName(id)
                : o is JerseyFont ? JerseyFont.JerseyFontFileName(id) : ShortsFont.ShortsFontFileName(id);
            foreach (IdObject original in originals)
            {
                // Every clone gets id 3 except the grass, which takes the id after its own.
                int newId = original is Grass ? original.Id + 1 : 3;
                // The target file must not exist yet, so its presence afterwards can only come
                // from the clone.
                Assert.False(FifaEnvironment.FatFile.IsArchivedFilePresent(fileName(original, newId)));
                IdObject clone = null;
                // Any dialog shown while cloning is dismissed by CloseDialogs.
                TestSupport.CloseDialogs(() => clone = original.Clone(newId));
                Assert.Equal(original.GetType(), clone.GetType());
                Assert.Equal(newId, clone.Id);
                Assert.True(FifaEnvironment.FatFile.IsArchivedFilePresent(fileName(original, newId)), fileName(original, newId));
                // The original's file is still there, so cloning copies rather than moves.
                Assert.True(FifaEnvironment.FatFile.IsArchivedFilePresent(fileName(original, original.Id)));
            }
        }

        [Fact]
        public void CloseEmptiesTheListsAndDropsItsHandles()
        {
            TestSupport.NewInstall();
            TestSupport.LoadLists();
            // Close runs with every list loaded and all files open.
            FifaEnvironment.Close();
            foreach (var list in s_Lists)
                Assert.True(((ICollection)list.Item2()).Count == 0, list.Item1.ToString());
            Assert.Empty(FifaEnvironment.FreeAgents);
            // The database, language, fat and career handles are all set to null.
            Assert.Null(FifaEnvironment.FifaDb);
            Assert.Null(FifaEnvironment.LangDb);
            Assert.Null(FifaEnvironment.FatFile);
            Assert.Null(FifaEnvironment.CareerFile);
        }
    }
}
