/*
 * Tests the lists FifaEnvironment builds from fifa.db. After TestSupport.LoadLists each list can
 * be searched by id, and the objects point at each other: countries, leagues, teams, stadiums,
 * weather, referees, formations and roles. Edits to loaded objects go through a save and reopen
 * and must show in the reloaded lists while unedited neighbours keep their values. Saving with no
 * edits must leave every record of the listed tables as it was, compared against the .bak copy
 * next to the database.
 */
using FifaLibrary11;
using GameInstall;
using Xunit;

namespace FifaLibrary11.Tests
{
    /// <summary>Countries, leagues, stadiums, weather, referees, formations and roles through LoadLists and SaveLists.</summary>
    public class ObjectListTests
    {
        /// <summary>
        /// Tables compared record by record after an unedited save; each must hold at least one
        /// record so the comparison is never empty.
        /// </summary>
        private static readonly string[] s_Tables =
        {
            "country", "leagues", "leagueteamlinks", "stadiums", "weather", "referees", "formations",
            "fieldpositionboundingboxes", "rtsg", "team_lookup", "finalstadiums",
        };

        [Fact]
        public void LoadedListsAreLinkedToEachOther()
        {
            TestSupport.NewInstall();
            TestSupport.LoadLists();
            Country northland = (Country)FifaEnvironment.Countries.SearchId(FifaDb.CountryA);
            Assert.Equal("Northland", northland.m_LanguageName);
            // The national team's id leads back to its country; a club's id finds no country and
            // gives null.
            Assert.Same(northland, FifaEnvironment.Countries.SearchNationalTeamId(FifaDb.NationalTeam));
            Assert.Null(FifaEnvironment.Countries.SearchNationalTeamId(FifaDb.ClubA));

            League league = (League)FifaEnvironment.Leagues.SearchId(FifaDb.LeagueId);
            Team clubA = (Team)FifaEnvironment.Teams.SearchId(FifaDb.ClubA);
            Assert.Same(northland, league.m_Country);
            // The league holds two teams before any edit; the edit test adds a third.
            Assert.Equal(2, league.m_PlayingTeams.Count);
            Assert.True(clubA.IsPlayingInLeague(league));
            Assert.Same(FifaEnvironment.Tournaments.SearchTournament(FifaDb.LeagueTournament), league.m_Tournament);

            Stadium stadium = (Stadium)FifaEnvironment.Stadiums.SearchId(FifaDb.StadiumB);
            Assert.Same(FifaEnvironment.Teams.SearchId(FifaDb.ClubB), stadium.m_HomeTeam);
            // Stadium B's weather has rain 20, and its net colour, mowing pattern and pitch
            // surround all read as 2.
            Assert.Equal(20, stadium.m_Weather.m_rain);
            Assert.Equal(new[] { 2, 2, 2 }, new[] { stadium.m_netcolor, stadium.m_mowpattern, stadium.m_pitchsurround });
            // Club A's opponent team points at stadium B, the very object found by id.
            Assert.Same(stadium, clubA.m_OpponentTeam.m_Stadium);

            Referee referee = (Referee)FifaEnvironment.Referees.SearchId(1);
            Assert.Same(northland, referee.m_Country);
            // The first referee kit is the same object GetKit(6004, 5) returns.
            Assert.Same(FifaEnvironment.Kits.GetKit(6004, 5), RefereeList.s_RefereeKits[0]);

            // A team's formation roles are linked, so its roles can be assigned.
            Formation formation = clubA.m_Formation;
            Assert.Equal("4-4-2", formation.ToString());
            // Index 9 of formation B's roles is a striker; index 4 of club A's formation is the
            // same LeftBack object the role list holds.
            Assert.Equal(ERole.Striker, ((Formation)FifaEnvironment.Formations.SearchId(FifaDb.FormationB)).PlayingRoles[9].Role.RoleId);
            Role leftBack = (Role)FifaEnvironment.Roles.SearchId((int)ERole.LeftBack);
            Assert.Same(leftBack, formation.PlayingRoles[4].Role);
            // GetCenter of the left back gives (10, 34) for the install's data.
            Assert.Equal(new System.Drawing.Point(10, 34), leftBack.GetCenter());

            // Nets, mowing patterns and adboards are listed by their files in zdata (ids 2 have none).
            Assert.NotNull(FifaEnvironment.Nets.SearchId(1));
            Assert.Null(FifaEnvironment.Nets.SearchId(2));
            Assert.NotNull(FifaEnvironment.MowingPatterns.SearchId(1));
            Assert.NotNull(FifaEnvironment.Adboards.SearchId(1));
        }

