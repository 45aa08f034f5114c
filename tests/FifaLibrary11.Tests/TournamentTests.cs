/*
 * Tests the tournament model read from a test database. It covers the packed
 * tournament/turn/group/squad key, loading tournaments and turns from the rtsg table, adding
 * tournaments and turns, changing ids, deleting, replacing teams, searching and filtering. Every
 * test except the first calls TestSupport.NewInstall and then TestSupport.LoadLists before reading
 * FifaEnvironment.Tournaments. Changes that must reach the database are checked after
 * TestSupport.SaveAndReopen, using fresh lookups through T. The first test needs no install,
 * because Rtsg is built from packed integers alone.
 */
using System.Collections.Generic;
using FifaLibrary11;
using GameInstall;
using Xunit;

namespace FifaLibrary11.Tests
{
    /// <summary>Tournaments as the stand-in fifa.db holds them: a league (1), a cup (2) whose first squad
    /// qualifies from the league, and a league tournament with no league record (6).</summary>
    public class TournamentTests
    {
        /// <summary>
        /// Reads whatever list FifaEnvironment holds at call time, so after SaveAndReopen the tests
        /// call it again rather than reuse Tournament objects fetched earlier.
        /// </summary>
        private static Tournament T(int id)
        {
            return FifaEnvironment.Tournaments.SearchTournament(id);
        }

        [Fact]
        public void RtsgPacksAndUnpacksEveryPart()
        {
            // Round trip: the four parts go in through FifaDb.Rtsg and come back unchanged from
            // the Rtsg properties, checked for two different sets of parts.
            Rtsg r = new Rtsg(FifaDb.Rtsg(4094, 15, 31, 63));
            Assert.Equal(new[] { 4094, 15, 31, 63 }, new[] { r.TournamentId, r.TurnId, r.GroupId, r.SquadId });
            r = new Rtsg(FifaDb.Rtsg(5, 2, 3, 4));
            Assert.Equal(new[] { 5, 2, 3, 4 }, new[] { r.TournamentId, r.TurnId, r.GroupId, r.SquadId });
            // Setting one part repacks RtsgId and keeps the other three, so 5,2,3,4 becomes
            // 9,2,3,4.
            r.TournamentId = 9;
            Assert.Equal(FifaDb.Rtsg(9, 2, 3, 4), r.RtsgId);
            // Parts can be set in any order, including zero for the group, and the key equals
            // packing 9,7,0,1 directly.
            r.SquadId = 1;
            r.GroupId = 0;
            r.TurnId = 7;
            Assert.Equal(FifaDb.Rtsg(9, 7, 0, 1), r.RtsgId);
            Assert.True(r.IsEqual(new Rtsg(FifaDb.Rtsg(9, 7, 0, 1))));
            // IsEqual compares the whole key, so a difference in the squad part alone makes it
            // false.
            Assert.False(r.IsEqual(new Rtsg(FifaDb.Rtsg(9, 7, 0, 2))));

            // With -1 as the packed key, every part reads back as -1, and assigning -1 to an
            // existing key's RtsgId makes it equal to this one.
            Rtsg none = new Rtsg(-1);
            Assert.Equal(new[] { -1, -1, -1, -1 }, new[] { none.TournamentId, none.TurnId, none.GroupId, none.SquadId });
            r.RtsgId = -1;
            Assert.True(r.IsEqual(none));
        }

