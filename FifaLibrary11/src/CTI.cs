/*
 * Maps table names in a career file to table positions, so other code can reach a table through a
 * shared static index field instead of searching by name. Each table has a private name string and
 * a public integer field that starts at a fixed default position. InitCTIAsFIFA10 asks the given
 * CareerFile for the real position of each table by name, overwrites the matching index field with
 * that answer, and reports through its return value whether every lookup succeeded. Because the
 * index fields are public and static, one call changes the positions seen by all code in the
 * process until the next call, so it should run after a career file is opened and before its
 * tables are read through these fields.
 */
using System;

namespace FifaLibrary11
{
    /// <summary>
    /// This class get the index of a table
    /// </summary>
    public class CTI
    {
        #region Table Name
        /// <summary>
        /// Table names passed to CareerFile.GetTableIndex; editing a string changes which table the
        /// matching index field is bound to.
        /// </summary>
        private static string t_teams = "teams";
        private static string t_teamwrite = "teamwrite";
        private static string t_teamplayerlinks = "teamplayerlinks";
        private static string t_players = "players";
        private static string t_playerstats = "playerstats";
        private static string t_leagueteamlinks = "leagueteamlinks";
        private static string t_teamkits = "teamkits";
        private static string t_dna = "dna";

        /// <summary>
        /// Names of the career-mode tables; each is resolved into the index field of the same
        /// suffix in the method below.
        /// </summary>
        private static string t_cup_history = "cup_history";
        private static string t_team_manager = "team_manager";
        private static string t_career_user_offers = "career_user_offers";
        private static string t_career_user_sales = "career_user_sales";
        private static string t_career_cpu_offers = "career_cpu_offers";
        private static string t_career_cpu_approaches = "career_cpu_approaches";
        private static string t_career_transfer_list = "career_transfer_list";
        private static string t_career_loaned_list = "career_loaned_list";
        private static string t_career_extra_user_team_info = "career_extra_user_team_info";
        private static string t_career_scouted_players = "career_scouted_players";
        private static string t_career_shortlist = "career_shortlist";
        private static string t_career_youth_accademy = "career_youth_accademy";
        private static string t_career_internationals = "career_internationals";
        private static string t_career_players_grown_attributes = "career_players_grown_attributes";
        private static string t_career_overall_history = "career_overall_history";
        private static string t_career_player_growth_xp = "career_player_growth_xp";
        private static string t_career_sponsor_info = "career_sponsor_info";
        private static string t_career_expectations = "career_expectations";
        private static string t_career_friendlies = "career_friendlies";
        private static string t_career_team_prestige = "career_team_prestige";
        private static string t_career_training = "career_training";

        /// <summary>
        /// Names of the coop tables; of the four task tables, the method below resolves only
        /// coopteamtasks.
        /// </summary>
        private static string t_coopplayers = "coopplayers";
        private static string t_coopmatch = "coopmatch";
        private static string t_coopseason = "coopseason";
        private static string t_coopatttasks = "coopatttasks";
        private static string t_coopdeftasks = "coopdeftasks";
        private static string t_coopmidtasks = "coopmidtasks";
        private static string t_coopteamtasks = "coopteamtasks";
        private static string t_completedtasksplayer4 = "completedtasksplayer4";
        private static string t_completedtasksplayer3 = "completedtasksplayer3";
        private static string t_completedtasksplayer2 = "completedtasksplayer2";
        private static string t_completedtasksplayer1 = "completedtasksplayer1";
        private static string t_coopplayersstats = "coopplayersstats";
        private static string t_playerform = "playerform";

        /// <summary>
        /// Formation, state and team lookup tables, resolved by name like the rest.
        /// </summary>
        private static string t_formations = "formations";
        private static string t_psp_state_info = "psp_state_info";
        private static string t_team_country = "team_country";
        private static string t_team_lookup = "team_lookup";

        /// <summary>
        /// Fixtures and manager history names, each resolved into the index field of the same
        /// suffix.
        /// </summary>
        private static string t_fixtures = "fixtures";
        private static string t_rtsg = "rtsg";
        private static string t_team_manager_history = "team_manager_history";

        /// <summary>
        /// Version and consumed_dog table names; both are resolved by name in the method below.
        /// </summary>
        private static string t_version = "version";
        private static string t_consumed_dog = "consumed_dog";

