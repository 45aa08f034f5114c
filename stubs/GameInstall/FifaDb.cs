// Stands in for the game's main database (data\cmn\fifa.db) and its language database
// (data\cmn\fe\eng.db), written with this program's own DbWriter. fifa.db holds every table the
// library's TI lookups name for any edition, each with the key, float, string and int fields the
// library's loaders and savers use, plausible MinValues/MaxValues, and a few records: two clubs
// and a national team with players, kits, a league, countries, stadiums, formations, roles,
// colours, rewards, sponsors and two tournaments. The language db (one table, "language": key =
// string id, string = text) holds their team, tournament, sponsor, country and other strings.
// One method per table (or group of tables) so areas can extend their own tables.
using System.Collections.Generic;

namespace GameInstall
{
    public static class FifaDb
    {
        #region Ids of the records written
        public const int ClubA = 1, ClubB = 2, NationalTeam = 100;
        public const int CountryA = 1, CountryB = 2;
        public const int LeagueId = 1;
        public const int StadiumA = 1, StadiumB = 2;
        public const int FormationA = 1, FormationB = 2;
        public const int SponsorId = 1, SponsorNameId = 5000001, SponsorDescriptionId = 5000101;
        public const int LeagueTournament = 1, CupTournament = 2;     // tournament ids (rtsg)
        public const int LeagueAsset = 1, CupAsset = 2;               // tournament asset ids
        public const int SpareLeagueTournament = 6, SpareLeagueAsset = 3; // a league tournament with no league record
        public const int PlayersPerClub = 12;                         // players 1..12 (ClubA), 13..24 (ClubB)
        public const int CountryStringBase = 300000;                  // country name string = base + country id
        public const int ExpectationStringId = 6000001;
        public const int TeamStringBase = 1000000000, TournamentStringBase = 1500000000, StringTypeStep = 10000000;
        #endregion

        /// <summary>Every table any edition's TI lookup names, in this order in the file.</summary>
        public static readonly string[] TableNames =
        {
            "teams", "refereecountrylinks", "teamplayerlinks", "jerseynames", "formations", "coloridtorgb",
            "teamsummary", "playerstats", "historicrivalries", "referees", "stadiums", "teamkits", "version",
            "players", "leagueteamlinks", "dna", "leagues", "country", "leaguesummary", "teamwrite",
            "fieldpositionboundingboxes", "challenges", "challenge_leagues", "challenge_regions", "rewards",
            "challenge_countries", "reward_types", "finalstadiums", "curves", "calculations", "coopdeftasks",
            "playerbios", "career_loaned_list", "coopseason", "career_training", "career_user_offers",
            "career_internationals", "career_extra_user_team_info", "scout_position_costs",
            "createteam_transfers", "dog", "career_shortlist", "coopmidtasks", "createteam_crests",
            "career_player_growth_xp", "career_overall_history", "coopplayerstats", "career_friendlies",
            "upgrade_costs", "career_cpu_offers", "international_ids", "coopplayers", "career_expectations",
            "career_sponsor_tuning", "career_scouted_players", "completedtasksplayer2",
            "career_players_grown_attributes", "completedtasksplayer1", "coopteamtasks", "coopatttasks",
            "playerform", "career_cpu_approaches", "completedtasksplayer3", "team_manager_history",
            "completedtasksplayer4", "career_user_sales", "career_sponsor_info", "team_manager",
            "career_expectation_tuning", "coopmatch", "career_transfer_list", "career_sponsors",
            "career_team_prestige", "scout_region_costs", "cup_history", "consumed_dog", "psp_state_info",
            "career_youth_accademy", "team_lookup", "rtsg", "fixtures", "region_country_league", "team_country",
            "retirednationals", "stadiumgeo", "tournament_schedule", "international_players", "tactic_override",
            "weather", "kitclash",
            // looked up only by the older editions
            "formations2", "tournamentvictories", "managers", "headlines", "balls", "pitchwear",
            "historybookmatchobjectives", "historybookobjectives", "historybooktournamentobjectives",
            "historybookteamobjectives", "historybookseasonobjectives", "wcobjectives", "wcmatchobjectives",
            "wcscenarios", "wcplayergoals", "pspquiz", "snow_conditions", "stickerpages", "stickers",
            "europrestige", "eurounlock", "eurocities", "euroregion", "eurocampaign",
        };