        [Fact]
        public void LoadTakesTournamentFieldsFromItsFirstRtsgRecordAndTurnFieldsFromEachTurn()
        {
            TestSupport.NewInstall();
            TestSupport.LoadLists();
            // The cup's asset, name, country and final stadium are checked, with country and
            // stadium expected to be the same objects the other lists hold.
            Tournament cup = T(FifaDb.CupTournament);
            Assert.Equal(FifaDb.CupAsset, cup.m_AssetId);
            Assert.Equal("Cup", cup.m_ShortName);
            Assert.Same(FifaEnvironment.Countries.SearchId(FifaDb.CountryA), cup.m_Country);
            Assert.Same(FifaEnvironment.Stadiums.SearchId(FifaDb.StadiumA), cup.m_FinalStadium);
            Assert.Same(FifaEnvironment.Leagues.SearchId(FifaDb.LeagueId), T(FifaDb.LeagueTournament).m_League);
            Assert.Equal(2, cup.m_NTurns);
            // Each turn keeps its own start month, 9 for the first and 3 for the second.
            Assert.Equal(new[] { 9, 3 }, new[] { cup.m_Turns[0].m_StartMonth, cup.m_Turns[1].m_StartMonth });
            Squad qualified = cup.m_Turns[0].m_Groups[0].m_Squads[0];
            Assert.Equal("Club One", qualified.m_MediumName);
            // QualifyFromRtsg points into the league tournament; the later tests rely on this link
            // when deletion is refused and when the id change rewrites it.
            Assert.Equal(FifaDb.LeagueTournament, qualified.QualifyFromRtsg.TournamentId);

            // A later record of the cup with other tournament fields: the first record's fields win.
            Table rtsg = FifaEnvironment.FifaDb.Table[TI.rtsg];
            // The key check confirms that Records[2] is the cup's turn 1 record before the test
            // edits it.
            Record second = rtsg.Records[2];
            Assert.Equal(FifaDb.Rtsg(FifaDb.CupTournament, 1, 0, 0), second.KeyField[0]);
            // Two fields of this later record are changed, yet a new TournamentList built from the
            // same database must still take them from the cup's first record, so m_NYellows stays
            // 2 and m_IsLeague stays false.
            second.IntField[19] = 7;
            second.IntField[2] = 1;
            TournamentList reloaded = new TournamentList(FifaEnvironment.FifaDb);
            Tournament cup2 = reloaded.SearchTournament(FifaDb.CupTournament);
            Assert.Equal(2, cup2.m_NYellows);
            Assert.False(cup2.m_IsLeague);

            // Saving writes the tournament fields into every record of the tournament.
            reloaded.ProduceRtsgTable(rtsg);
            Assert.Equal(2, rtsg.Records[2].IntField[19]);
            Assert.Equal(0, rtsg.Records[2].IntField[2]);
            Assert.Equal(3, rtsg.Records[2].IntField[4]);
        }

        [Fact]
        public void NewTournamentGetsFirstTurnAndGroupAndAddedTurnSurvivesReopen()
        {
            TestSupport.NewInstall();
            TestSupport.LoadLists();
            // Besides the id and asset, AddNewTournament creates one turn with one group whose key
            // is tournament 3, turn 0, group 0, squad 0.
            Tournament t = FifaEnvironment.Tournaments.AddNewTournament();
            Assert.Equal(3, t.Id);
            // Assets 1..3 are taken by tournaments, 1 also by the league.
            Assert.Equal(4, t.m_AssetId);
            Assert.Equal(1, t.m_NTurns);
            Assert.Equal(1, t.m_Turns[0].m_NGroups);
            Assert.Equal(FifaDb.Rtsg(3, 0, 0, 0), t.m_Turns[0].m_Groups[0].m_Rtsg.RtsgId);

            // AddTurn(2) appends turn id 1 with stage 2; month 11 and week 3 are not set by the
            // test, and the turn's first group links back to it.
            Turn second = t.AddTurn(2);
            Assert.Equal(new[] { 1, 2, 11, 3 }, new[] { second.m_TurnId, second.m_Stage, second.m_StartMonth, second.m_StartWeek });
            Assert.Same(second, second.m_Groups[0].m_Turn);
            Assert.Equal(FifaDb.Rtsg(3, 1, 0, 0), second.m_Groups[0].m_Rtsg.RtsgId);
            t.m_ShortName = "New Cup";

            // After reopening, the name, asset, second turn and its fields must be rebuilt from
            // the saved records, and the cup must keep its own two turns.
            TestSupport.SaveAndReopen();
            t = T(3);
            Assert.Equal("New Cup", t.m_ShortName);
            Assert.Equal(4, t.m_AssetId);
            Assert.Equal(2, t.m_NTurns);
            Assert.Equal(new[] { 2, 11, 3 }, new[] { t.m_Turns[1].m_Stage, t.m_Turns[1].m_StartMonth, t.m_Turns[1].m_StartWeek });
            Assert.Equal(2, T(FifaDb.CupTournament).m_NTurns);
        }