        [Fact]
        public void EditsAreInTheFilesAfterReopeningAndTheRestIsUnchanged()
        {
            TestSupport.NewInstall();
            TestSupport.LoadLists();
            ((Country)FifaEnvironment.Countries.SearchId(FifaDb.CountryB)).m_DatabaseName = "Westland";
            ((League)FifaEnvironment.Leagues.SearchId(FifaDb.LeagueId)).m_leaguename = "Top League";
            ((Stadium)FifaEnvironment.Stadiums.SearchId(FifaDb.StadiumA)).m_netcolor = 3;
            ((Weather)FifaEnvironment.Weathers.SearchId(FifaDb.StadiumA)).m_snow = 40;
            ((Referee)FifaEnvironment.Referees.SearchId(2)).m_surname = "Flag";
            Formation formation = (Formation)FifaEnvironment.Formations.SearchId(FifaDb.FormationA);
            formation.m_Name = "4-4-1-1";
            // Only index 10 of formation A changes role; index 9 is left alone and checked after
            // reopening.
            formation.PlayingRoles[10].Role = (Role)FifaEnvironment.Roles.SearchId((int)ERole.CentralForward);
            ((Role)FifaEnvironment.Roles.SearchId((int)ERole.Goalkeeper)).m_right = 50;
            Team national = (Team)FifaEnvironment.Teams.SearchId(FifaDb.NationalTeam);
            League league = (League)FifaEnvironment.Leagues.SearchId(FifaDb.LeagueId);
            // PlayInLeague adds the national team, so the league has three teams after saving.
            national.PlayInLeague(league);

            // SaveAndReopen writes and reloads everything, so the checks below read freshly loaded
            // objects rather than the edited ones.
            TestSupport.SaveAndReopen();
            Assert.Equal("Westland", ((Country)FifaEnvironment.Countries.SearchId(FifaDb.CountryB)).m_DatabaseName);
            // Each edited value is checked beside an unedited neighbour that must keep its value:
            // country A, stadium 1's net colour 2, stadium B's snow 0, referee 1, role 9 of the
            // formation and role 1's 27.
            Assert.Equal("Northland", ((Country)FifaEnvironment.Countries.SearchId(FifaDb.CountryA)).m_DatabaseName);
            league = (League)FifaEnvironment.Leagues.SearchId(FifaDb.LeagueId);
            Assert.Equal("Top League", league.ToString());
            Assert.Equal(3, league.m_PlayingTeams.Count);
            Assert.True(((Team)FifaEnvironment.Teams.SearchId(FifaDb.NationalTeam)).IsPlayingInLeague(league));
            Assert.Equal(new[] { 3, 2 }, new[] { ((Stadium)FifaEnvironment.Stadiums[0]).m_netcolor, ((Stadium)FifaEnvironment.Stadiums[1]).m_netcolor });
            Assert.Equal(40, ((Weather)FifaEnvironment.Weathers.SearchId(FifaDb.StadiumA)).m_snow);
            Assert.Equal(0, ((Weather)FifaEnvironment.Weathers.SearchId(FifaDb.StadiumB)).m_snow);
            // A referee's ToString gives the first name then the surname, so the new surname shows
            // as "Rui Flag".
            Assert.Equal("Rui Flag", FifaEnvironment.Referees.SearchId(2).ToString());
            Assert.Equal("Otto Whistle", FifaEnvironment.Referees.SearchId(1).ToString());
            formation = (Formation)FifaEnvironment.Formations.SearchId(FifaDb.FormationA);
            Assert.Equal("4-4-1-1", formation.m_Name);
            Assert.Equal(ERole.CentralForward, formation.PlayingRoles[10].Role.RoleId);
            Assert.Equal(ERole.RightStriker, formation.PlayingRoles[9].Role.RoleId);
            Assert.Equal(50, ((Role)FifaEnvironment.Roles.SearchId(0)).m_right);
            Assert.Equal(27, ((Role)FifaEnvironment.Roles.SearchId(1)).m_right);
        }

        [Fact]
        public void SavingUneditedListsWritesTheirTablesBackUnchanged()
        {
            string root = TestSupport.NewInstall();
            TestSupport.LoadLists();
            // SaveLists puts the lists back into their tables and SaveFifaDb writes the database;
            // the test then opens fileName.bak as the state before and the file itself as the
            // state after.
            FifaEnvironment.SaveLists();
            FifaEnvironment.SaveFifaDb();
            string fileName = TestSupport.InstallFile(root, @"data\cmn\fifa.db");
            DbFile before = new DbFile(fileName + ".bak");
            DbFile after = new DbFile(fileName);
            foreach (string name in s_Tables)
            {
                Table t0 = before.Table[before.GetTableIndex(name)];
                Table t1 = after.Table[after.GetTableIndex(name)];
                Assert.True(t0.NRecords > 0, name);
                // Equal record counts, then per record equal key, int and string fields in the
                // same order.
                Assert.Equal(t0.NRecords, t1.NRecords);
                for (int i = 0; i < t0.NRecords; i++)
                {
                    Record r0 = t0.Records[i], r1 = t1.Records[i];
                    Assert.Equal(r0.KeyField, r1.KeyField);
                    Assert.Equal(r0.IntField, r1.IntField);
                    Assert.Equal(r0.StringField, r1.StringField);
                }
            }
        }
    }
}