        /// <summary>The whole fifa.db in memory (the career save reuses its table shapes).</summary>
        public static DbWriter Build()
        {
            DbWriter db = new DbWriter();
            DbWriter shapes = new DbWriter();
            Teams(shapes);
            TeamWrite(shapes);
            TeamSides(shapes);
            TeamPlayerLinks(shapes);
            Players(shapes);
            TeamKits(shapes);
            Colors(shapes);
            Countries(shapes);
            Leagues(shapes);
            Stadiums(shapes);
            Weather(shapes);
            Referees(shapes);
            Formations(shapes);
            Roles(shapes);
            Rewards(shapes);
            Sponsors(shapes);
            Tournaments(shapes);
            Schedule(shapes);
            CareerTables(shapes);
            CareerSaveTables(shapes);
            Version(shapes);
            // The file keeps the order of TableNames; a table nobody fills is an empty generic one.
            foreach (string name in TableNames)
            {
                DbTable t = shapes[name];
                if (t != null)
                    db.Tables.Add(t);
                else
                    db.AddTable(name, 1, 0, 0, 2);
            }
            return db;
        }

        #region Teams
        private static void Teams(DbWriter db)
        {
            DbTable t = db.AddTable("teams", 1, 0, 1, 33);
            t.Bounds(0, 1, 200).Bounds(1, 0, 10).Bounds(2, 0, 10).Bounds(3, 0, 10).Bounds(4, 0, 1).Bounds(5, 0, 10)
             .Bounds(6, 0, 250).Bounds(7, 0, 200).Bounds(8, 0, 200).Bounds(9, 0, 100).Bounds(10, 0, 100)
             .Bounds(11, 0, 250).Bounds(12, 0, 250).Bounds(13, 0, 250).Bounds(14, 0, 200000000)
             .Bounds(15, 0, 20).Bounds(16, 0, 20).Bounds(17, 0, 10).Bounds(18, 0, 30).Bounds(19, 0, 30)
             .Bounds(20, 0, 40).Bounds(21, 1850, 2100);
            for (int i = 22; i <= 32; i++)
                t.Bounds(i, 0, 100);
            //       kit     ball adb stad ban tstad spch opp asset chem ovr  youth prim sec budget   ip  dp crowd c1  c2 form found
            t.Add(new[] { ClubA }, new[] { "Club One" },
                new[] { ClubA, 1, 1, StadiumA, 0, StadiumA, CountryA, ClubB, ClubA, 60, 75, CountryA, CountryA, CountryB, 20000000, 12, 15, 5, 1, 2, FormationA, 1899, 50, 55, 45, 60, 50, 65, 55, 50, 60, 55, 50 });
            t.Add(new[] { ClubB }, new[] { "Club Two" },
                new[] { ClubB, 2, 2, StadiumB, 1, StadiumB, CountryA, ClubA, ClubB, 55, 70, CountryA, CountryA, CountryB, 15000000, 10, 13, 4, 3, 4, FormationB, 1905, 45, 50, 50, 55, 60, 50, 45, 55, 50, 45, 55 });
            // National teams have 0 for both colours.
            t.Add(new[] { NationalTeam }, new[] { "Northland" },
                new[] { NationalTeam, 1, 1, StadiumA, 0, StadiumA, CountryA, 0, NationalTeam, 70, 80, CountryA, CountryA, CountryA, 0, 16, 16, 8, 0, 0, FormationA, 1880, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50 });
        }

