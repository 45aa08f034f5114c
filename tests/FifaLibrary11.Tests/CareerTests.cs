using System;
using System.IO;
using System.Linq;
using FifaLibrary11;
using GameInstall;
using Xunit;

namespace FifaLibrary11.Tests
{
    /// <summary>Career saves (issue 7): the stand-in's user\career.sav, tournament.sav and myteams.sav.</summary>
    public class CareerTests
    {
        /// <summary>A fresh install with its career save open and every career list loaded.</summary>
        private static void OpenCareer()
        {
            string root = TestSupport.NewInstallWithFat();
            FifaEnvironment.CareerFileName = TestSupport.InstallFile(root, Career.CareerFileName);
            Assert.True(FifaEnvironment.OpenCareerFile());
            FifaEnvironment.LoadCareerLists((EFifaObjects)(-1));
        }

        private static CareerRecord Find(CareerTable table, int key)
        {
            return table.CareerRecords.First(r => r.KeyField[0] == key);
        }

        [Fact]
        public void OpenFiles_NeedDatabasesAndFile()
        {
            string root = TestSupport.NewInstall(openDatabases: false);
            FifaEnvironment.CareerFileName = TestSupport.InstallFile(root, Career.CareerFileName);
            FifaEnvironment.TournamentFileName = TestSupport.InstallFile(root, Career.TournamentFileName);
            FifaEnvironment.MyTeamsFileName = TestSupport.InstallFile(root, Career.MyTeamsFileName);
            Assert.False(FifaEnvironment.OpenCareerFile());
            Assert.False(FifaEnvironment.OpenTournamentFile());
            Assert.False(FifaEnvironment.OpenMyTeamsFile());

            FifaEnvironment.OpenFifaDb();
            FifaEnvironment.OpenLangDb();
            FifaEnvironment.CareerFileName = TestSupport.InstallFile(root, @"user\none.sav");
            Assert.False(FifaEnvironment.OpenCareerFile());

            Assert.True(FifaEnvironment.OpenTournamentFile());
            CareerFile tournament = FifaEnvironment.TournamentFile;
            Assert.Equal(Career.TableNames.Length, tournament.CareerTables.Length);
            Assert.Equal(Array.IndexOf(Career.TableNames, "team_lookup"), CTI.team_lookup);
            Assert.Equal(Career.CustomTournament, new Rtsg(tournament.CareerTables[CTI.rtsg].Records[0].KeyField[0]).TournamentId);

            Assert.True(FifaEnvironment.OpenMyTeamsFile());
            CareerRecord myTeam = FifaEnvironment.MyTeamsFile.CareerTables[CTI.teams].CareerRecords[0];
            Assert.Equal("My Team", myTeam.StringField[0]);

            FifaEnvironment.CareerFileName = TestSupport.InstallFile(root, Career.CareerFileName);
            Assert.True(FifaEnvironment.OpenCareerFile());
            Assert.Same(FifaEnvironment.FifaDb, FifaEnvironment.CareerFile.FifaDbFile);
        }

