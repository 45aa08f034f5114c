/*
 * Checks the database layer against scratch installs that TestSupport builds and registers. It
 * covers how FifaEnvironment finds an install and opens the game and language databases for each
 * edition, and how saving writes the files and a backup. It also covers how DbFile tables and
 * records come back after a save and reload, how TI maps table names to indexes, and what
 * RegistryInfo reads from registered editions. Most tests start with TestSupport.NewInstall, which
 * leaves FifaEnvironment pointing at the new root. A test that flips shared static state, such as
 * UserOptions or TI, puts it back before it ends, because the next test reads the same statics.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using FifaLibrary11;
using GameInstall;
using Xunit;

namespace FifaLibrary11.Tests
{
    public class DatabaseTests
    {
        #region Helpers
        /// <summary>
        /// Fits only editions that name the game database fifa.db; a Euro08 install uses dbase.db
        /// instead.
        /// </summary>
        private static string FifaDbPath(string root)
        {
            return TestSupport.InstallFile(root, @"data\cmn\fifa.db");
        }

        /// <summary>A new file name for a database under the temp folder.</summary>
        private static string NewDbFileName()
        {
            // The N format gives 32 hex digits with no hyphens, so each call names a fresh file
            // and databases written by different tests never overwrite each other.
            return Path.Combine(Path.GetTempPath(), "fifa-tests", Guid.NewGuid().ToString("N") + ".db");
        }

        /// <summary>A stand-in fifa.db without one table, in a temp file.</summary>
        private static DbFile DbWithout(string table)
        {
            // Builds the full table set in memory and drops the named table before anything is
            // written, so the file on disk simply lacks it.
            DbWriter writer = GameInstall.FifaDb.Build();
            writer.Tables.Remove(writer[table]);
            string fileName = NewDbFileName();
            writer.Write(fileName);
            // Opened through DbFile like any game database, so TI's init methods meet the missing
            // table just as they would in a real file.
            return new DbFile(fileName);
        }

        private static DbFile Reload(DbFile db)
        {
            // Saving to a new file leaves the source database as it was for any later read in the
            // same test.
            string fileName = NewDbFileName();
            db.Save(fileName);
            // The returned DbFile is read back from disk, so assertions check what Save wrote, not
            // the objects still held in memory.
            return new DbFile(fileName);
        }
        #endregion

        #region Initialising the environment
        [Fact]
        public void InitializeFindsTheRegisteredInstallAndOpensItsDatabases()
        {
            // After NewInstall, FifaEnvironment already points at the new root with both databases
            // open, and every file name is derived from that root.
            string root = TestSupport.NewInstall();
            Assert.Equal(root, FifaEnvironment.RootDir);
            Assert.Equal(root + @"\data\cmn\fifa.db", FifaEnvironment.FifaDbFileName);
            Assert.Equal(root + @"\data\cmn\fe\eng.db", FifaEnvironment.LangDbFileName);
            // TI's indexes were set for the opened edition, so indexing Table with them yields the
            // tables of those names.
            Assert.Equal("teams", FifaEnvironment.FifaDb.Table[TI.teams].Name);
            Assert.Equal("tactic_override", FifaEnvironment.FifaDb.Table[TI.tactic_override].Name);
            Assert.Equal("Club One", FifaEnvironment.Language.GetTeamString(GameInstall.FifaDb.ClubA, Language.ETeamStringType.Short));

            // With nothing registered, Initialize finds no install and returns false; registering
            // the same folder as another edition makes it succeed and point back at that root.
            GameInstall.Program.UnregisterAll();
            Assert.False(FifaEnvironment.Initialize());
            GameInstall.Program.Make(root, "10Demo");
            Assert.True(FifaEnvironment.Initialize());
            Assert.Equal(root, FifaEnvironment.RootDir);
        }

        [Theory]
        [InlineData("07", "teams")]
        [InlineData("08", "fieldpositionboundingboxes")]
        [InlineData("Euro08", "kitclash")]
        [InlineData("09", "teamsummary")]
        [InlineData("10Demo", "tactic_override")]
        public void EachEditionOpensTheDatabasesWhereItKeepsThem(string edition, string table)
        {
            // The false leaves the databases closed, so the Open calls below are what open them.
            string root = TestSupport.NewInstall(edition, false);
            Assert.Equal(root, FifaEnvironment.RootDir);
            Assert.True(FifaEnvironment.OpenFifaDb());
            Assert.True(FifaEnvironment.OpenLangDb());
            // Euro08 is the only edition in this list whose game database is dbase.db.
            string dbName = edition == "Euro08" ? "dbase.db" : "fifa.db";
            Assert.Equal(root + @"\data\cmn\" + dbName, FifaEnvironment.FifaDbFileName);
            // TI was set for the edition: its index of the table names that table.
            int index = (int)typeof(TI).GetField(table).GetValue(null);
            Assert.Equal(table, FifaEnvironment.FifaDb.Table[index].Name);
            // Euro08 keeps its fat index as data\file.fat, the others as data\fifa.fat.
            bool fatOpened = false;
            // CloseDialogs runs the call and returns the captions of any dialogs it closed, so an
            // empty list means OpenFat showed none.
            Assert.Empty(TestSupport.CloseDialogs(() => fatOpened = FifaEnvironment.OpenFat()));
            Assert.True(fatOpened);
            // The cup's long name comes from the language db, which shows that OpenLangDb found
            // the file where this edition keeps it.
            Assert.Equal("The Northland Cup", FifaEnvironment.Language.GetTournamentString(GameInstall.FifaDb.CupAsset, Language.ETournamentStringType.Long));
        }

        [Fact]
        public void SettingRootDirRebuildsTheFileNamesAndAMissingDbShowsMessage10000()
        {
            // Passing openDatabases: false leaves FifaDb closed, so the failing open below is the
            // first open.
            TestSupport.NewInstall(openDatabases: false);
            string other = Path.Combine(Path.GetTempPath(), "fifa-tests", "nothing-here");
            // The RootDir setter rebuilds every derived file name from the new folder, which holds
            // no files at all.
            FifaEnvironment.RootDir = other;
            Assert.Equal(other + @"\data\cmn\fifa.db", FifaEnvironment.FifaDbFileName);
            // The fat file name is read straight from its private static field.
            Assert.Equal(other + @"\data\fifa.fat", GetPrivate("m_FatFileName"));

            bool opened = true;
            // Opening a missing database shows one dialog, captioned Message 10000, returns false
            // and leaves FifaDb null.
            List<string> captions = TestSupport.CloseDialogs(() => opened = FifaEnvironment.OpenFifaDb());
            Assert.False(opened);
            Assert.Null(FifaEnvironment.FifaDb);
            Assert.Equal(new[] { "Message 10000" }, captions);
            // The language db is missing under the same root, so that open fails too.
            Assert.False(FifaEnvironment.OpenLangDb());
        }

        private static object GetPrivate(string field)
        {
            // Reads a private static field of FifaEnvironment by name; a misspelt name makes
            // GetField return null, and the GetValue call then throws.
            return typeof(FifaEnvironment).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }
        #endregion

        #region Saving
        [Fact]
        public void SaveFifaDbKeepsABackupAndWritesTheChanges()
        {
            string root = TestSupport.NewInstall();
            string path = FifaDbPath(root);
            // The bytes from before the save are kept so they can be compared with the backup that
            // SaveFifaDb writes beside the file.
            byte[] before = File.ReadAllBytes(path);
            Record team = FifaEnvironment.FifaDb.Table[TI.teams].Records[0];
            // A name much longer than the original checks that a string can grow across a save
            // without spoiling the record's other fields.
            team.StringField[0] = "Renamed Club With A Much Longer Name";
            team.IntField[10] = 99;

            // A normal save must not show any dialog.
            Assert.Empty(TestSupport.CloseDialogs(() => FifaEnvironment.SaveFifaDb()));
            // The .bak holds the file exactly as it was before this save.
            Assert.Equal(before, File.ReadAllBytes(path + ".bak"));
            // Reopening replaces FifaDb with a fresh read of the saved file, so the record below
            // comes from disk.
            Assert.True(FifaEnvironment.OpenFifaDb());
            Record reread = FifaEnvironment.FifaDb.Table[TI.teams].Records[0];
            Assert.Equal("Renamed Club With A Much Longer Name", reread.StringField[0]);
            Assert.Equal(99, reread.IntField[10]);
        }

        [Fact]
        public void SavingSwitchedOffShowsMessage5037AndWritesNothing()
        {
            string root = TestSupport.NewInstall();
            string path = FifaDbPath(root);
            byte[] before = File.ReadAllBytes(path);
            // An unsaved change is pending, so any write would show up in the file bytes.
            FifaEnvironment.FifaDb.Table[TI.teams].Records[0].IntField[10] = 1;
            // UserOptions outlives each NewInstall, so the switch is turned back on in finally
            // even if an assert fails; otherwise every later save in the run would be refused.
            FifaEnvironment.UserOptions.m_SaveDatabase = false;
            try
            {
                // Each refused save shows its own dialog: one for the game db and one for the
                // language db.
                List<string> captions = TestSupport.CloseDialogs(() => { FifaEnvironment.SaveFifaDb(); FifaEnvironment.SaveLangDb(); });
                Assert.Equal(new[] { "Message 5037", "Message 5037" }, captions);
            }
            finally
            {
                FifaEnvironment.UserOptions.m_SaveDatabase = true;
            }
            // Neither the file nor a backup was touched.
            Assert.Equal(before, File.ReadAllBytes(path));
            Assert.False(File.Exists(path + ".bak"));
        }

        [Fact]
        public void SaveLangDbWritesTheStringsChangedThroughLanguage()
        {
            TestSupport.NewInstall();
            Language language = FifaEnvironment.Language;
            // The int cast picks the Full type, which the read below fetches again as type 0.
            language.SetTeamString(GameInstall.FifaDb.ClubB, (int)Language.ETeamStringType.Full, "Club Two Athletic");
            // Removing one string type leaves the team's other types in place, as the Medium check
            // below shows.
            language.RemoveTeamString(GameInstall.FifaDb.ClubA, (int)Language.ETeamStringType.Abbreviation);
            language.SetTournamentString(GameInstall.FifaDb.LeagueAsset, Language.ETournamentStringType.Short, "Premier");
            language.SetSponsorName(GameInstall.FifaDb.SponsorNameId, "Acme");

            // Saving and then reopening makes every assert below read from the written file.
            FifaEnvironment.SaveLangDb();
            Assert.True(FifaEnvironment.OpenLangDb());
            language = FifaEnvironment.Language;
            Assert.Equal("Club Two Athletic", language.GetTeamString(GameInstall.FifaDb.ClubB, 0));
            Assert.Null(language.GetTeamString(GameInstall.FifaDb.ClubA, Language.ETeamStringType.Abbreviation));
            Assert.Equal("Club One", language.GetTeamString(GameInstall.FifaDb.ClubA, Language.ETeamStringType.Medium));
            Assert.Equal("Premier", language.GetTournamentString(GameInstall.FifaDb.LeagueAsset, Language.ETournamentStringType.Short));
            Assert.Equal("Acme", language.GetSponsorName(GameInstall.FifaDb.SponsorNameId));
            // The description was never changed and must survive the save alongside the changed
            // sponsor name.
            Assert.Equal("Pays well for every win", language.GetSponsorDescription(GameInstall.FifaDb.SponsorDescriptionId));
            // Every string id lands at 1000000000 + type * 10000000 + team id.
            Assert.Equal("Club Two Athletic", language.GetString(1000000000 + GameInstall.FifaDb.ClubB));
        }
        #endregion

        #region Database rules
        [Fact]
        public void EachTiInitIsTrueOnlyWhenEveryTableItListsIsThere()
        {
            // Each row pairs a TI init method, called by name through reflection, with a table
            // that method needs.
            string[,] cases =
            {
                { "InitTIAsFIFA07", "team_country" }, { "InitTIAsUCL07", "dog" }, { "InitTIAsFIFA08", "team_country" },
                { "InitTIAsEURO08", "team_manager_history" }, { "InitTIAsFIFA09", "team_country" }, { "InitTIAsFIFA10", "kitclash" },
            };
            // One full database serves every row, and each false case reads its own freshly
            // written file from DbWithout.
            DbFile full = new DbFile(FifaDbPath(TestSupport.NewInstall(openDatabases: false)));
            for (int i = 0; i < cases.GetLength(0); i++)
            {
                MethodInfo init = typeof(TI).GetMethod(cases[i, 0]);
                // The second argument is the message xUnit prints on failure, naming the init
                // method that failed.
                Assert.True((bool)init.Invoke(null, new object[] { full }), cases[i, 0]);
                // The table each one looks up last is left out: the result must still turn false.
                Assert.False((bool)init.Invoke(null, new object[] { DbWithout(cases[i, 1]) }), cases[i, 0]);
                // A failed lookup also leaves that table's TI index negative, in line with
                // GetTableIndex returning -1 for an unknown name.
                Assert.True((int)typeof(TI).GetField(cases[i, 1]).GetValue(null) < 0, cases[i, 0]);
            }
            Assert.Equal(-1, full.GetTableIndex("no_such_table"));
            // TI's indexes are static, and the last row left kitclash negative, so the layout
            // InitTIAsFIFA10 gives is set again for the tests that follow.
            TI.InitTIAsFIFA10(full);
        }

        [Fact]
        public void ResizedTableSavedReadsBackTheSame()
        {
            DbFile db = new DbFile(FifaDbPath(TestSupport.NewInstall(openDatabases: false)));
            Table players = db.Table[db.GetTableIndex("players")];
            Table links = db.Table[db.GetTableIndex("teamplayerlinks")];
            int nPlayers = players.NRecords;
            string firstSurname = players.Records[0].StringField[1];
            // Players grow by two records while links shrink to three, so ResizeRecords is saved
            // in both directions in one file.
            players.ResizeRecords(nPlayers + 2);
            links.ResizeRecords(3);
            // The last new record starts blank: key 0, empty strings and every int field at its
            // table minimum.
            Record added = players.Records[nPlayers + 1];
            Assert.Equal(0, added.KeyField[0]);
            Assert.Equal(string.Empty, added.StringField[0]);
            Assert.Equal(players.TableDescriptor.MinValues, added.IntField);
            // A key and a string set on the new record check that the contents of added records
            // are saved, not just their count.
            added.KeyField[0] = 500;
            added.StringField[1] = "Newcomer";

            DbFile reread = Reload(db);
            Table players2 = reread.Table[reread.GetTableIndex("players")];
            Assert.Equal(nPlayers + 2, players2.NRecords);
            Assert.Equal(3, reread.Table[reread.GetTableIndex("teamplayerlinks")].NRecords);
            Assert.Equal(firstSurname, players2.Records[0].StringField[1]);
            Assert.Equal(500, players2.Records[nPlayers + 1].KeyField[0]);
            Assert.Equal("Newcomer", players2.Records[nPlayers + 1].StringField[1]);
            // The bounds stored in the descriptor are written back as they were read.
            Assert.Equal(players.TableDescriptor.MaxValues, players2.TableDescriptor.MaxValues);
            // Every record that existed before the resize keeps all its int fields.
            for (int i = 0; i < nPlayers; i++)
                Assert.Equal(players.Records[i].IntField, players2.Records[i].IntField);
        }

        [Fact]
        public void RecordStringsThatChangeLengthKeepTheOtherStringsIntact()
        {
            DbFile db = new DbFile(FifaDbPath(TestSupport.NewInstall(openDatabases: false)));
            Table referees = db.Table[db.GetTableIndex("referees")];
            // The first string becomes empty and the second much longer, so the string data after
            // record 0 has to shift.
            referees.Records[0].StringField[0] = "";
            referees.Records[0].StringField[1] = "A Surname Far Longer Than Before";
            // A non-ASCII name checks that the text encoding comes back intact.
            referees.Records[1].StringField[0] = "Ünal";

            // The index taken from the original file is reused for the reloaded one, which keeps
            // the same table order.
            Table reread = Reload(db).Table[db.GetTableIndex("referees")];
            Assert.Equal(new[] { "", "A Surname Far Longer Than Before" }, reread.Records[0].StringField);
            // The untouched second string of record 1 stays unchanged despite the edits around it.
            Assert.Equal(new[] { "Ünal", "Card" }, reread.Records[1].StringField);
        }

        [Fact]
        public void GetAndCheckIntFieldClampsAtBothBounds()
        {
            // Only int field 1 gets bounds, 10 to 20, and its raw value is then set just outside
            // and exactly on each bound.
            TableDescriptor td = new TableDescriptor(1, 0, 0, 2);
            td.MinValues[1] = 10;
            td.MaxValues[1] = 20;
            Record r = new Record(td);
            r.IntField[1] = 9;
            // 9 is raised to the minimum 10 and 21 is lowered to the maximum 20, while values on a
            // bound pass through unchanged.
            Assert.Equal(10, r.GetAndCheckIntField(1));
            r.IntField[1] = 10;
            Assert.Equal(10, r.GetAndCheckIntField(1));
            r.IntField[1] = 20;
            Assert.Equal(20, r.GetAndCheckIntField(1));
            r.IntField[1] = 21;
            Assert.Equal(20, r.GetAndCheckIntField(1));
        }

        [Fact]
        public void SearchByKeysMatchesBothKeys()
        {
            DbFile db = new DbFile(FifaDbPath(TestSupport.NewInstall(openDatabases: false)));
            Table links = db.Table[db.GetTableIndex("teamplayerlinks")];
            // Player 13 plays for club B and for the national team: the second key decides.
            Record probe = new Record(links.TableDescriptor);
            // A blank record of the links descriptor carries the two keys to match, and both must
            // be equal for a hit.
            probe.KeyField[0] = GameInstall.FifaDb.NationalTeam;
            probe.KeyField[1] = 13;
            Record found = links.SearchByKeys(probe);
            Assert.NotNull(found);
            Assert.Equal(new[] { GameInstall.FifaDb.NationalTeam, 13 }, found.KeyField);
            // With the second key set to 24 there is no matching link, so the search returns null
            // rather than a record that matches only the first key.
            probe.KeyField[1] = 24;
            Assert.Null(links.SearchByKeys(probe));
        }

        [Fact]
        public void IsCepDatabaseChecksTheLeadingThreeAndTheControlDigit()
        {
            // 312456 and 300003 pass; changing only the last digit fails, and so do a leading 2
            // and a seventh digit.
            Assert.True(FifaEnvironment.IsCepDatabase(312456));
            Assert.True(FifaEnvironment.IsCepDatabase(300003));
            Assert.False(FifaEnvironment.IsCepDatabase(312457));
            Assert.False(FifaEnvironment.IsCepDatabase(212452));
            Assert.False(FifaEnvironment.IsCepDatabase(1312456));
        }
        #endregion

        #region Registry
        [Fact]
        public void RegistryInfoFindsEachRegisteredEdition()
        {
            // Only Euro08 is registered at first, and the two queries over all editions leave it
            // out and return null.
            string root = TestSupport.NewInstall("Euro08", false);
            Assert.Null(RegistryInfo.GetAllFifaInstalled());
            Assert.Null(RegistryInfo.GetLatestFifaInstalled());
            Assert.True(RegistryInfo.IsEuro08Installed());
            Assert.False(RegistryInfo.IsFifa10Installed());
            Assert.Equal(root + @"\data\cmn\dbase.db", RegistryInfo.GetDbFilenameEuro08());
            Assert.Equal(root + @"\data\file.fat", RegistryInfo.GetFatFilenameEuro08());
            // Without an install folder the older editions still give a bare suffix, the newer null.
            Assert.Equal(@"\data\cmn\fifa.db", RegistryInfo.GetDbFilename08());
            Assert.Null(RegistryInfo.GetLanguageFilename10());

            // Registering the same folder as two more editions adds two registry keys.
            GameInstall.Program.Register(root, "11");
            GameInstall.Program.Register(root, "09");
            // The Locale value it makes the 09 language file ita.db instead of eng.db.
            Microsoft.Win32.Registry.LocalMachine.CreateSubKey(GameInstall.Program.RegistryKey("09")).SetValue("Locale", "it");
            // The order of the names is not relied on, so they are sorted before comparing.
            string[] all = RegistryInfo.GetAllFifaInstalled();
            Array.Sort(all);
            Assert.Equal(new[] { "FIFA 09", "FIFA 11" }, all);
            // The latest edition comes back as its registry key path, which IsFifaInstalled
            // accepts as input.
            Assert.Equal(@"SOFTWARE\EA SPORTS\FIFA 11", RegistryInfo.GetLatestFifaInstalled());
            Assert.True(RegistryInfo.IsFifaInstalled(RegistryInfo.GetLatestFifaInstalled()));
            Assert.Equal(root, RegistryInfo.GetInstallDir11());
            // The 11 edition keeps its files under Game\data instead of data\cmn.
            Assert.Equal(root + @"\Game\data\db\fifa_ng_db.db", RegistryInfo.GetDbFilename11());
            Assert.Equal(root + @"\Game\data\loc\eng.db", RegistryInfo.GetLanguageFilename11());
            Assert.Equal(root + @"\Game\data\loc\eng_us.db", RegistryInfo.GetEnglishFilename11());
            // Both editions share the one root folder.
            Assert.Equal(root, RegistryInfo.GetInstallDir09());
            Assert.Equal(root + @"\data\cmn\fe\ita.db", RegistryInfo.GetLanguageFilename09());
        }
        #endregion
    }
}