        /// <summary>teamwrite: formation, mentality, captain, penalty, kick, left/right corner takers, transfers in, styles.</summary>
        private static void TeamWrite(DbWriter db)
        {
            DbTable t = db.AddTable("teamwrite", 1, 0, 0, 9);
            t.Bounds(0, 0, 40).Bounds(1, 0, 4).Bounds(7, 0, 10).Bounds(8, 0, 15);
            for (int i = 2; i <= 6; i++)
                t.Bounds(i, 0, 1000);
            t.Add(new[] { ClubA }, null, new[] { FormationA, 2, 10, 9, 8, 7, 11, 0, 1 });
            t.Add(new[] { ClubB }, null, new[] { FormationB, 1, 22, 21, 20, 19, 23, 1, 2 });
            t.Add(new[] { NationalTeam }, null, new[] { FormationA, 2, 10, 9, 8, 7, 11, 0, 0 });
        }

        /// <summary>The one-record-a-team side tables: kitclash, tactic_override, team_country, international_ids.</summary>
        private static void TeamSides(DbWriter db)
        {
            DbTable kitclash = db.AddTable("kitclash", 1, 0, 0, 1).Bounds(0, 0, 10);
            DbTable tactics = db.AddTable("tactic_override", 1, 0, 0, 14);
            for (int i = 0; i < 14; i++)
                tactics.Bounds(i, 0, 1);
            DbTable country = db.AddTable("team_country", 1, 0, 0, 1).Bounds(0, 0, 250);
            DbTable international = db.AddTable("international_ids", 1, 0, 0, 1).Bounds(0, 0, 250);
            kitclash.Add(new[] { ClubA }, null, new[] { 1 });
            kitclash.Add(new[] { ClubB }, null, new[] { 2 });
            tactics.Add(new[] { ClubA }, null, new[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 1, 0, 0 });
            tactics.Add(new[] { ClubB }, null, new[] { 0, 1, 0, 0, 0, 0, 0, 0, 0, 1, 0, 0, 1, 0 });
            // team_country holds the national team of the team's country (Team.LinkCountry).
            country.Add(new[] { ClubA }, null, new[] { NationalTeam });
            country.Add(new[] { ClubB }, null, new[] { NationalTeam });
            country.Add(new[] { NationalTeam }, null, new[] { NationalTeam });
            international.Add(new[] { NationalTeam }, null, new[] { CountryA });
        }

        /// <summary>teamplayerlinks: keys team, player; ints jersey number, position (below 32 a role, 32 bench, 33 reserve), contract year, transfer done.</summary>
        private static void TeamPlayerLinks(DbWriter db)
        {
            DbTable t = db.AddTable("teamplayerlinks", 2, 0, 0, 4);
            t.Bounds(0, 1, 99).Bounds(1, 0, 33).Bounds(2, 2000, 2030).Bounds(3, 0, 1);
            int[] roles = { 0, 3, 4, 6, 7, 12, 14, 15, 16, 24, 26, 32 };
            for (int club = 0; club < 2; club++)
                for (int i = 0; i < PlayersPerClub; i++)
                    t.Add(new[] { club == 0 ? ClubA : ClubB, club * PlayersPerClub + i + 1 }, null, new[] { i + 1, roles[i], 2012 + i % 3, 0 });
            // The national team calls up players of both clubs.
            int[] called = { 1, 2, 3, 4, 5, 6, 13, 14, 15, 16, 17 };
            for (int i = 0; i < called.Length; i++)
                t.Add(new[] { NationalTeam, called[i] }, null, new[] { i + 1, roles[i], 2012, 0 });
        }