        /// <summary>
        /// Names for the createteam tables resolved by InitCTIAsFIFA10.
        /// </summary>
        private static string t_createteam_crests = "createteam_crests";
        private static string t_createteam_transfers = "createteam_transfers";
        private static string t_language = "createteam_transfers";
        #endregion

        #region Table Index
        /// <summary>
        /// Default positions used before InitCTIAsFIFA10 runs, numbered 0 to 50 in declaration
        /// order; InitCTIAsFIFA10 replaces 48 of them with the positions found in the file,
        /// including negative ones for tables it cannot find.
        /// </summary>
        public static int teams = 0;
        public static int teamwrite = 1;
        public static int teamplayerlinks = 2;
        public static int players = 3;
        public static int playerstats = 4;
        public static int leagueteamlinks = 5;
        public static int teamkits = 6;
        public static int dna = 7;

        /// <summary>
        /// Career table positions; the defaults run from 8 to 28 with no gaps, but after
        /// initialization each holds whatever position the file reports.
        /// </summary>
        public static int cup_history = 8;
        public static int team_manager = 9;
        public static int career_user_offers = 10;
        public static int career_user_sales = 11;
        public static int career_cpu_offers = 12;
        public static int career_cpu_approaches = 13;
        public static int career_transfer_list = 14;
        public static int career_loaned_list = 15;
        public static int career_extra_user_team_info = 16;
        public static int career_scouted_players = 17;
        public static int career_shortlist = 18;
        public static int career_youth_accademy = 19;
        public static int career_internationals = 20;
        public static int career_players_grown_attributes = 21;
        public static int career_overall_history = 22;
        public static int career_player_growth_xp = 23;
        public static int career_sponsor_info = 24;
        public static int career_expectations = 25;
        /// <summary>
        /// InitCTIAsFIFA10 never assigns this field, so it keeps 26 unless other code changes it.
        /// </summary>
        public static int career_coop_friendlies = 26;
        public static int career_team_prestige = 27;
        public static int career_training = 28;

        /// <summary>
        /// Coop table positions; the defaults continue from 29, and the completed-task fields count
        /// down from player 4 to player 1.
        /// </summary>
        public static int coopplayers = 29;
        public static int coopmatch = 30;
        public static int coopseason = 31;
        public static int coopteamtasks = 32;
        public static int completedtasksplayer4 = 33;
        public static int completedtasksplayer3 = 34;
        public static int completedtasksplayer2 = 35;
        public static int completedtasksplayer1 = 36;
        public static int coopplayersstats = 37;
        /// <summary>
        /// Not assigned by InitCTIAsFIFA10, so it stays at 38 unless other code writes it.
        /// </summary>
        public static int playerform = 38;

        /// <summary>
        /// Formations, state and lookup positions, all overwritten during initialization.
        /// </summary>
        public static int formations = 39;
        public static int psp_state_info = 40;
        public static int team_country = 41;
        public static int team_lookup = 42;

        /// <summary>
        /// Fixtures, rtsg and manager history positions, replaced by the file's answers on
        /// initialization.
        /// </summary>
        public static int fixtures = 43;
        public static int rtsg = 44;
        public static int team_manager_history = 45;

        /// <summary>
        /// Version and consumed_dog positions; both are looked up by name during initialization.
        /// </summary>
        public static int version = 46;
        public static int consumed_dog = 47;

        /// <summary>
        /// Default positions of the createteam tables; both are overwritten by InitCTIAsFIFA10.
        /// </summary>
        public static int createteam_crests = 48;
        public static int createteam_transfers = 49;

        /// <summary>
        /// Not assigned by InitCTIAsFIFA10, so it keeps 50 unless other code changes it.
        /// </summary>
        public static int language = 50;


        #endregion