        [Fact]
        public void ChangeTournamentIdRefusesTakenAndReservedIdsAndRewritesEveryReference()
        {
            TestSupport.NewInstall();
            TestSupport.LoadLists();
            TournamentList list = FifaEnvironment.Tournaments;
            // Moving to the cup's id is refused, as is 15, while 20 is accepted.
            Assert.False(list.ChangeTournamentId(FifaDb.LeagueTournament, FifaDb.CupTournament));
            Assert.False(list.ChangeTournamentId(FifaDb.LeagueTournament, 15));
            Assert.True(list.ChangeTournamentId(FifaDb.LeagueTournament, 20));
            Assert.Null(T(FifaDb.LeagueTournament));
            // The tournament is found under 20 and sits at the end of the list.
            Assert.Same(T(20), list[list.Count - 1]);

            TestSupport.SaveAndReopen();
            Tournament moved = T(20);
            Assert.Null(T(FifaDb.LeagueTournament));
            // After reopening, the moved squad's key, the cup's qualification link and the league
            // link all reflect id 20.
            Assert.Equal(FifaDb.Rtsg(20, 0, 0, 1), moved.m_Turns[0].m_Groups[0].m_Squads[1].m_Rtsg.RtsgId);
            Assert.Equal(20, T(FifaDb.CupTournament).m_Turns[0].m_Groups[0].m_Squads[0].QualifyFromRtsg.TournamentId);
            Assert.Same(FifaEnvironment.Leagues.SearchId(FifaDb.LeagueId), moved.m_League);
        }

        [Fact]
        public void DeleteTournamentRefusesOneOthersQualifyOrMoveFrom()
        {
            TestSupport.NewInstall();
            TestSupport.LoadLists();
            TournamentList list = FifaEnvironment.Tournaments;
            bool deleted = true;
            // CloseDialogs runs the call and returns the captions of the dialogs shown; deleted
            // starts true, so a false result proves DeleteTournament itself returned false.
            List<string> captions = TestSupport.CloseDialogs(() => deleted = list.DeleteTournament(T(FifaDb.LeagueTournament)));
            Assert.False(deleted);
            Assert.Equal(new[] { "Message 5040" }, captions);
            Assert.NotNull(T(FifaDb.LeagueTournament));

            // The spare tournament is not a qualification source, so it is deleted without a
            // dialog, and only two tournaments remain after reopening.
            captions = TestSupport.CloseDialogs(() => deleted = list.DeleteTournament(T(FifaDb.SpareLeagueTournament)));
            Assert.True(deleted);
            Assert.Empty(captions);
            TestSupport.SaveAndReopen();
            Assert.Null(T(FifaDb.SpareLeagueTournament));
            Assert.Equal(2, FifaEnvironment.Tournaments.Count);
        }

        [Fact]
        public void ReplaceTeamMovesItsSquadsToTheOtherTeam()
        {
            TestSupport.NewInstall();
            TestSupport.LoadLists();
            Team clubA = (Team)FifaEnvironment.Teams.SearchId(FifaDb.ClubA);
            Team national = (Team)FifaEnvironment.Teams.SearchId(FifaDb.NationalTeam);
            Tournament league = T(FifaDb.LeagueTournament);
            Assert.True(league.IsPlayingTeam(clubA));
            Assert.False(league.IsPlayingTeam(national));

            // The swap changes only this tournament's squads, and the squad's medium name follows
            // the new team.
            league.ReplaceTeam(clubA, national);
            Assert.False(league.IsPlayingTeam(clubA));
            Assert.True(league.IsPlayingTeam(national));
            Assert.Equal("Northland", league.m_Turns[0].m_Groups[0].m_Squads[0].m_MediumName);
            // The cup is not touched.
            Assert.True(T(FifaDb.CupTournament).IsPlayingTeam(clubA));
        }

