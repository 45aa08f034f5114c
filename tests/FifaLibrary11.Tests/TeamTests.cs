/*
 * These tests check Team editing against a freshly made install with every list loaded. Each fact
 * first calls TestSupport.NewInstall and then LoadLists, because teams, players, leagues and
 * countries all live in the global FifaEnvironment lists. The facts cover role and lineup
 * assignment, adding and removing roster players with substitution and captain handover, set-piece
 * takers, role ratings, and national-team, league and kit edits that must survive SaveAndReopen.
 * Roster positions below 32 are starting roles, while 32 and 33 mark the bench and the reserves.
 */
using System.Linq;
using FifaLibrary11;
using GameInstall;
using Xunit;

namespace FifaLibrary11.Tests
{
    /// <summary>Team editing on the lists of a fresh stand-in install.</summary>
    public class TeamTests
    {
        /// <summary>
        /// Looks a team up in the global list. SaveAndReopen rebuilds that list, so references
        /// taken before it go stale and the tests fetch the team again afterwards.
        /// </summary>
        internal static Team TeamOf(int id) { return (Team)FifaEnvironment.Teams.SearchId(id); }
        internal static Player PlayerOf(int id) { return (Player)FifaEnvironment.Players.SearchId(id); }

        private static TeamPlayer At(Team team, int position)
        {
            // Single throws when no roster entry or more than one entry holds the position, so
            // this lookup also asserts that the slot is taken exactly once.
            return team.m_Roster.Cast<TeamPlayer>().Single(tp => tp.m_position == position);
        }

        [Fact]
        public void AssignRolesPutsTheGoalkeeperInGoalAndFillsEveryRole()
        {
            TestSupport.NewInstall();
            TestSupport.LoadLists();
            Team team = TeamOf(FifaDb.ClubA);
            // scramble the lineup: everybody a reserve
            foreach (TeamPlayer tp in team.m_Roster) tp.m_position = 33;

            // Every player starts at 33, so AssignRoles has to build the whole lineup from the
            // reserves.
            team.AssignRoles();

            // Player 1 is the club's better goalkeeper, as the ChooseRole checks in
            // PlayersRateBestInTheirOwnRole confirm.
            Assert.Equal(1, At(team, (int)ERole.Goalkeeper).m_Player.Id);
            // Sorted role ids of the formation's first 11 playing roles; matching them to the
            // sorted starter positions proves each role is filled once, with no gaps or
            // duplicates.
            int[] roles = team.m_Formation.PlayingRoles.Take(11).Select(r => (int)r.Role.RoleId).OrderBy(r => r).ToArray();
            Assert.Equal(roles, team.m_Roster.Cast<TeamPlayer>().Where(tp => tp.m_position < 32).Select(tp => tp.m_position).OrderBy(r => r).ToArray());
            // the weaker goalkeeper is left for the bench, the strikers play up front
            Assert.Equal(12, At(team, 32).m_Player.Id);
            // Players 10 and 11 are both strikers, so either one may end up in the right striker
            // slot.
            Assert.Contains(At(team, (int)ERole.RightStriker).m_Player.Id, new[] { 10, 11 });

            // AssignTitolarToRoles only reorders the starters: the keeper goes back in goal
            TeamPlayer keeper = At(team, (int)ERole.Goalkeeper);
            TeamPlayer striker = At(team, (int)ERole.RightStriker);
            // Swapping the keeper and a striker gives AssignTitolarToRoles a wrong lineup made
            // only of starters to sort back.
            keeper.m_position = (int)ERole.RightStriker;
            striker.m_position = (int)ERole.Goalkeeper;
            team.AssignTitolarToRoles(team.m_Formation);
            Assert.Equal((int)ERole.Goalkeeper, keeper.m_position);
            // The displaced striker may land in either striker slot.
            Assert.Contains(striker.m_position, new[] { (int)ERole.RightStriker, (int)ERole.LeftStriker });
        }