        /// <summary>players: key id; float 0 the career wage; strings first name, surname; ints 0..21 attributes, 22 shoe type, 23 specific face.</summary>
        private static void Players(DbWriter db)
        {
            DbTable t = db.AddTable("players", 1, 1, 2, 24);
            for (int i = 0; i < 22; i++)
                t.Bounds(i, 1, 99);
            t.Bounds(22, 0, 10).Bounds(23, 0, 1);
            string[] first = { "Adam", "Bruno", "Carl", "Dario", "Emil", "Felix", "Gino", "Hugo", "Ivan", "Jonas", "Karl", "Luca" };
            // Each club's n-th player has the skills of the n-th link role (teamplayerlinks): 1 a
            // goalkeeper, 2..5 defenders, 6..9 midfielders, 10..11 strikers, 12 a weaker goalkeeper.
            // Shoe 1 exists in zdata, shoe 2 does not; players 1 and 2 have a specific face, only
            // player 1's face texture is in zdata.
            for (int p = 1; p <= 2 * PlayersPerClub; p++)
            {
                int n = (p - 1) % PlayersPerClub + 1;
                int[] ints = new int[24];
                for (int i = 0; i < 22; i++)
                    ints[i] = (i < 5 ? 15 : 40) + (p * 3 + i) % 7;
                if (n == 1 || n == 12)
                    Raise(ints, n == 1 ? 80 : 65, 0, 1, 2, 3, 4);
                else if (n <= 5)
                    Raise(ints, 75, 5, 6, 7, 8, 20, 21);
                else if (n <= 9)
                    Raise(ints, 75, 9, 10, 11, 12, 13, 14, 21);
                else
                    Raise(ints, 78, 8, 13, 15, 16, 17, 18, 19, 20);
                ints[22] = 1 + p % 2;
                ints[23] = p <= 2 ? 1 : 0;
                t.Add(new[] { p }, new[] { first[(p - 1) % first.Length], "Player" + p }, ints);
            }
        }

        private static void Raise(int[] ints, int value, params int[] fields)
        {
            foreach (int i in fields)
                ints[i] += value - (i < 5 ? 15 : 40);
        }

        /// <summary>teamkits: keys team, kit type; ints 0..13 as Kit reads them.</summary>
        private static void TeamKits(DbWriter db)
        {
            DbTable t = db.AddTable("teamkits", 2, 0, 0, 14);
            t.Bounds(0, 0, 1).Bounds(1, 0, 3).Bounds(2, 0, 5).Bounds(3, 0, 3).Bounds(4, 0, 30).Bounds(5, 0, 1).Bounds(6, 0, 1)
             .Bounds(7, 0, 30).Bounds(8, 0, 30).Bounds(9, 0, 30).Bounds(10, 0, 3).Bounds(11, 0, 5).Bounds(12, 0, 5).Bounds(13, 0, 5);
            // The national team's kits use jersey and shorts font 2, which zdata does not hold.
            foreach (int team in new[] { ClubA, ClubB, NationalTeam })
                for (int kitType = 0; kitType < 3; kitType++)
                {
                    int font = team == NationalTeam ? 2 : 1;
                    t.Add(new[] { team, kitType }, null, new[] { 0, 1, kitType, 1, 2, 1, 0, 1 + kitType, 2 + kitType, 3, 1, font, font, 0 });
                }
        }

        /// <summary>coloridtorgb: key colour id; ints as IdColor reads them.</summary>
        private static void Colors(DbWriter db)
        {
            DbTable t = db.AddTable("coloridtorgb", 1, 0, 0, 3);
            for (int i = 0; i < 3; i++)
                t.Bounds(i, 0, 255);
            int[,] rgb = { { 255, 255, 255 }, { 200, 20, 20 }, { 20, 20, 200 }, { 20, 150, 20 }, { 250, 220, 0 }, { 0, 0, 0 } };
            for (int i = 0; i < rgb.GetLength(0); i++)
                t.Add(new[] { i + 1 }, null, new[] { rgb[i, 0], rgb[i, 1], rgb[i, 2] });
        }
        #endregion

        #region Countries, leagues, stadiums, referees
        /// <summary>country: key id; string database name; ints national team id, name string id.</summary>
        private static void Countries(DbWriter db)
        {
            DbTable t = db.AddTable("country", 1, 0, 1, 2);
            t.Bounds(0, 0, 200).Bounds(1, 0, 1000000);
            t.Add(new[] { CountryA }, new[] { "Northland" }, new[] { NationalTeam, CountryStringBase + CountryA });
            t.Add(new[] { CountryB }, new[] { "Southland" }, new[] { 0, CountryStringBase + CountryB });
        }