        [Fact]
        public void SearchesFindSquadsGroupsAndTheSquadsThatUseASlot()
        {
            TestSupport.NewInstall();
            TestSupport.LoadLists();
            TournamentList list = FifaEnvironment.Tournaments;
            // SearchSquad finds squads by their full key; a missing squad slot or the -1 key gives
            // null.
            Assert.Equal(FifaDb.ClubB, list.SearchSquad(new Rtsg(FifaDb.Rtsg(FifaDb.LeagueTournament, 0, 0, 1))).m_TeamId);
            Assert.Null(list.SearchSquad(new Rtsg(FifaDb.Rtsg(FifaDb.LeagueTournament, 0, 0, 5))));
            Assert.Null(list.SearchSquad(new Rtsg(-1)));

            Squad cupFirst = list.SearchSquad(new Rtsg(FifaDb.Rtsg(FifaDb.CupTournament, 0, 0, 0)));
            Squad cupFinal = list.SearchSquad(new Rtsg(FifaDb.Rtsg(FifaDb.CupTournament, 1, 0, 0)));
            // The cup's first squad qualifies from the league's first slot; its final squad moves from the cup's second slot.
            Assert.Same(cupFirst, list.SearchUsedSquad(new Rtsg(FifaDb.Rtsg(FifaDb.LeagueTournament, 0, 0, 0))));
            Assert.Same(cupFinal, list.SearchUsedSquad(new Rtsg(FifaDb.Rtsg(FifaDb.CupTournament, 0, 0, 1))));
            // No squad uses the league's slot 1, so SearchUsedSquad gives null.
            Assert.Null(list.SearchUsedSquad(new Rtsg(FifaDb.Rtsg(FifaDb.LeagueTournament, 0, 0, 1))));

            // SearchGroup takes tournament, turn and group numbers; a turn past the last one or an
            // unknown tournament gives null.
            Assert.Same(cupFinal.m_Group, list.SearchGroup(FifaDb.CupTournament, 1, 0));
            Assert.Null(list.SearchGroup(FifaDb.CupTournament, 2, 0));
            Assert.Null(list.SearchGroup(99, 0, 0));
        }

        [Fact]
        public void FilterByCountryAvailableLeaguesAndAutoAsset()
        {
            TestSupport.NewInstall();
            TestSupport.LoadLists();
            TournamentList list = FifaEnvironment.Tournaments;
            // Filter returns the country's tournaments in list order, an empty result for a
            // country with none, and the list itself for null.
            IdArrayList northland = list.Filter(FifaEnvironment.Countries.SearchId(FifaDb.CountryA));
            Assert.Equal(new[] { FifaDb.LeagueTournament, FifaDb.CupTournament }, new[] { ((Tournament)northland[0]).Id, ((Tournament)northland[1]).Id });
            Assert.Equal(2, northland.Count);
            Assert.Empty(list.Filter(FifaEnvironment.Countries.SearchId(FifaDb.CountryB)));
            Assert.Same(list, list.Filter(null));

            // Only the tournament without a league record is returned.
            TournamentList available = list.GetAvailableLeagues();
            Assert.Single(available);
            Assert.Equal(FifaDb.SpareLeagueTournament, ((Tournament)available[0]).Id);

            // Assets 1..3 are taken by tournaments; a league with id 4 takes 4 too.
            Assert.Equal(4, Tournament.AutoAsset());
            // Once a league with id 4 exists, AutoAsset moves on to 5, so it checks league ids as
            // well as tournament assets.
            FifaEnvironment.Leagues.InsertId(new League(4));
            Assert.Equal(5, Tournament.AutoAsset());
        }
    }
}