        [Fact]
        public void RemovedStarterIsReplacedByTheBestSubstituteForHisRole()
        {
            TestSupport.NewInstall();
            TestSupport.LoadLists();
            Team team = TeamOf(FifaDb.ClubA);
            // The id is offset by PlayersPerClub from player 10, giving the matching striker slot
            // in club B.
            Player newStriker = PlayerOf(FifaDb.PlayersPerClub + 10);   // a striker of club B
            Player captain = PlayerOf(10);
            Assert.Same(captain, team.m_PlayerCaptain);

            team.AddTeamPlayer(newStriker);
            TeamPlayer added = team.m_Roster.SearchTeamPlayer(newStriker);
            // A newly added player enters as a reserve (33) and gets the next free jersey,
            // PlayersPerClub + 1, since 1 to PlayersPerClub are taken.
            Assert.Equal(33, added.m_position);
            Assert.Equal(FifaDb.PlayersPerClub + 1, added.m_jerseynumber);
            // Adding a player also links the team into the player's own team list.
            Assert.Contains(team, newStriker.m_Teams.Cast<Team>());

            // The captain's role is read before removal, because RemoveTeamPlayer hands it to a
            // substitute.
            int role = team.m_Roster.SearchTeamPlayer(captain).m_position;
            team.RemoveTeamPlayer(captain);

            // the striker beats the bench goalkeeper for the striker's role; the keeper stays on the bench
            Assert.Equal(role, added.m_position);
            // Player 12 is the bench goalkeeper, and he is not chosen for a striker's role.
            Assert.Equal(32, team.m_Roster.SearchTeamPlayer(PlayerOf(12)).m_position);
            Assert.Null(team.m_Roster.SearchTeamPlayer(captain));
            // Removal unlinks both sides: the roster entry and the player's team list.
            Assert.DoesNotContain(team, captain.m_Teams.Cast<Team>());
            // the captain's band goes to the starter with the best mean of his 5 best attributes
            Player expected = team.m_Roster.Cast<TeamPlayer>().Where(tp => tp.m_position < 32)
                .OrderByDescending(tp => tp.m_Player.ComputeMeanAttributes(5)).First().m_Player;
            // Means are compared instead of identity because several starters may tie on the best
            // five-attribute mean.
            Assert.Equal(expected.ComputeMeanAttributes(5), team.m_PlayerCaptain.ComputeMeanAttributes(5));
            // The stored captain id must stay in step with the captain reference.
            Assert.Equal(team.m_PlayerCaptain.Id, team.m_captain);
        }

        [Fact]
        public void SetPieceTakersAreTheStartersBestAtThem()
        {
            TestSupport.NewInstall();
            TestSupport.LoadLists();
            Team team = TeamOf(FifaDb.ClubB);
            team.AssignPenalty();
            team.AssignFreeKick();
            team.AssignLeftCorner();
            team.AssignRightCorner();
            var starters = team.m_Roster.Cast<TeamPlayer>().Where(tp => tp.m_position < 32).Select(tp => tp.m_Player).ToList();
            // Free kicks and corners are ranked by a single attribute each, while penalties use
            // the mean of the three best attributes.
            Assert.Equal(starters.Max(p => p.m_freekicks), team.m_PlayerFreeKick.m_freekicks);
            Assert.Equal(starters.Max(p => p.m_crossing), team.m_PlayerLeftCorner.m_crossing);
            // Both corners are chosen on crossing, so one player takes both.
            Assert.Same(team.m_PlayerLeftCorner, team.m_PlayerRightCorner);
            Assert.Equal(starters.Max(p => p.ComputeMeanAttributes(3)), team.m_PlayerPenalty.ComputeMeanAttributes(3));
            // Only starters may take set pieces.
            Assert.DoesNotContain(team.m_Roster.Cast<TeamPlayer>(), tp => tp.m_position >= 32 && tp.m_Player == team.m_PlayerFreeKick);

            // The free-kick taker's id must survive saving and reopening, and the team is fetched
            // again after the reopen.
            int taker = team.m_kicktakerid;
            TestSupport.SaveAndReopen();
            Assert.Equal(taker, TeamOf(FifaDb.ClubB).m_PlayerFreeKick.Id);
        }

        [Fact]
        public void PlayersRateBestInTheirOwnRole()
        {
            TestSupport.NewInstall();
            TestSupport.LoadLists();
            ERole[] roles = { ERole.Striker, ERole.CentralMidfielder, ERole.Goalkeeper, ERole.CentralBack };
            // With all four roles open, each player picks the role his attributes suit best.
            Assert.Equal(ERole.Goalkeeper, PlayerOf(1).ChooseRole(roles, 4));
            Assert.Equal(ERole.CentralBack, PlayerOf(2).ChooseRole(roles, 4));
            Assert.Equal(ERole.CentralMidfielder, PlayerOf(7).ChooseRole(roles, 4));
            Assert.Equal(ERole.Striker, PlayerOf(10).ChooseRole(roles, 4));
            // only the first nRoles count
            Assert.NotEqual(ERole.Goalkeeper, PlayerOf(1).ChooseRole(roles, 2));
            // Role performance is what ChooseRole compares across roles.
            Assert.True(PlayerOf(1).GetRolePerformance(ERole.Goalkeeper) > PlayerOf(10).GetRolePerformance(ERole.Goalkeeper));

            Team team = TeamOf(FifaDb.ClubA);
            Assert.Equal(1, team.m_Roster.GetRoleBestPlayer(ERole.Goalkeeper).m_Player.Id);
            // GetFreeNumber returns the lowest unused jersey. Moving player 3's shirt to 40 frees
            // number 3, which is then returned ahead of PlayersPerClub + 1.
            Assert.Equal(FifaDb.PlayersPerClub + 1, team.m_Roster.GetFreeNumber());
            team.m_Roster.SearchTeamPlayer(PlayerOf(3)).m_jerseynumber = 40;
            Assert.Equal(3, team.m_Roster.GetFreeNumber());
            // the best titolar is a starter even when a reserve rates higher
            foreach (TeamPlayer tp in team.m_Roster) if (tp.m_Player.Id != 12) tp.m_position = 33;
            Assert.Null(team.m_Roster.GetBestTitolar());
            // Position 0 makes player 12 the only starter.
            team.m_Roster.SearchTeamPlayer(PlayerOf(12)).m_position = 0;
            Assert.Equal(12, team.m_Roster.GetBestTitolar().m_Player.Id);
            // GetBestPlayer looks at the whole roster, so a better reserve outranks the lone
            // starter.
            Assert.NotEqual(12, team.m_Roster.GetBestPlayer().m_Player.Id);
        }