        /// <summary>leagues: key id; string name; ints country, level. leagueteamlinks: keys league, team.</summary>
        private static void Leagues(DbWriter db)
        {
            DbTable t = db.AddTable("leagues", 1, 0, 1, 2);
            t.Bounds(0, 0, 250).Bounds(1, 0, 5);
            t.Add(new[] { LeagueId }, new[] { "First League" }, new[] { CountryA, 1 });
            DbTable links = db.AddTable("leagueteamlinks", 2, 0, 0, 1);
            links.Add(new[] { LeagueId, ClubA }, null, null);
            links.Add(new[] { LeagueId, ClubB }, null, null);
        }

        /// <summary>stadiums: key id; string name; int 0 home team, 6 net colour, 8 mowing pattern, 9 pitch surround.</summary>
        private static void Stadiums(DbWriter db)
        {
            DbTable t = db.AddTable("stadiums", 1, 0, 1, 10);
            t.Bounds(0, 0, 200).Bounds(1, 0, 100000).Bounds(6, 0, 5).Bounds(8, 0, 5).Bounds(9, 0, 5);
            t.Add(new[] { StadiumA }, new[] { "Stadium One" }, new[] { ClubA, 40000, 0, 0, 0, 0, 1, 0, 1, 1 });
            t.Add(new[] { StadiumB }, new[] { "Stadium Two" }, new[] { ClubB, 30000, 0, 0, 0, 0, 2, 0, 2, 2 });
        }

        /// <summary>weather: key stadium id; ints clear, overcast, rain, snow.</summary>
        private static void Weather(DbWriter db)
        {
            DbTable t = db.AddTable("weather", 1, 0, 0, 4);
            for (int i = 0; i < 4; i++)
                t.Bounds(i, 0, 100);
            t.Add(new[] { StadiumA }, null, new[] { 60, 20, 15, 5 });
            t.Add(new[] { StadiumB }, null, new[] { 50, 30, 20, 0 });
        }

        /// <summary>referees: key id; strings first name, surname; int 0 country.</summary>
        private static void Referees(DbWriter db)
        {
            DbTable t = db.AddTable("referees", 1, 0, 2, 1).Bounds(0, 0, 250);
            t.Add(new[] { 1 }, new[] { "Otto", "Whistle" }, new[] { CountryA });
            t.Add(new[] { 2 }, new[] { "Rui", "Card" }, new[] { CountryB });
            db.AddTable("refereecountrylinks", 2, 0, 0, 1).Add(new[] { 1, CountryA }, null, null);
        }
        #endregion

        #region Formations, roles
        /// <summary>
        /// formations: key id; string name; ints 0..10 role ids, 11 team id (0: generic), 13..34
        /// x/y offsets of the 11 roles, 35..78 their offensive and defensive directions.
        /// </summary>
        private static void Formations(DbWriter db)
        {
            DbTable t = db.AddTable("formations", 1, 0, 1, 79);
            for (int i = 0; i <= 10; i++)
                t.Bounds(i, 0, 31);
            t.Bounds(11, 0, 200).Bounds(12, 0, 10);
            for (int i = 13; i <= 34; i++)
                t.Bounds(i, -100, 100);
            for (int i = 35; i <= 78; i++)
                t.Bounds(i, 0, 8);
            t.Add(new[] { FormationA }, new[] { "4-4-2" }, FormationInts(new[] { 0, 3, 4, 6, 7, 12, 14, 15, 16, 24, 26 }, 0));
            t.Add(new[] { FormationB }, new[] { "4-3-3" }, FormationInts(new[] { 0, 3, 4, 6, 7, 13, 14, 15, 23, 25, 27 }, ClubB));
        }

        private static int[] FormationInts(int[] roles, int teamId)
        {
            int[] ints = new int[79];
            roles.CopyTo(ints, 0);
            ints[11] = teamId;
            for (int i = 0; i < 11; i++)
            {
                ints[13 + i * 2] = (i * 7) % 11 - 5;
                ints[14 + i * 2] = (i * 5) % 9 - 4;
                ints[35 + i] = i % 9;
                ints[46 + i] = (i + 1) % 9;
                ints[57 + i] = (i + 2) % 9;
                ints[68 + i] = (i + 3) % 9;
            }
            return ints;
        }