        [Fact]
        public void LoadCareerLists_FillsTheSharedListsFromTheSave()
        {
            OpenCareer();
            Assert.Same(FifaEnvironment.CareerTeams, FifaEnvironment.Teams);
            Assert.Same(FifaEnvironment.CareerPlayers, FifaEnvironment.Players);
            Assert.Same(FifaEnvironment.CareerKits, FifaEnvironment.Kits);
            Assert.Same(FifaEnvironment.CareerFormations, FifaEnvironment.Formations);
            Assert.NotEmpty(FifaEnvironment.Balls);

            // teams and players of the save
            Assert.Equal(4, FifaEnvironment.Teams.Count);
            CareerTeam clubA = (CareerTeam)FifaEnvironment.Teams.SearchId(FifaDb.ClubA);
            CareerTeam clubB = (CareerTeam)FifaEnvironment.Teams.SearchId(FifaDb.ClubB);
            Assert.Equal("Club One", clubA.m_teamname);
            Assert.Equal(25000000, clubB.m_initialtransferbudget);
            Assert.Equal(14, clubA.m_internationalprestige);
            Assert.Equal(16, clubA.m_domesticprestige);
            Assert.Equal(FifaDb.PlayersPerClub, clubA.m_Roster.Count);
            CareerPlayer player = (CareerPlayer)FifaEnvironment.Players.SearchId(3);
            Assert.Equal(3000f, player.m_wage);
            Assert.Contains(clubA, player.m_Teams.Cast<Team>());
            Assert.Equal(clubA, FifaEnvironment.Leagues.Cast<League>().Single().m_PlayingTeams[0]);

            // wage per point: the roster's wages over its average role attributes
            float wages = 0, points = 0;
            foreach (TeamPlayer tp in clubA.m_Roster)
            {
                wages += ((CareerPlayer)tp.m_Player).m_wage;
                points += ((CareerPlayer)tp.m_Player).GetAverageRoleAttribute();
            }
            Assert.Equal(78000f, wages);
            Assert.Equal(wages / points, clubA.GetWagePerPoint(), 3);

            // career kits and formations overlay fifa.db's by id
            CareerKit kit = (CareerKit)FifaEnvironment.Kits.SearchId(Kit.KitId(FifaDb.ClubA, 0));
            Assert.True(kit.IsInCareer);
            Assert.Equal(9, kit.m_jerseycolor1);
            Assert.False(((CareerKit)FifaEnvironment.Kits.SearchId(Kit.KitId(FifaDb.ClubB, 0))).IsInCareer);
            Assert.Equal(2, FifaEnvironment.Formations.Count);
            CareerFormation formation = (CareerFormation)FifaEnvironment.Formations.SearchId(Career.CareerFormation);
            Assert.True(formation.IsInCareer);
            Assert.Equal("4-3-3 Career", formation.m_Name);
            Assert.Same(formation, clubB.m_DefaultFormation);

            // tournaments: fifa.db's plus the career's friendly one
            Tournament friendly = (Tournament)FifaEnvironment.Tournaments.SearchId(Career.FriendlyTournament);
            Assert.True(friendly.m_IsFriendly);
            Assert.Equal(Career.LostTeam, friendly.m_Turns[0].m_Groups[0].m_Squads[1].m_TeamId);

            // fixtures: first and last dates, today from the user manager's last game
            Assert.Equal(4, FifaEnvironment.Fixtures.Count);
            Assert.Equal(Career.FirstGame, Fixture.s_FirstGameDate);
            Assert.Equal(Career.LastGame, Fixture.s_LastGameDate);
            Assert.Equal(Career.TodayGame, Fixture.TodayGameDate);
            Assert.Equal(new[] { false, false, true, true }, FifaEnvironment.Fixtures.Cast<Fixture>().Select(f => f.IsFuture()).ToArray());
            Fixture first = (Fixture)FifaEnvironment.Fixtures[0];
            Assert.Same(clubA, first.m_HomeTeam);
            Assert.Same(clubB, first.m_AwayTeam);
            Assert.Equal(1, first.m_away_score);

            // managers, with the user's expectations and sponsor
            Assert.Equal(2, FifaEnvironment.Managers.Count);
            Manager user = (Manager)FifaEnvironment.Managers[0];
            Assert.Equal(Career.TodayGameIndex, user.m_GameIndex);
            Assert.Equal(Career.TodayGame, user.m_GameDate);
            Assert.Same(clubA, user.m_Team);
            Assert.Equal(FifaDb.CountryA, user.m_JobCountry.Id);
            Assert.Equal(FifaDb.LeagueTournament, user.m_LeagueTournament.Id);
            Assert.Equal(FifaDb.CupTournament, user.m_CupTournament.Id);
            Assert.Equal(FifaDb.SponsorId, user.m_Sponsor.Id);
            Assert.Equal(2500f, user.m_winbonus);
            Assert.Equal(3, user.m_leaguerank);
            Assert.Equal("Win the league", user.m_CupExpectationsStrings[2]);
            Assert.Same(clubB, ((Manager)FifaEnvironment.Managers[1]).m_Team);
            // linked to another list, every tournament of the user comes from that list
            TournamentList other = new TournamentList();
            Tournament otherCup = new Tournament(FifaDb.CupTournament);
            other.InsertId(otherCup);
            user.LinkTournament(other);
            Assert.Null(user.m_LeagueTournament);
            Assert.Same(otherCup, user.m_CupTournament);

            // one standings table per group, rows sorted by position
            Assert.Equal(3, FifaEnvironment.Classificas.Count);
            Classifica league = (Classifica)FifaEnvironment.Classificas[0];
            Assert.Same(((Tournament)FifaEnvironment.Tournaments.SearchId(FifaDb.LeagueTournament)).m_Turns[0].m_Groups[0], league.m_Group);
            Standing top = (Standing)league.m_Standings[0];
            Assert.Same(clubB, top.m_Team);
            Assert.Equal(4, top.m_Points);

            CupHistoryList cups = new CupHistoryList(FifaEnvironment.CareerFile.CareerTables[CTI.cup_history]);
            Assert.Equal(new[] { 2008, 2009 }, cups.Cast<CupHistory>().Select(c => c.m_season).ToArray());
            Assert.All(cups.Cast<CupHistory>(), c => Assert.Equal(FifaDb.CupTournament, c.m_cup_id));
        }