        /// <summary>
        /// Initialize CTI for Fifa 10 format
        /// </summary>
        public static bool InitCTIAsFIFA10(CareerFile careerFile)
        {
            // Starts true and is only ever set to false, so the result is true only if all 48
            // lookups return a non-negative position.
            bool retVal = true;

            // The answer is stored before it is checked, so a missing table leaves a negative
            // value in the shared field rather than the old default.
            teams = careerFile.GetTableIndex(t_teams);
            // A negative position counts as not found; the method records the failure but keeps
            // going, so later fields are still updated.
            if (teams < 0)
            {
                retVal = false;
            }

            // The lookups do not depend on each other, so their order changes neither the fields
            // nor the result; for example, if only dna is missing, every other field still gets
            // its position, dna holds a negative value and the method returns false.
            teamplayerlinks = careerFile.GetTableIndex(t_teamplayerlinks);
            if (teamplayerlinks < 0)
            {
                retVal = false;
            }
            formations = careerFile.GetTableIndex(t_formations);
            if (formations < 0)
            {
                retVal = false;
            }
            playerstats = careerFile.GetTableIndex(t_playerstats);
            if (playerstats < 0)
            {
                retVal = false;
            }
            teamkits = careerFile.GetTableIndex(t_teamkits);
            if (teamkits < 0)
            {
                retVal = false;
            }
            // Resolves the version table; a file without it makes the whole call return false even
            // when all other tables are found.
            version = careerFile.GetTableIndex(t_version);
            if (version < 0)
            {
                retVal = false;
            }
            players = careerFile.GetTableIndex(t_players);
            if (players < 0)
            {
                retVal = false;
            }
            leagueteamlinks = careerFile.GetTableIndex(t_leagueteamlinks);
            if (leagueteamlinks < 0)
            {
                retVal = false;
            }
            dna = careerFile.GetTableIndex(t_dna);
            if (dna < 0)
            {
                retVal = false;
            }
            // Resolves teamwrite after the core team and player tables; a failure here does not
            // stop the career lookups that follow.
            teamwrite = careerFile.GetTableIndex(t_teamwrite);
            if (teamwrite < 0)
            {
                retVal = false;
            }
            // From here the career, coop and other tables are resolved in an order that does not
            // follow their declarations; a new table needs both a name string and a lookup pair to
            // be included.
            career_loaned_list = careerFile.GetTableIndex(t_career_loaned_list);
            if (career_loaned_list < 0)
            {
                retVal = false;
            }
            career_training = careerFile.GetTableIndex(t_career_training);
            if (career_training < 0)
            {
                retVal = false;
            }
            career_user_offers = careerFile.GetTableIndex(t_career_user_offers);
            if (career_user_offers < 0)
            {
                retVal = false;
            }
            career_internationals = careerFile.GetTableIndex(t_career_internationals);
            if (career_internationals < 0)
            {
                retVal = false;
            }
            career_extra_user_team_info = careerFile.GetTableIndex(t_career_extra_user_team_info);
            if (career_extra_user_team_info < 0)
            {
                retVal = false;
            }
            // Resolves createteam_transfers by its own name string, declared with the other
            // createteam names.
            createteam_transfers = careerFile.GetTableIndex(t_createteam_transfers);
            if (createteam_transfers < 0)
            {
                retVal = false;
            }
            career_shortlist = careerFile.GetTableIndex(t_career_shortlist);
            if (career_shortlist < 0)
            {
                retVal = false;
            }
            createteam_crests = careerFile.GetTableIndex(t_createteam_crests);
            if (createteam_crests < 0)
            {
                retVal = false;
            }
            career_player_growth_xp = careerFile.GetTableIndex(t_career_player_growth_xp);
            if (career_player_growth_xp < 0)
            {
                retVal = false;
            }
            career_overall_history = careerFile.GetTableIndex(t_career_overall_history);
            if (career_overall_history < 0)
            {
                retVal = false;
            }
            // Resolves coopplayersstats; like every field here, it holds a negative value
            // afterwards if the table is absent.
            coopplayersstats = careerFile.GetTableIndex(t_coopplayersstats);
            if (coopplayersstats < 0)
            {
                retVal = false;
            }
            career_cpu_offers = careerFile.GetTableIndex(t_career_cpu_offers);
            if (career_cpu_offers < 0)
            {
                retVal = false;
            }
            team_manager = careerFile.GetTableIndex(t_team_manager);
            if (team_manager < 0)
            {
                retVal = false;
            }
            coopplayers = careerFile.GetTableIndex(t_coopplayers);
            if (coopplayers < 0)
            {
                retVal = false;
            }
            career_expectations = careerFile.GetTableIndex(t_career_expectations);
            if (career_expectations < 0)
            {
                retVal = false;
            }
            career_scouted_players = careerFile.GetTableIndex(t_career_scouted_players);
            if (career_scouted_players < 0)
            {
                retVal = false;
            }
            // The completed-task tables are resolved in the order 2, 1, 3, 4, which is harmless
            // because each lookup writes only its own field.
            completedtasksplayer2 = careerFile.GetTableIndex(t_completedtasksplayer2);
            if (completedtasksplayer2 < 0)
            {
                retVal = false;
            }
            career_players_grown_attributes = careerFile.GetTableIndex(t_career_players_grown_attributes);
            if (career_players_grown_attributes < 0)
            {
                retVal = false;
            }
            completedtasksplayer1 = careerFile.GetTableIndex(t_completedtasksplayer1);
            if (completedtasksplayer1 < 0)
            {
                retVal = false;
            }
            coopteamtasks = careerFile.GetTableIndex(t_coopteamtasks);
            if (coopteamtasks < 0)
            {
                retVal = false;
            }
            coopseason = careerFile.GetTableIndex(t_coopseason);
            if (coopseason < 0)
            {
                retVal = false;
            }
            career_cpu_approaches = careerFile.GetTableIndex(t_career_cpu_approaches);
            if (career_cpu_approaches < 0)
            {
                retVal = false;
            }
            completedtasksplayer3 = careerFile.GetTableIndex(t_completedtasksplayer3);
            if (completedtasksplayer3 < 0)
            {
                retVal = false;
            }
            // Resolves team_manager_history, declared in the fixtures group; the lookup works the
            // same regardless of grouping.
            team_manager_history = careerFile.GetTableIndex(t_team_manager_history);
            if (team_manager_history < 0)
            {
                retVal = false;
            }
            completedtasksplayer4 = careerFile.GetTableIndex(t_completedtasksplayer4);
            if (completedtasksplayer4 < 0)
            {
                retVal = false;
            }
            career_user_sales = careerFile.GetTableIndex(t_career_user_sales);
            if (career_user_sales < 0)
            {
                retVal = false;
            }
            career_sponsor_info = careerFile.GetTableIndex(t_career_sponsor_info);
            if (career_sponsor_info < 0)
            {
                retVal = false;
            }
            coopmatch = careerFile.GetTableIndex(t_coopmatch);
            if (coopmatch < 0)
            {
                retVal = false;
            }
            career_transfer_list = careerFile.GetTableIndex(t_career_transfer_list);
            if (career_transfer_list < 0)
            {
                retVal = false;
            }
            psp_state_info = careerFile.GetTableIndex(t_psp_state_info);
            if (psp_state_info < 0)
            {
                retVal = false;
            }
            career_team_prestige = careerFile.GetTableIndex(t_career_team_prestige);
            if (career_team_prestige < 0)
            {
                retVal = false;
            }
            cup_history = careerFile.GetTableIndex(t_cup_history);
            if (cup_history < 0)
            {
                retVal = false;
            }
            // Resolves consumed_dog, which is checked like any other table.
            consumed_dog = careerFile.GetTableIndex(t_consumed_dog);
            if (consumed_dog < 0)
            {
                retVal = false;
            }
            career_youth_accademy = careerFile.GetTableIndex(t_career_youth_accademy);
            if (career_youth_accademy < 0)
            {
                retVal = false;
            }
            team_lookup = careerFile.GetTableIndex(t_team_lookup);
            if (team_lookup < 0)
            {
                retVal = false;
            }
            rtsg = careerFile.GetTableIndex(t_rtsg);
            if (rtsg < 0)
            {
                retVal = false;
            }
            // Resolves fixtures; as elsewhere, a missing table flips the result to false without
            // undoing the fields already set.
            fixtures = careerFile.GetTableIndex(t_fixtures);
            if (fixtures < 0)
            {
                retVal = false;
            }
            // Last lookup, for team_country; after it every resolved field reflects this file,
            // whatever the outcome of earlier lookups.
            team_country = careerFile.GetTableIndex(t_team_country);
            if (team_country < 0)
            {
                retVal = false;
            }
            // False means at least one field now holds a negative position, so callers should
            // check the result before indexing tables through these fields.
            return retVal;
        }
    }
}