        /// <summary>fieldpositionboundingboxes: key role id; ints the bounding box (left, top, right, bottom).</summary>
        private static void Roles(DbWriter db)
        {
            DbTable t = db.AddTable("fieldpositionboundingboxes", 1, 0, 0, 4);
            for (int i = 0; i < 4; i++)
                t.Bounds(i, 0, 100);
            for (int role = 0; role < 28; role++)
            {
                int x = 10 + (role % 7) * 12, y = 5 + (role / 7) * 22;
                t.Add(new[] { role }, null, new[] { x - 5, y, x + 5, y + 15 });
            }
        }
        #endregion

        #region Rewards, sponsors
        /// <summary>rewards: key id; strings clip, name; ints type, label, value, buyable, xbox, ps2, gc, pc, triggers.</summary>
        private static void Rewards(DbWriter db)
        {
            DbTable t = db.AddTable("rewards", 1, 0, 2, 9);
            t.Bounds(0, 0, 20).Bounds(1, 0, 0x00FFFFFF).Bounds(2, 0, 100000);
            for (int i = 3; i <= 8; i++)
                t.Bounds(i, 0, 1);
            t.Add(new[] { 0 }, new[] { "reward_kit", "Third Kit" }, new[] { 1, 7, 0, 1, 1, 1, 0, 1, 0 });
            t.Add(new[] { 1 }, new[] { "reward_ball", "Golden Ball" }, new[] { 2, 8, 0, 1, 1, 1, 0, 1, 1 });
            db.AddTable("reward_types", 1, 0, 1, 1).Add(new[] { 1 }, new[] { "kit" }, null);
        }

        /// <summary>career_sponsors: key id; ints asset id, name string id, description string id, country, team prestige min and max.</summary>
        private static void Sponsors(DbWriter db)
        {
            DbTable t = db.AddTable("career_sponsors", 1, 0, 0, 6);
            t.Bounds(0, 0, 100).Bounds(1, 0, 10000000).Bounds(2, 0, 10000000).Bounds(3, 0, 250).Bounds(4, 0, 20).Bounds(5, 0, 20);
            t.Add(new[] { SponsorId }, null, new[] { 1, SponsorNameId, SponsorDescriptionId, CountryA, 1, 20 });
        }
        #endregion

        #region Tournaments
        /// <summary>Rtsg id: tournament bits 15..26, turn 11..14, group 6..10, squad 0..5.</summary>
        public static int Rtsg(int tournament, int turn, int group, int squad)
        {
            return (tournament << 15) | (turn << 11) | (group << 6) | squad;
        }