        [Fact]
        public void SaveCareer_KeepsEveryChangeAfterReopening()
        {
            OpenCareer();
            string file = FifaEnvironment.CareerFileName;
            byte[] before = File.ReadAllBytes(file);
            CareerTeam clubB = (CareerTeam)FifaEnvironment.Teams.SearchId(FifaDb.ClubB);
            clubB.m_teamchemistry = 77;
            clubB.m_domesticprestige = 19;
            CareerPlayer player = (CareerPlayer)FifaEnvironment.Players.SearchId(3);
            player.m_wage = 1234.5f;
            player.m_surname = "Renamed";
            ((Kit)FifaEnvironment.Kits.SearchId(Kit.KitId(FifaDb.ClubB, 1))).m_jerseycolor1 = 11;
            ((Formation)FifaEnvironment.Formations.SearchId(Career.CareerFormation)).m_Name = "3-5-2 Career";
            Manager user = (Manager)FifaEnvironment.Managers[0];
            user.m_money = 42f;
            user.m_winbonus = 3000f;
            Fixture future = (Fixture)FifaEnvironment.Fixtures[3];
            future.m_GameDate = future.m_GameDate.AddDays(7);
            future.m_home_score = 2;
            ((Standing)FifaEnvironment.Standings[0]).m_Points = 9;
            Tournament cup = (Tournament)FifaEnvironment.Tournaments.SearchId(FifaDb.CupTournament);
            cup.m_Turns[0].m_Groups[0].m_Squads[1].m_TeamId = Career.LostTeam;
            Record expectations = FifaEnvironment.CareerFile.CareerTables[CTI.career_expectations].Records[0];
            expectations.IntField[3] = 5;

            FifaEnvironment.SaveCareerLists();
            FifaEnvironment.SaveCareer();
            Assert.Equal(before, File.ReadAllBytes(file + ".bak"));

            FifaEnvironment.CareerFileName = file;
            Assert.True(FifaEnvironment.OpenCareerFile());
            FifaEnvironment.LoadCareerLists((EFifaObjects)(-1));
            clubB = (CareerTeam)FifaEnvironment.Teams.SearchId(FifaDb.ClubB);
            Assert.Equal(77, clubB.m_teamchemistry);
            Assert.Equal(19, clubB.m_domesticprestige);
            Assert.Equal(FifaDb.PlayersPerClub, clubB.m_Roster.Count);
            player = (CareerPlayer)FifaEnvironment.Players.SearchId(3);
            Assert.Equal(1234.5f, player.m_wage);
            Assert.Equal("Renamed", player.m_surname);
            CareerKit kit = (CareerKit)FifaEnvironment.Kits.SearchId(Kit.KitId(FifaDb.ClubB, 1));
            Assert.Equal(11, kit.m_jerseycolor1);
            Assert.Equal("3-5-2 Career", ((Formation)FifaEnvironment.Formations.SearchId(Career.CareerFormation)).m_Name);
            user = (Manager)FifaEnvironment.Managers[0];
            Assert.Equal(5, FifaEnvironment.CareerFile.CareerTables[CTI.career_expectations].Records[0].IntField[3]);
            Assert.Equal(42f, user.m_money);
            Assert.Equal(3000f, user.m_winbonus);
            future = (Fixture)FifaEnvironment.Fixtures[3];
            Assert.Equal(Career.LastGame.AddDays(7), future.m_GameDate);
            Assert.Equal(2, future.m_home_score);
            Assert.Equal(9, ((Standing)FifaEnvironment.Standings[0]).m_Points);
            cup = (Tournament)FifaEnvironment.Tournaments.SearchId(FifaDb.CupTournament);
            Assert.Equal(Career.LostTeam, cup.m_Turns[0].m_Groups[0].m_Squads[1].m_TeamId);
            // the texts taken from fifa.db stay so
            CareerRecord clubA = Find(FifaEnvironment.CareerFile.CareerTables[CTI.teams], FifaDb.ClubA);
            Assert.Equal(0, clubA.LocalStringId);
            Assert.Equal("Club One", clubA.StringField[0]);
        }