        [Fact]
        public void NationalTeamLeagueAndKitEditsAreSaved()
        {
            TestSupport.NewInstall();
            TestSupport.LoadLists();
            Team club = TeamOf(FifaDb.ClubB);
            club.SetAsNationalTeam((Country)FifaEnvironment.Countries.SearchId(FifaDb.CountryB));
            Assert.True(club.IsNationalTeam());
            Team national = TeamOf(FifaDb.NationalTeam);
            // a club's country is given by the national team of its country
            national.UnsetAsNationalTeam(FifaDb.NationalTeam);

            // a team in two leagues leaves one of them
            League first = (League)FifaEnvironment.Leagues.SearchId(FifaDb.LeagueId);
            // CreateNewId adds a new league, giving club A a second league to move to.
            League second = (League)FifaEnvironment.Leagues.CreateNewId();
            Team clubA = TeamOf(FifaDb.ClubA);
            clubA.PlayInLeague(second);
            // After leaving the first league, m_League must point at the remaining one.
            clubA.UnplayInLeague(first);
            Assert.False(clubA.IsPlayingInLeague(first));
            Assert.Same(second, clubA.m_League);
            national.PlayInLeague(first);

            // Kit ids are derived as team id × 10 + kit number; for example, kit 1 of club A is
            // ClubA * 10 + 1.
            Assert.Equal(FifaDb.ClubA * 10 + 1, clubA.GetKit(1).Id);
            Assert.True(clubA.IsKitUsed(2));
            Assert.False(clubA.IsKitUsed(3));
            // GetKit returns null for a kit number that is not in use.
            Assert.Null(clubA.GetKit(3));

            TestSupport.SaveAndReopen();
            // Fresh references are needed after the reopen.
            club = TeamOf(FifaDb.ClubB);
            national = TeamOf(FifaDb.NationalTeam);
            clubA = TeamOf(FifaDb.ClubA);
            Assert.True(club.IsNationalTeam());
            Assert.Equal(FifaDb.CountryB, club.m_Country.Id);
            Assert.False(national.IsNationalTeam());
            Assert.Equal(FifaDb.NationalTeam, national.m_country_id);
            Assert.Equal(FifaDb.CountryA, national.m_Country.Id);
            // Only the second league remains after the save.
            Assert.Equal(second.Id, ((League)clubA.m_LeagueList.Cast<League>().Single()).Id);
            Assert.True(national.IsPlayingInLeague((League)FifaEnvironment.Leagues.SearchId(FifaDb.LeagueId)));
        }

        [Fact]
        public void InitNewTeamResetsATeamAndNewTeamsStartFromIt()
        {
            TestSupport.NewInstall();
            TestSupport.LoadLists();
            Team team = TeamOf(FifaDb.ClubA);
            // InitNewTeam clears the captain, kits and tactics.
            team.InitNewTeam();
            Assert.Equal(0, team.m_captain);
            Assert.Null(team.m_PlayerCaptain);
            Assert.Equal(0x3FFF, team.m_teamstyles);
            // The country falls back to the first country in the list.
            Assert.Same(FifaEnvironment.Countries[0], team.m_Country);
            Assert.Empty(team.m_KitList);
            Assert.False(team.HasTactics());

            Team created = (Team)FifaEnvironment.Teams.CreateNewId();
            Assert.NotNull(created);
            // New teams are named "Team " followed by their id; for example, id 7 gives "Team 7".
            Assert.Equal("Team " + created.Id, created.m_teamname);
            Assert.Equal(1, created.m_balltype);
        }
    }
}