        /// <summary>
        /// rtsg (one record per group: key rtsg; ints 0..24 as TournamentList writes them),
        /// team_lookup (one per squad: key rtsg; ints team, move from, move to, qualify from, 4..11
        /// career standings) and finalstadiums (key asset id; int stadium).
        /// </summary>
        private static void Tournaments(DbWriter db)
        {
            DbTable rtsg = db.AddTable("rtsg", 1, 0, 0, 25);
            rtsg.Bounds(0, 0, 1000).Bounds(1, 0, 9999).Bounds(2, 0, 1).Bounds(3, 0, 1).Bounds(4, 0, 12).Bounds(5, 0, 5)
                .Bounds(6, 0, 1).Bounds(7, 0, 12).Bounds(8, 0, 5);
            for (int i = 9; i <= 15; i++)
                rtsg.Bounds(i, 0, 10);
            rtsg.Bounds(16, 0, 10).Bounds(17, 0, 1).Bounds(18, 0, 1).Bounds(19, 0, 10).Bounds(20, 0, 10)
                .Bounds(21, 0, 1).Bounds(22, 0, 1).Bounds(23, 0, 10).Bounds(24, 0, 1);
            //                                                 asset        country lg  sny sm sw eny em ew mo tu we th fr sa su stg qfy po yel sub tour car games away
            // The country of a tournament is the id of the country's national team.
            rtsg.Add(new[] { Rtsg(LeagueTournament, 0, 0, 0) }, null, new[] { LeagueAsset, NationalTeam, 1, 0, 8, 1, 1, 5, 4, 0, 0, 1, 0, 0, 1, 1, 0, 0, 0, 5, 3, 1, 1, 2, 0 });
            rtsg.Add(new[] { Rtsg(CupTournament, 0, 0, 0) }, null, new[] { CupAsset, NationalTeam, 0, 0, 9, 2, 1, 5, 3, 0, 0, 1, 1, 0, 0, 0, 1, 0, 0, 2, 3, 1, 1, 1, 1 });
            rtsg.Add(new[] { Rtsg(CupTournament, 1, 0, 0) }, null, new[] { CupAsset, NationalTeam, 0, 1, 3, 1, 1, 4, 2, 0, 0, 1, 0, 0, 0, 0, 2, 0, 0, 2, 3, 1, 1, 2, 1 });
            // A league tournament whose asset has no league record, of no country (9999).
            rtsg.Add(new[] { Rtsg(SpareLeagueTournament, 0, 0, 0) }, null, new[] { SpareLeagueAsset, 9999, 1, 0, 8, 1, 1, 5, 4, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 5, 3, 0, 1, 2, 0 });

            DbTable lookup = db.AddTable("team_lookup", 1, 0, 0, 12);
            lookup.Bounds(0, -1, 200).Bounds(1, -1, 0x07FFFFFF).Bounds(2, -1, 0x07FFFFFF).Bounds(3, -1, 0x07FFFFFF);
            lookup.Add(new[] { Rtsg(LeagueTournament, 0, 0, 0) }, null, new[] { ClubA, -1, -1, -1 });
            lookup.Add(new[] { Rtsg(LeagueTournament, 0, 0, 1) }, null, new[] { ClubB, -1, -1, -1 });
            lookup.Add(new[] { Rtsg(CupTournament, 0, 0, 0) }, null, new[] { ClubA, -1, -1, Rtsg(LeagueTournament, 0, 0, 0) });
            lookup.Add(new[] { Rtsg(CupTournament, 0, 0, 1) }, null, new[] { -1, -1, Rtsg(CupTournament, 1, 0, 0), -1 });
            lookup.Add(new[] { Rtsg(CupTournament, 1, 0, 0) }, null, new[] { -1, Rtsg(CupTournament, 0, 0, 1), -1, -1 });
            lookup.Add(new[] { Rtsg(SpareLeagueTournament, 0, 0, 0) }, null, new[] { ClubB, -1, -1, -1 });

            db.AddTable("finalstadiums", 1, 0, 0, 1).Bounds(0, 0, 200).Add(new[] { CupAsset }, null, new[] { StadiumA });
        }

        /// <summary>tournament_schedule: key id; ints rtsg, year, month, day, home team, away team, game number.</summary>
        private static void Schedule(DbWriter db)
        {
            DbTable t = db.AddTable("tournament_schedule", 1, 0, 0, 7);
            t.Bounds(0, 0, 0x07FFFFFF).Bounds(1, 2000, 2030).Bounds(2, 1, 12).Bounds(3, 1, 31).Bounds(4, 0, 200).Bounds(5, 0, 200).Bounds(6, 0, 1000);
            t.Add(new[] { 1 }, null, new[] { Rtsg(LeagueTournament, 0, 0, 0), 2010, 8, 21, ClubA, ClubB, 1 });
            t.Add(new[] { 2 }, null, new[] { Rtsg(LeagueTournament, 0, 0, 0), 2011, 1, 15, ClubB, ClubA, 2 });
        }
        #endregion