        [Fact]
        public void CareerRecord_StringPointerRules()
        {
            string root = TestSupport.NewInstall();
            FifaEnvironment.CareerFileName = TestSupport.InstallFile(root, Career.CareerFileName);
            Assert.True(FifaEnvironment.OpenCareerFile());
            CareerTable teams = FifaEnvironment.CareerFile.CareerTables[CTI.teams];

            // tag 0 and the same pointer as fifa.db: fifa.db's text
            CareerRecord clubA = Find(teams, FifaDb.ClubA);
            Assert.Equal(RecoverableState.Values.Correct, clubA.RecoverableState.value);
            Assert.Equal("Club One", clubA.StringField[0]);
            // a local text
            CareerRecord clubB = Find(teams, FifaDb.ClubB);
            Assert.NotEqual(0, clubB.LocalStringId);
            Assert.Equal("Club Two", clubB.StringField[0]);
            // tag 0 and no fifa.db record: nothing to recover from
            CareerRecord lost = Find(teams, Career.LostTeam);
            Assert.Equal(RecoverableState.Values.NotRecoverable, lost.RecoverableState.value);
            lost.Recover();
            Assert.Equal(RecoverableState.Values.NotRecoverable, lost.RecoverableState.value);

            // tag 0 and a pointer fifa.db does not hold: blank until recovered
            CareerRecord stale = Find(FifaEnvironment.CareerFile.CareerTables[CTI.players], Career.StalePlayer);
            Assert.Equal(RecoverableState.Values.Recoverable, stale.RecoverableState.value);
            Assert.Equal(string.Empty, stale.StringField[1]);
            stale.Recover();
            Assert.Equal(RecoverableState.Values.Correct, stale.RecoverableState.value);
            Assert.Equal("Player2", stale.StringField[1]);

            // UpdateStrings takes fifa.db's text over a local one
            clubB.UpdateStrings();
            Record dbClubB = FifaEnvironment.FifaDb.Table[TI.teams].SearchByKeys(clubB);
            Assert.Equal(dbClubB.PtrToStringField[0], clubB.PtrToStringField[0]);
            Assert.Equal("Club Two", clubB.StringField[0]);

            // the recovered pointer is written back: the record reads correct after reopening
            FifaEnvironment.SaveCareer();
            Assert.True(FifaEnvironment.OpenCareerFile());
            stale = Find(FifaEnvironment.CareerFile.CareerTables[CTI.players], Career.StalePlayer);
            Assert.Equal(RecoverableState.Values.Correct, stale.RecoverableState.value);
            Assert.Equal("Bruno", stale.StringField[0]);

            // a blanked first text keeps the record recoverable when a later one matches fifa.db
            Record dbStale = FifaEnvironment.FifaDb.Table[TI.players].SearchByKeys(stale);
            stale.PtrToStringField[0] = dbStale.PtrToStringField[0] + 1;
            stale = SaveAndFind(Career.StalePlayer);
            Assert.Equal(RecoverableState.Values.Recoverable, stale.RecoverableState.value);
            Assert.Equal(string.Empty, stale.StringField[0]);
            Assert.Equal("Player2", stale.StringField[1]);

            // a local first text and a later one from fifa.db: the record's texts are saved locally
            stale.PtrToStringField[0] = Find(FifaEnvironment.CareerFile.CareerTables[CTI.players], 3).PtrToStringField[0];
            stale = SaveAndFind(Career.StalePlayer);
            Assert.Equal("Carl", stale.StringField[0]);
            stale.StringField[0] = "Changed";
            stale = SaveAndFind(Career.StalePlayer);
            Assert.Equal(new[] { "Changed", "Player2" }, new[] { stale.StringField[0], stale.StringField[1] });
        }

        /// <summary>Saves the career, opens it again and returns the player record with that id.</summary>
        private static CareerRecord SaveAndFind(int playerId)
        {
            FifaEnvironment.SaveCareer();
            Assert.True(FifaEnvironment.OpenCareerFile());
            return Find(FifaEnvironment.CareerFile.CareerTables[CTI.players], playerId);
        }

        [Fact]
        public void TodayGameNumber_PacksDateAndIndex()
        {
            Fixture.s_FirstGameDate = new DateTime(2010, 7, 1);
            Fixture.TodayGameNumber = Career.GameNumber(new DateTime(2011, 2, 3), 1023);
            Assert.Equal(new DateTime(2011, 2, 3), Fixture.TodayGameDate);
            Fixture.TodayGameNumber = 0;
            Assert.Equal(Fixture.s_FirstGameDate, Fixture.TodayGameDate);
        }
    }
}