        #region Career tables (shapes shared with the career save)
        /// <summary>
        /// The career tables the library reads from fifa.db or whose shapes career records take:
        /// team_manager (floats 0..6, strings surname, first name, ints 0..28), career_expectations,
        /// career_sponsor_info, career_expectation_tuning (ints type, expectation, string id).
        /// </summary>
        private static void CareerTables(DbWriter db)
        {
            DbTable manager = db.AddTable("team_manager", 1, 7, 2, 29);
            for (int i = 0; i < 29; i++)
                manager.Bounds(i, 0, 0x7FFFFFFF);
            DbTable expectations = db.AddTable("career_expectations", 1, 2, 0, 23);
            for (int i = 0; i < 23; i++)
                expectations.Bounds(i, -1, 0x7FFFFFF);
            DbTable sponsorInfo = db.AddTable("career_sponsor_info", 1, 9, 0, 15);
            for (int i = 0; i < 15; i++)
                sponsorInfo.Bounds(i, -1, 1000);
            DbTable tuning = db.AddTable("career_expectation_tuning", 1, 0, 0, 3);
            tuning.Bounds(0, 0, 10).Bounds(1, 0, 10).Bounds(2, 0, 10000000);
            tuning.Add(new[] { 1 }, null, new[] { 1, 2, ExpectationStringId });
        }
        #endregion

        /// <summary>
        /// The shapes of the career save's own tables (Career.cs, owned by the career area):
        /// fixtures (key game number; ints rtsg, home team, away team, home score, away score),
        /// cup_history (keys cup id, season; int winner) and career_team_prestige (key team; ints
        /// international and domestic prestige). fifa.db holds them empty.
        /// </summary>
        private static void CareerSaveTables(DbWriter db)
        {
            db.AddTable("fixtures", 1, 0, 0, 5).Bounds(0, -1, 0x07FFFFFF).Bounds(1, -1, 200).Bounds(2, -1, 200)
                .Bounds(3, -1, 99).Bounds(4, -1, 99);
            db.AddTable("cup_history", 2, 0, 0, 1).Bounds(0, 0, 200);
            db.AddTable("career_team_prestige", 1, 0, 0, 2).Bounds(0, 0, 20).Bounds(1, 0, 20);
        }

        /// <summary>version: one record holding the database version number.</summary>
        private static void Version(DbWriter db)
        {
            DbTable t = db.AddTable("version", 1, 0, 0, 1).Bounds(0, 0, 999999);
            t.Add(new[] { 0 }, null, new[] { 201001 });
        }

        #region Language db
        /// <summary>Writes the language db: team, tournament, sponsor, country and other strings.</summary>
        public static void WriteLanguage(string fileName)
        {
            BuildLanguage().Write(fileName);
        }

        public static DbWriter BuildLanguage()
        {
            DbWriter db = new DbWriter();
            DbTable t = db.AddTable("language", 1, 0, 1, 0);
            SortedDictionary<int, string> s = new SortedDictionary<int, string>();
            string[,] teams = { { "Club One Football Club", "Club One", "Club One", "ONE" },
                                { null, "Club Two", "Club Two", "TWO" },
                                { "Northland National Team", "Northland", "Northland", "NOR" } };
            int[] teamIds = { ClubA, ClubB, NationalTeam };
            for (int i = 0; i < teamIds.Length; i++)
                for (int type = 0; type < 4; type++)
                    if (teams[i, type] != null)
                        s[TeamStringBase + type * StringTypeStep + teamIds[i]] = teams[i, type];
            string[,] tournaments = { { "First League", "The First League", "Northland" }, { "Cup", "The Northland Cup", "Northland" },
                                      { "Spare League", "The Spare League", null } };
            int[] assets = { LeagueAsset, CupAsset, SpareLeagueAsset };
            for (int i = 0; i < assets.Length; i++)
                for (int type = 0; type < 3; type++)
                    if (tournaments[i, type] != null)
                        s[TournamentStringBase + type * StringTypeStep + assets[i]] = tournaments[i, type];
            s[SponsorNameId] = "Acme Drinks";
            s[SponsorDescriptionId] = "Pays well for every win";
            s[CountryStringBase + CountryA] = "Northland";
            s[CountryStringBase + CountryB] = "Southland";
            s[ExpectationStringId] = "Win the league";
            foreach (KeyValuePair<int, string> pair in s)
                t.Add(new[] { pair.Key }, new[] { pair.Value }, null);
            return db;
        }
        #endregion
    }
}
