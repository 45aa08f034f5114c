/*
 * Looks up a fixed list of table names in a DbFile and stores each resulting table index in a
 * static int field of TI, so other code can reach a table by index. Each of the six InitTIAs
 * methods has its own list. For every name on it, the method calls GetTableIndex once, stores the
 * result in the matching field, and clears a shared success flag when the result is negative,
 * without stopping. A field therefore holds a fresh value only after a method whose list names it
 * has run. Because every field is static, the last call decides the indexes that every reader
 * sees.
 */
namespace FifaLibrary11
{
    /// <summary>
    /// TI has no instance state: all its fields and methods are static, so it acts as one
    /// process-wide table directory. Fields come in pairs: a public int index and a private string
    /// t_ name whose text matches the index field's identifier. The Init methods read the strings
    /// and write the ints. An int field that no Init method has assigned reads as 0, the default
    /// for a static int, rather than as a negative marker.
    /// </summary>
    public class TI
    {
        /// <summary>
        /// Index of the "teams" table from the last Init call. All six Init methods assign it, so
        /// after any of them it is either the index GetTableIndex returned or a negative value, and
        /// in the negative case that call returned false.
        /// </summary>
        public static int teams;
        public static int refereecountrylinks;
        public static int teamplayerlinks;
        public static int jerseynames;
        public static int leagues;
        public static int coloridtorgb;
        /// <summary>
        /// Assigned only by InitTIAsFIFA09 and InitTIAsFIFA10. After InitTIAsFIFA07, InitTIAsUCL07,
        /// InitTIAsFIFA08 or InitTIAsEURO08 it keeps whatever an earlier call stored, or 0 if no
        /// earlier call touched it.
        /// </summary>
        public static int teamsummary;
        public static int playerstats;
        public static int historicrivalries;
        public static int referees;
        public static int stadiums;
        public static int formations;
        public static int teamkits;
        /// <summary>
        /// Looked up by all six Init methods, so it is rewritten by every initialisation. Even if
        /// earlier lookups in the same call failed, this field still receives its own result,
        /// because the methods never return early.
        /// </summary>
        public static int version;
        public static int players;
        public static int leagueteamlinks;
        public static int dna;
        /// <summary>
        /// Written by InitTIAsFIFA07 alone. Code that reads this index after any other Init method
        /// gets a stale value or 0, so such readers depend on InitTIAsFIFA07 having been the call
        /// that ran.
        /// </summary>
        public static int tournamentvictories;
        public static int country;
        /// <summary>
        /// Written only by InitTIAsFIFA09 and InitTIAsFIFA10, alongside teamsummary. Neither field
        /// is touched by the other four Init methods.
        /// </summary>
        public static int leaguesummary;
        public static int teamwrite;
        /// <summary>
        /// This field and the three other challenge_ fields are assigned by InitTIAsFIFA07,
        /// InitTIAsFIFA08, InitTIAsFIFA09 and InitTIAsFIFA10. InitTIAsUCL07 and InitTIAsEURO08
        /// leave all four unchanged.
        /// </summary>
        public static int challenges;
        public static int challenge_leagues;
        public static int challenge_regions;
        /// <summary>
        /// Looked up by all six Init methods. The reward_types index below is set by every method
        /// except InitTIAsUCL07, so after InitTIAsUCL07 the two fields can come from different
        /// calls.
        /// </summary>
        public static int rewards;
        public static int challenge_countries;
        public static int reward_types;
        public static int finalstadiums;
        public static int curves;
        public static int calculations;
        /// <summary>
        /// None of the career_ fields is written by InitTIAsUCL07 or InitTIAsEURO08. After either
        /// of those calls they still hold the values from a previous FIFA-named call, or 0 if there
        /// was none.
        /// </summary>
        public static int career_sponsor_tuning;
        public static int playerbios;
        public static int career_loaned_list;
        public static int career_user_offers;
        public static int team_manager;
        public static int career_internationals;
        public static int scout_position_costs;
        public static int career_cpu_offers;
        public static int createteam_transfers;
        /// <summary>
        /// Assigned by all six Init methods, as is consumed_dog further down. The two are separate
        /// fields with separate name strings, and each lookup's success or failure is judged on its
        /// own.
        /// </summary>
        public static int dog;
        public static int career_shortlist;
        public static int career_player_growth_xp;
        public static int career_overall_history;
        public static int international_ids;
        public static int upgrade_costs;
        public static int career_sponsors;
        public static int career_user_sales;
        public static int career_expectations;
        public static int career_extra_user_team_info;
        public static int career_scouted_players;
        public static int career_players_grown_attributes;
        public static int career_cpu_approaches;
        public static int createteam_crests;
        public static int team_manager_history;
        public static int career_sponsor_info;
        public static int career_expectation_tuning;
        public static int career_transfer_list;
        public static int career_team_prestige;
        /// <summary>
        /// Looked up by every one of the six Init methods, so a call of any kind refreshes it.
        /// </summary>
        public static int psp_state_info;
        public static int scout_region_costs;
        public static int cup_history;
        public static int consumed_dog;
        public static int career_youth_accademy;
        /// <summary>
        /// This field and the four after it (rtsg, fixtures, region_country_league, team_country)
        /// are resolved by all six Init methods, which makes this group the shared tail that each
        /// initialisation refreshes.
        /// </summary>
        public static int team_lookup;
        public static int rtsg;
        public static int fixtures;
        public static int region_country_league;
        public static int team_country;
        /// <summary>
        /// Written only by InitTIAsUCL07. InitTIAsEURO08 resolves the other four historybook tables
        /// but not this one, so this field is never refreshed by that method.
        /// </summary>
        public static int historybookmatchobjectives;
        /// <summary>
        /// This field and the next three wc tables are resolved by InitTIAsUCL07 and InitTIAsEURO08
        /// only. A call to any FIFA-named Init method leaves them as they were.
        /// </summary>
        public static int wcobjectives;
        public static int wcmatchobjectives;
        public static int wcscenarios;
        public static int wcplayergoals;
        /// <summary>
        /// Set only by InitTIAsUCL07. No other Init method assigns it.
        /// </summary>
        public static int pspquiz;
        /// <summary>
        /// Resolved by InitTIAsUCL07 and InitTIAsEURO08. Like the other fields that only those two
        /// methods handle, it keeps its old value across any FIFA-named Init call.
        /// </summary>
        public static int snow_conditions;
        /// <summary>
        /// These four historybook indexes are written by both InitTIAsUCL07 and InitTIAsEURO08.
        /// Only historybookmatchobjectives is limited to InitTIAsUCL07.
        /// </summary>
        public static int historybookobjectives;
        public static int historybooktournamentobjectives;
        public static int historybookteamobjectives;
        public static int historybookseasonobjectives;
        /// <summary>
        /// Together with pitchwear, written by InitTIAsUCL07 and InitTIAsEURO08 and by no other
        /// method.
        /// </summary>
        public static int balls;
        public static int pitchwear;
        /// <summary>
        /// Resolved by InitTIAsFIFA08, InitTIAsEURO08, InitTIAsFIFA09 and InitTIAsFIFA10.
        /// InitTIAsFIFA07 and InitTIAsUCL07 leave it untouched.
        /// </summary>
        public static int fieldpositionboundingboxes;
        /// <summary>
        /// The four completedtasksplayer fields are declared in the order 2, 3, 4, 1 but are looked
        /// up by name. Declaration order has no effect on which index each one receives.
        /// InitTIAsFIFA08, InitTIAsFIFA09 and InitTIAsFIFA10 set all four.
        /// </summary>
        public static int completedtasksplayer2;
        public static int completedtasksplayer3;
        public static int completedtasksplayer4;
        public static int completedtasksplayer1;
        /// <summary>
        /// The coop fields are assigned only by InitTIAsFIFA08, InitTIAsFIFA09 and InitTIAsFIFA10.
        /// Each of these three methods resolves every coop name declared here.
        /// </summary>
        public static int coopdeftasks;
        public static int coopmidtasks;
        public static int coopteamtasks;
        public static int coopatttasks;
        public static int coopseason;
        /// <summary>
        /// Written only by InitTIAsFIFA09 and InitTIAsFIFA10, so it is one of the fields that mark
        /// those two lists apart from InitTIAsFIFA08.
        /// </summary>
        public static int playerform;
        public static int coopplayers;
        public static int coopplayerstats;
        /// <summary>
        /// Like playerform, resolved only by InitTIAsFIFA09 and InitTIAsFIFA10.
        /// </summary>
        public static int career_friendlies;
        public static int coopmatch;
        /// <summary>
        /// Resolved by InitTIAsFIFA08, InitTIAsFIFA09 and InitTIAsFIFA10. It is the one career_
        /// field that InitTIAsFIFA07 does not assign.
        /// </summary>
        public static int career_training;
        /// <summary>
        /// This field and managers below are written only by InitTIAsEURO08.
        /// </summary>
        public static int headlines;
        public static int managers;
        /// <summary>
        /// The five euro fields are resolved by InitTIAsEURO08 and by no other method, so they
        /// reflect a table layout only while that method's results are current.
        /// </summary>
        public static int europrestige;
        public static int eurounlock;
        public static int eurocities;
        public static int euroregion;
        public static int eurocampaign;
        /// <summary>
        /// The two sticker indexes are assigned only by InitTIAsEURO08.
        /// </summary>
        public static int stickerpages;
        public static int stickers;
        /// <summary>
        /// This field and kitclash are resolved by InitTIAsEURO08 and InitTIAsFIFA10 only. They are
        /// the only fields those two methods share beyond the tables that several lists have in
        /// common.
        /// </summary>
        public static int weather;
        public static int kitclash;
        /// <summary>
        /// Written by InitTIAsFIFA07 alone. The other five methods resolve formations but never
        /// this field.
        /// </summary>
        public static int formations2;
        /// <summary>
        /// This field and the four after it are resolved only by InitTIAsFIFA10, as the last
        /// lookups of that method apart from weather and kitclash.
        /// </summary>
        public static int retirednationals;
        public static int stadiumgeo;
        public static int tournament_schedule;
        public static int international_players;
        public static int tactic_override;

        /// <summary>
        /// Table names passed to GetTableIndex. Each string holds the same text as its index
        /// field's identifier, without the t_ prefix. Editing a string changes which table every
        /// Init method resolves for that field. Renaming the int field changes nothing about the
        /// lookup.
        /// </summary>
        private static string t_teams = "teams";
        private static string t_refereecountrylinks = "refereecountrylinks";
        private static string t_teamplayerlinks = "teamplayerlinks";
        private static string t_jerseynames = "jerseynames";
        private static string t_formations = "formations";
        private static string t_coloridtorgb = "coloridtorgb";
        private static string t_teamsummary = "teamsummary";
        private static string t_playerstats = "playerstats";
        private static string t_historicrivalries = "historicrivalries";
        private static string t_referees = "referees";
        private static string t_stadiums = "stadiums";
        private static string t_teamkits = "teamkits";
        private static string t_version = "version";
        private static string t_players = "players";
        private static string t_leagueteamlinks = "leagueteamlinks";
        private static string t_dna = "dna";
        private static string t_leagues = "leagues";
        private static string t_country = "country";
        private static string t_leaguesummary = "leaguesummary";
        private static string t_teamwrite = "teamwrite";
        private static string t_fieldpositionboundingboxes = "fieldpositionboundingboxes";
        private static string t_challenges = "challenges";
        private static string t_challenge_leagues = "challenge_leagues";
        private static string t_challenge_regions = "challenge_regions";
        private static string t_rewards = "rewards";
        private static string t_challenge_countries = "challenge_countries";
        private static string t_reward_types = "reward_types";
        private static string t_finalstadiums = "finalstadiums";
        private static string t_curves = "curves";
        private static string t_calculations = "calculations";
        private static string t_coopdeftasks = "coopdeftasks";
        private static string t_playerbios = "playerbios";
        private static string t_career_loaned_list = "career_loaned_list";
        private static string t_coopseason = "coopseason";
        private static string t_career_training = "career_training";
        private static string t_career_user_offers = "career_user_offers";
        private static string t_career_internationals = "career_internationals";
        private static string t_career_extra_user_team_info = "career_extra_user_team_info";
        private static string t_scout_position_costs = "scout_position_costs";
        private static string t_createteam_transfers = "createteam_transfers";
        private static string t_dog = "dog";
        private static string t_career_shortlist = "career_shortlist";
        private static string t_coopmidtasks = "coopmidtasks";
        private static string t_createteam_crests = "createteam_crests";
        private static string t_career_player_growth_xp = "career_player_growth_xp";
        private static string t_career_overall_history = "career_overall_history";
        private static string t_coopplayerstats = "coopplayerstats";
        private static string t_career_friendlies = "career_friendlies";
        private static string t_upgrade_costs = "upgrade_costs";
        private static string t_career_cpu_offers = "career_cpu_offers";
        private static string t_international_ids = "international_ids";
        private static string t_coopplayers = "coopplayers";
        private static string t_career_expectations = "career_expectations";
        private static string t_career_sponsor_tuning = "career_sponsor_tuning";
        private static string t_career_scouted_players = "career_scouted_players";
        private static string t_completedtasksplayer2 = "completedtasksplayer2";
        private static string t_career_players_grown_attributes = "career_players_grown_attributes";
        private static string t_completedtasksplayer1 = "completedtasksplayer1";
        private static string t_coopteamtasks = "coopteamtasks";
        private static string t_coopatttasks = "coopatttasks";
        private static string t_playerform = "playerform";
        private static string t_career_cpu_approaches = "career_cpu_approaches";
        private static string t_completedtasksplayer3 = "completedtasksplayer3";
        private static string t_team_manager_history = "team_manager_history";
        private static string t_completedtasksplayer4 = "completedtasksplayer4";
        private static string t_career_user_sales = "career_user_sales";
        private static string t_career_sponsor_info = "career_sponsor_info";
        private static string t_team_manager = "team_manager";
        private static string t_career_expectation_tuning = "career_expectation_tuning";
        private static string t_coopmatch = "coopmatch";
        private static string t_career_transfer_list = "career_transfer_list";
        private static string t_career_sponsors = "career_sponsors";
        private static string t_career_team_prestige = "career_team_prestige";
        private static string t_scout_region_costs = "scout_region_costs";
        private static string t_cup_history = "cup_history";
        private static string t_consumed_dog = "consumed_dog";
        private static string t_psp_state_info = "psp_state_info";
        /// <summary>
        /// The lookup uses this string exactly as written. The spelling that matters for finding
        /// the table is the one in this literal, and the field career_youth_accademy only receives
        /// the result.
        /// </summary>
        private static string t_career_youth_accademy = "career_youth_accademy";
        private static string t_team_lookup = "team_lookup";
        private static string t_rtsg = "rtsg";
        private static string t_fixtures = "fixtures";
        private static string t_region_country_league = "region_country_league";
        private static string t_team_country = "team_country";
        private static string t_managers = "managers";
        private static string t_headlines = "headlines";
        private static string t_retirednationals = "retirednationals";
        private static string t_stadiumgeo = "stadiumgeo";
        private static string t_tournament_schedule = "tournament_schedule";
        private static string t_international_players = "international_players";
        private static string t_tactic_override = "tactic_override";
        private static string t_weather = "weather";
        private static string t_kitclash = "kitclash";
        private static string t_historybookmatchobjectives = "historybookmatchobjectives";
        private static string t_wcobjectives = "wcobjectives";
        private static string t_wcmatchobjectives = "wcmatchobjectives";
        private static string t_wcscenarios = "wcscenarios";
        private static string t_wcplayergoals = "wcplayergoals";
        private static string t_pspquiz = "pspquiz";
        private static string t_snow_conditions = "snow_conditions";
        private static string t_historybookobjectives = "historybookobjectives";
        private static string t_historybooktournamentobjectives = "historybooktournamentobjectives";
        private static string t_historybookteamobjectives = "historybookteamobjectives";
        private static string t_historybookseasonobjectives = "historybookseasonobjectives";
        private static string t_balls = "balls";
        private static string t_pitchwear = "pitchwear";
        private static string t_tournamentvictories = "tournamentvictories";
        private static string t_stickerpages = "stickerpages";
        private static string t_stickers = "stickers";
        private static string t_europrestige = "europrestige";
        private static string t_eurounlock = "eurounlock";
        private static string t_eurocities = "eurocities";
        private static string t_euroregion = "euroregion";
        private static string t_eurocampaign = "eurocampaign";
        /// <summary>
        /// Declared last, but since every name string is a constant literal with no dependence on
        /// another field, declaration order does not change any lookup.
        /// </summary>
        private static string t_formations2 = "formations2";
        public static int lang = 0;

        /// <summary>
        /// Resolves the table list that belongs to this method and returns true only if every
        /// lookup gave a non-negative index. The list is the FIFA08 list without
        /// fieldpositionboundingboxes, career_training and the coop and completedtasksplayer
        /// tables, plus formations2 and tournamentvictories, the two fields only this method sets.
        /// Fields outside the list are not reset.
        /// </summary>
        public static bool InitTIAsFIFA07(DbFile fifaDbFile)
        {
            // Starts true and can only be switched to false, never back. The final value is the
            // AND of all checks. Because no block returns early, a failure near the top still lets
            // every later field be assigned.
            bool retVal = true;

            // Pattern shared by every block in all six methods: store the returned index whatever
            // it is, then flag failure if it is negative. For example, a result of 5 leaves teams
            // at 5 and retVal unchanged. A result of -1 stores -1 in teams and makes the method
            // return false.
            teams = fifaDbFile.GetTableIndex(t_teams);
            if (teams < 0)
            {
                retVal = false;
            }
            refereecountrylinks = fifaDbFile.GetTableIndex(t_refereecountrylinks);
            if (refereecountrylinks < 0)
            {
                retVal = false;
            }
            teamplayerlinks = fifaDbFile.GetTableIndex(t_teamplayerlinks);
            if (teamplayerlinks < 0)
            {
                retVal = false;
            }
            jerseynames = fifaDbFile.GetTableIndex(t_jerseynames);
            if (jerseynames < 0)
            {
                retVal = false;
            }
            leagues = fifaDbFile.GetTableIndex(t_leagues);
            if (leagues < 0)
            {
                retVal = false;
            }
            coloridtorgb = fifaDbFile.GetTableIndex(t_coloridtorgb);
            if (coloridtorgb < 0)
            {
                retVal = false;
            }
            playerstats = fifaDbFile.GetTableIndex(t_playerstats);
            if (playerstats < 0)
            {
                retVal = false;
            }
            historicrivalries = fifaDbFile.GetTableIndex(t_historicrivalries);
            if (historicrivalries < 0)
            {
                retVal = false;
            }
            referees = fifaDbFile.GetTableIndex(t_referees);
            if (referees < 0)
            {
                retVal = false;
            }
            stadiums = fifaDbFile.GetTableIndex(t_stadiums);
            if (stadiums < 0)
            {
                retVal = false;
            }
            formations = fifaDbFile.GetTableIndex(t_formations);
            if (formations < 0)
            {
                retVal = false;
            }
            // The only lookup of formations2 in the class. It runs right after formations, but
            // each uses its own name string, so neither result depends on the other.
            formations2 = fifaDbFile.GetTableIndex(t_formations2);
            if (formations2 < 0)
            {
                retVal = false;
            }
            teamkits = fifaDbFile.GetTableIndex(t_teamkits);
            if (teamkits < 0)
            {
                retVal = false;
            }
            version = fifaDbFile.GetTableIndex(t_version);
            if (version < 0)
            {
                retVal = false;
            }
            players = fifaDbFile.GetTableIndex(t_players);
            if (players < 0)
            {
                retVal = false;
            }
            leagueteamlinks = fifaDbFile.GetTableIndex(t_leagueteamlinks);
            if (leagueteamlinks < 0)
            {
                retVal = false;
            }
            dna = fifaDbFile.GetTableIndex(t_dna);
            if (dna < 0)
            {
                retVal = false;
            }
            // tournamentvictories is resolved here and nowhere else. If the table is absent, the
            // field holds the negative result and the whole call reports false.
            tournamentvictories = fifaDbFile.GetTableIndex(t_tournamentvictories);
            if (tournamentvictories < 0)
            {
                retVal = false;
            }
            country = fifaDbFile.GetTableIndex(t_country);
            if (country < 0)
            {
                retVal = false;
            }
            teamwrite = fifaDbFile.GetTableIndex(t_teamwrite);
            if (teamwrite < 0)
            {
                retVal = false;
            }
            // The four challenge_ lookups and reward_types follow as independent blocks. One of
            // them failing does not skip the others; it only forces the final return to false.
            challenges = fifaDbFile.GetTableIndex(t_challenges);
            if (challenges < 0)
            {
                retVal = false;
            }
            challenge_leagues = fifaDbFile.GetTableIndex(t_challenge_leagues);
            if (challenge_leagues < 0)
            {
                retVal = false;
            }
            challenge_regions = fifaDbFile.GetTableIndex(t_challenge_regions);
            if (challenge_regions < 0)
            {
                retVal = false;
            }
            rewards = fifaDbFile.GetTableIndex(t_rewards);
            if (rewards < 0)
            {
                retVal = false;
            }
            challenge_countries = fifaDbFile.GetTableIndex(t_challenge_countries);
            if (challenge_countries < 0)
            {
                retVal = false;
            }
            reward_types = fifaDbFile.GetTableIndex(t_reward_types);
            if (reward_types < 0)
            {
                retVal = false;
            }
            finalstadiums = fifaDbFile.GetTableIndex(t_finalstadiums);
            if (finalstadiums < 0)
            {
                retVal = false;
            }
            curves = fifaDbFile.GetTableIndex(t_curves);
            if (curves < 0)
            {
                retVal = false;
            }
            calculations = fifaDbFile.GetTableIndex(t_calculations);
            if (calculations < 0)
            {
                retVal = false;
            }
            // First of the career_ lookups in this method. No block reads a field written by
            // another, so moving blocks around would leave every stored index the same.
            career_sponsor_tuning = fifaDbFile.GetTableIndex(t_career_sponsor_tuning);
            if (career_sponsor_tuning < 0)
            {
                retVal = false;
            }
            playerbios = fifaDbFile.GetTableIndex(t_playerbios);
            if (playerbios < 0)
            {
                retVal = false;
            }
            career_loaned_list = fifaDbFile.GetTableIndex(t_career_loaned_list);
            if (career_loaned_list < 0)
            {
                retVal = false;
            }
            career_user_offers = fifaDbFile.GetTableIndex(t_career_user_offers);
            if (career_user_offers < 0)
            {
                retVal = false;
            }
            team_manager = fifaDbFile.GetTableIndex(t_team_manager);
            if (team_manager < 0)
            {
                retVal = false;
            }
            career_internationals = fifaDbFile.GetTableIndex(t_career_internationals);
            if (career_internationals < 0)
            {
                retVal = false;
            }
            scout_position_costs = fifaDbFile.GetTableIndex(t_scout_position_costs);
            if (scout_position_costs < 0)
            {
                retVal = false;
            }
            career_cpu_offers = fifaDbFile.GetTableIndex(t_career_cpu_offers);
            if (career_cpu_offers < 0)
            {
                retVal = false;
            }
            createteam_transfers = fifaDbFile.GetTableIndex(t_createteam_transfers);
            if (createteam_transfers < 0)
            {
                retVal = false;
            }
            dog = fifaDbFile.GetTableIndex(t_dog);
            if (dog < 0)
            {
                retVal = false;
            }
            career_shortlist = fifaDbFile.GetTableIndex(t_career_shortlist);
            if (career_shortlist < 0)
            {
                retVal = false;
            }
            career_player_growth_xp = fifaDbFile.GetTableIndex(t_career_player_growth_xp);
            if (career_player_growth_xp < 0)
            {
                retVal = false;
            }
            career_overall_history = fifaDbFile.GetTableIndex(t_career_overall_history);
            if (career_overall_history < 0)
            {
                retVal = false;
            }
            international_ids = fifaDbFile.GetTableIndex(t_international_ids);
            if (international_ids < 0)
            {
                retVal = false;
            }
            upgrade_costs = fifaDbFile.GetTableIndex(t_upgrade_costs);
            if (upgrade_costs < 0)
            {
                retVal = false;
            }
            career_sponsors = fifaDbFile.GetTableIndex(t_career_sponsors);
            if (career_sponsors < 0)
            {
                retVal = false;
            }
            career_user_sales = fifaDbFile.GetTableIndex(t_career_user_sales);
            if (career_user_sales < 0)
            {
                retVal = false;
            }
            career_expectations = fifaDbFile.GetTableIndex(t_career_expectations);
            if (career_expectations < 0)
            {
                retVal = false;
            }
            career_extra_user_team_info = fifaDbFile.GetTableIndex(t_career_extra_user_team_info);
            if (career_extra_user_team_info < 0)
            {
                retVal = false;
            }
            career_scouted_players = fifaDbFile.GetTableIndex(t_career_scouted_players);
            if (career_scouted_players < 0)
            {
                retVal = false;
            }
            career_players_grown_attributes = fifaDbFile.GetTableIndex(t_career_players_grown_attributes);
            if (career_players_grown_attributes < 0)
            {
                retVal = false;
            }
            career_cpu_approaches = fifaDbFile.GetTableIndex(t_career_cpu_approaches);
            if (career_cpu_approaches < 0)
            {
                retVal = false;
            }
            createteam_crests = fifaDbFile.GetTableIndex(t_createteam_crests);
            if (createteam_crests < 0)
            {
                retVal = false;
            }
            team_manager_history = fifaDbFile.GetTableIndex(t_team_manager_history);
            if (team_manager_history < 0)
            {
                retVal = false;
            }
            career_sponsor_info = fifaDbFile.GetTableIndex(t_career_sponsor_info);
            if (career_sponsor_info < 0)
            {
                retVal = false;
            }
            career_expectation_tuning = fifaDbFile.GetTableIndex(t_career_expectation_tuning);
            if (career_expectation_tuning < 0)
            {
                retVal = false;
            }
            career_transfer_list = fifaDbFile.GetTableIndex(t_career_transfer_list);
            if (career_transfer_list < 0)
            {
                retVal = false;
            }
            career_team_prestige = fifaDbFile.GetTableIndex(t_career_team_prestige);
            if (career_team_prestige < 0)
            {
                retVal = false;
            }
            psp_state_info = fifaDbFile.GetTableIndex(t_psp_state_info);
            if (psp_state_info < 0)
            {
                retVal = false;
            }
            scout_region_costs = fifaDbFile.GetTableIndex(t_scout_region_costs);
            if (scout_region_costs < 0)
            {
                retVal = false;
            }
            cup_history = fifaDbFile.GetTableIndex(t_cup_history);
            if (cup_history < 0)
            {
                retVal = false;
            }
            consumed_dog = fifaDbFile.GetTableIndex(t_consumed_dog);
            if (consumed_dog < 0)
            {
                retVal = false;
            }
            // Passes t_career_youth_accademy, so the table found is whichever one matches that
            // literal's spelling.
            career_youth_accademy = fifaDbFile.GetTableIndex(t_career_youth_accademy);
            if (career_youth_accademy < 0)
            {
                retVal = false;
            }
            // The last five blocks (team_lookup, rtsg, fixtures, region_country_league,
            // team_country) resolve tables that all six Init methods look up.
            team_lookup = fifaDbFile.GetTableIndex(t_team_lookup);
            if (team_lookup < 0)
            {
                retVal = false;
            }
            rtsg = fifaDbFile.GetTableIndex(t_rtsg);
            if (rtsg < 0)
            {
                retVal = false;
            }
            fixtures = fifaDbFile.GetTableIndex(t_fixtures);
            if (fixtures < 0)
            {
                retVal = false;
            }
            region_country_league = fifaDbFile.GetTableIndex(t_region_country_league);
            if (region_country_league < 0)
            {
                retVal = false;
            }
            team_country = fifaDbFile.GetTableIndex(t_team_country);
            if (team_country < 0)
            {
                retVal = false;
            }

            // true means every field in this method's list got a non-negative index. false does
            // not say which lookup failed. A caller that needs to know has to inspect the assigned
            // fields for negative values, which the method leaves in place.
            return retVal;
        }
        /// <summary>
        /// Resolves a list with no career_, challenge_ or coop tables. It adds the historybook, wc,
        /// snow_conditions, balls, pitchwear and pspquiz indexes. After this call, every career_
        /// field still holds whatever an earlier Init method stored.
        /// </summary>
        public static bool InitTIAsUCL07(DbFile fifaDbFile)
        {
            // Same accumulating flag as the other methods: any negative lookup turns it false for
            // good, and the loop of blocks runs to the end regardless.
            bool retVal = true;
            // This method starts with coloridtorgb and defers teams until near the end. The order
            // is free to differ because each block only writes its own field.
            coloridtorgb = fifaDbFile.GetTableIndex(t_coloridtorgb);
            if (coloridtorgb < 0)
            {
                retVal = false;
            }
            country = fifaDbFile.GetTableIndex(t_country);
            if (country < 0)
            {
                retVal = false;
            }
            dna = fifaDbFile.GetTableIndex(t_dna);
            if (dna < 0)
            {
                retVal = false;
            }
            formations = fifaDbFile.GetTableIndex(t_formations);
            if (formations < 0)
            {
                retVal = false;
            }
            historicrivalries = fifaDbFile.GetTableIndex(t_historicrivalries);
            if (historicrivalries < 0)
            {
                retVal = false;
            }
            jerseynames = fifaDbFile.GetTableIndex(t_jerseynames);
            if (jerseynames < 0)
            {
                retVal = false;
            }
            leagues = fifaDbFile.GetTableIndex(t_leagues);
            if (leagues < 0)
            {
                retVal = false;
            }
            players = fifaDbFile.GetTableIndex(t_players);
            if (players < 0)
            {
                retVal = false;
            }
            leagueteamlinks = fifaDbFile.GetTableIndex(t_leagueteamlinks);
            if (leagueteamlinks < 0)
            {
                retVal = false;
            }
            playerstats = fifaDbFile.GetTableIndex(t_playerstats);
            if (playerstats < 0)
            {
                retVal = false;
            }
            refereecountrylinks = fifaDbFile.GetTableIndex(t_refereecountrylinks);
            if (refereecountrylinks < 0)
            {
                retVal = false;
            }
            referees = fifaDbFile.GetTableIndex(t_referees);
            if (referees < 0)
            {
                retVal = false;
            }
            stadiums = fifaDbFile.GetTableIndex(t_stadiums);
            if (stadiums < 0)
            {
                retVal = false;
            }
            teamkits = fifaDbFile.GetTableIndex(t_teamkits);
            if (teamkits < 0)
            {
                retVal = false;
            }
            version = fifaDbFile.GetTableIndex(t_version);
            if (version < 0)
            {
                retVal = false;
            }
            // The only place historybookmatchobjectives is resolved. InitTIAsEURO08 looks up the
            // other four historybook tables but not this one.
            historybookmatchobjectives = fifaDbFile.GetTableIndex(t_historybookmatchobjectives);
            if (historybookmatchobjectives < 0)
            {
                retVal = false;
            }
            team_manager_history = fifaDbFile.GetTableIndex(t_team_manager_history);
            if (team_manager_history < 0)
            {
                retVal = false;
            }
            createteam_crests = fifaDbFile.GetTableIndex(t_createteam_crests);
            if (createteam_crests < 0)
            {
                retVal = false;
            }
            // wcobjectives is resolved here, ahead of the other wc tables that come later in the
            // method. InitTIAsEURO08 looks up the same four wc names.
            wcobjectives = fifaDbFile.GetTableIndex(t_wcobjectives);
            if (wcobjectives < 0)
            {
                retVal = false;
            }
            // rewards is looked up here without reward_types. This method is the only one of the
            // six that leaves reward_types unassigned.
            rewards = fifaDbFile.GetTableIndex(t_rewards);
            if (rewards < 0)
            {
                retVal = false;
            }
            createteam_transfers = fifaDbFile.GetTableIndex(t_createteam_transfers);
            if (createteam_transfers < 0)
            {
                retVal = false;
            }
            // pspquiz is resolved by this method only. A negative result here alone is enough to
            // make the method return false.
            pspquiz = fifaDbFile.GetTableIndex(t_pspquiz);
            if (pspquiz < 0)
            {
                retVal = false;
            }
            finalstadiums = fifaDbFile.GetTableIndex(t_finalstadiums);
            if (finalstadiums < 0)
            {
                retVal = false;
            }
            curves = fifaDbFile.GetTableIndex(t_curves);
            if (curves < 0)
            {
                retVal = false;
            }
            playerbios = fifaDbFile.GetTableIndex(t_playerbios);
            if (playerbios < 0)
            {
                retVal = false;
            }
            consumed_dog = fifaDbFile.GetTableIndex(t_consumed_dog);
            if (consumed_dog < 0)
            {
                retVal = false;
            }
            // snow_conditions is shared with InitTIAsEURO08 and appears in no FIFA-named list.
            snow_conditions = fifaDbFile.GetTableIndex(t_snow_conditions);
            if (snow_conditions < 0)
            {
                retVal = false;
            }
            // The four historybook lookups run back to back, each judged separately. If, say, only
            // historybookteamobjectives is not found, the other three still receive valid indexes
            // while the call returns false.
            historybookobjectives = fifaDbFile.GetTableIndex(t_historybookobjectives);
            if (historybookobjectives < 0)
            {
                retVal = false;
            }
            historybooktournamentobjectives = fifaDbFile.GetTableIndex(t_historybooktournamentobjectives);
            if (historybooktournamentobjectives < 0)
            {
                retVal = false;
            }
            historybookteamobjectives = fifaDbFile.GetTableIndex(t_historybookteamobjectives);
            if (historybookteamobjectives < 0)
            {
                retVal = false;
            }
            historybookseasonobjectives = fifaDbFile.GetTableIndex(t_historybookseasonobjectives);
            if (historybookseasonobjectives < 0)
            {
                retVal = false;
            }
            wcmatchobjectives = fifaDbFile.GetTableIndex(t_wcmatchobjectives);
            if (wcmatchobjectives < 0)
            {
                retVal = false;
            }
            wcscenarios = fifaDbFile.GetTableIndex(t_wcscenarios);
            if (wcscenarios < 0)
            {
                retVal = false;
            }
            wcplayergoals = fifaDbFile.GetTableIndex(t_wcplayergoals);
            if (wcplayergoals < 0)
            {
                retVal = false;
            }
            // balls and pitchwear are resolved only by this method and InitTIAsEURO08.
            balls = fifaDbFile.GetTableIndex(t_balls);
            if (balls < 0)
            {
                retVal = false;
            }
            pitchwear = fifaDbFile.GetTableIndex(t_pitchwear);
            if (pitchwear < 0)
            {
                retVal = false;
            }
            psp_state_info = fifaDbFile.GetTableIndex(t_psp_state_info);
            if (psp_state_info < 0)
            {
                retVal = false;
            }
            calculations = fifaDbFile.GetTableIndex(t_calculations);
            if (calculations < 0)
            {
                retVal = false;
            }
            cup_history = fifaDbFile.GetTableIndex(t_cup_history);
            if (cup_history < 0)
            {
                retVal = false;
            }
            team_manager = fifaDbFile.GetTableIndex(t_team_manager);
            if (team_manager < 0)
            {
                retVal = false;
            }
            international_ids = fifaDbFile.GetTableIndex(t_international_ids);
            if (international_ids < 0)
            {
                retVal = false;
            }
            team_lookup = fifaDbFile.GetTableIndex(t_team_lookup);
            if (team_lookup < 0)
            {
                retVal = false;
            }
            rtsg = fifaDbFile.GetTableIndex(t_rtsg);
            if (rtsg < 0)
            {
                retVal = false;
            }
            fixtures = fifaDbFile.GetTableIndex(t_fixtures);
            if (fixtures < 0)
            {
                retVal = false;
            }
            region_country_league = fifaDbFile.GetTableIndex(t_region_country_league);
            if (region_country_league < 0)
            {
                retVal = false;
            }
            team_country = fifaDbFile.GetTableIndex(t_team_country);
            if (team_country < 0)
            {
                retVal = false;
            }
            // teams is assigned near the end here. It is stored even if every earlier block
            // failed, so a false return never means that later fields were skipped.
            teams = fifaDbFile.GetTableIndex(t_teams);
            if (teams < 0)
            {
                retVal = false;
            }
            teamplayerlinks = fifaDbFile.GetTableIndex(t_teamplayerlinks);
            if (teamplayerlinks < 0)
            {
                retVal = false;
            }
            teamwrite = fifaDbFile.GetTableIndex(t_teamwrite);
            if (teamwrite < 0)
            {
                retVal = false;
            }
            dog = fifaDbFile.GetTableIndex(t_dog);
            if (dog < 0)
            {
                retVal = false;
            }
            // Returns the combined flag. Fields set only by FIFA-named methods, such as the
            // career_ indexes, are not part of this result and keep their previous values.
            return retVal;
        }
        /// <summary>
        /// Resolves the InitTIAsFIFA07 list without formations2 and tournamentvictories, and adds
        /// fieldpositionboundingboxes, career_training and the coop and completedtasksplayer
        /// tables. InitTIAsFIFA09 looks up all of these names too, plus four more.
        /// </summary>
        public static bool InitTIAsFIFA08(DbFile fifaDbFile)
        {
            bool retVal = true;
            teams = fifaDbFile.GetTableIndex(t_teams);
            if (teams < 0)
            {
                retVal = false;
            }
            refereecountrylinks = fifaDbFile.GetTableIndex(t_refereecountrylinks);
            if (refereecountrylinks < 0)
            {
                retVal = false;
            }
            teamplayerlinks = fifaDbFile.GetTableIndex(t_teamplayerlinks);
            if (teamplayerlinks < 0)
            {
                retVal = false;
            }
            jerseynames = fifaDbFile.GetTableIndex(t_jerseynames);
            if (jerseynames < 0)
            {
                retVal = false;
            }
            formations = fifaDbFile.GetTableIndex(t_formations);
            if (formations < 0)
            {
                retVal = false;
            }
            coloridtorgb = fifaDbFile.GetTableIndex(t_coloridtorgb);
            if (coloridtorgb < 0)
            {
                retVal = false;
            }
            playerstats = fifaDbFile.GetTableIndex(t_playerstats);
            if (playerstats < 0)
            {
                retVal = false;
            }
            historicrivalries = fifaDbFile.GetTableIndex(t_historicrivalries);
            if (historicrivalries < 0)
            {
                retVal = false;
            }
            referees = fifaDbFile.GetTableIndex(t_referees);
            if (referees < 0)
            {
                retVal = false;
            }
            stadiums = fifaDbFile.GetTableIndex(t_stadiums);
            if (stadiums < 0)
            {
                retVal = false;
            }
            teamkits = fifaDbFile.GetTableIndex(t_teamkits);
            if (teamkits < 0)
            {
                retVal = false;
            }
            version = fifaDbFile.GetTableIndex(t_version);
            if (version < 0)
            {
                retVal = false;
            }
            players = fifaDbFile.GetTableIndex(t_players);
            if (players < 0)
            {
                retVal = false;
            }
            leagueteamlinks = fifaDbFile.GetTableIndex(t_leagueteamlinks);
            if (leagueteamlinks < 0)
            {
                retVal = false;
            }
            dna = fifaDbFile.GetTableIndex(t_dna);
            if (dna < 0)
            {
                retVal = false;
            }
            leagues = fifaDbFile.GetTableIndex(t_leagues);
            if (leagues < 0)
            {
                retVal = false;
            }
            country = fifaDbFile.GetTableIndex(t_country);
            if (country < 0)
            {
                retVal = false;
            }
            teamwrite = fifaDbFile.GetTableIndex(t_teamwrite);
            if (teamwrite < 0)
            {
                retVal = false;
            }
            // fieldpositionboundingboxes is resolved here and also by InitTIAsEURO08,
            // InitTIAsFIFA09 and InitTIAsFIFA10. Of the six methods, only InitTIAsFIFA07 and
            // InitTIAsUCL07 skip it.
            fieldpositionboundingboxes = fifaDbFile.GetTableIndex(t_fieldpositionboundingboxes);
            if (fieldpositionboundingboxes < 0)
            {
                retVal = false;
            }
            challenges = fifaDbFile.GetTableIndex(t_challenges);
            if (challenges < 0)
            {
                retVal = false;
            }
            challenge_leagues = fifaDbFile.GetTableIndex(t_challenge_leagues);
            if (challenge_leagues < 0)
            {
                retVal = false;
            }
            challenge_regions = fifaDbFile.GetTableIndex(t_challenge_regions);
            if (challenge_regions < 0)
            {
                retVal = false;
            }
            rewards = fifaDbFile.GetTableIndex(t_rewards);
            if (rewards < 0)
            {
                retVal = false;
            }
            challenge_countries = fifaDbFile.GetTableIndex(t_challenge_countries);
            if (challenge_countries < 0)
            {
                retVal = false;
            }
            reward_types = fifaDbFile.GetTableIndex(t_reward_types);
            if (reward_types < 0)
            {
                retVal = false;
            }
            finalstadiums = fifaDbFile.GetTableIndex(t_finalstadiums);
            if (finalstadiums < 0)
            {
                retVal = false;
            }
            curves = fifaDbFile.GetTableIndex(t_curves);
            if (curves < 0)
            {
                retVal = false;
            }
            calculations = fifaDbFile.GetTableIndex(t_calculations);
            if (calculations < 0)
            {
                retVal = false;
            }
            // First of the coop lookups in this method. They are spread among the career_ blocks
            // rather than grouped, which has no effect since each writes a separate field.
            coopdeftasks = fifaDbFile.GetTableIndex(t_coopdeftasks);
            if (coopdeftasks < 0)
            {
                retVal = false;
            }
            playerbios = fifaDbFile.GetTableIndex(t_playerbios);
            if (playerbios < 0)
            {
                retVal = false;
            }
            career_loaned_list = fifaDbFile.GetTableIndex(t_career_loaned_list);
            if (career_loaned_list < 0)
            {
                retVal = false;
            }
            // career_training is looked up here and in both later FIFA-named methods, but not in
            // InitTIAsFIFA07.
            career_training = fifaDbFile.GetTableIndex(t_career_training);
            if (career_training < 0)
            {
                retVal = false;
            }
            career_user_offers = fifaDbFile.GetTableIndex(t_career_user_offers);
            if (career_user_offers < 0)
            {
                retVal = false;
            }
            career_internationals = fifaDbFile.GetTableIndex(t_career_internationals);
            if (career_internationals < 0)
            {
                retVal = false;
            }
            career_extra_user_team_info = fifaDbFile.GetTableIndex(t_career_extra_user_team_info);
            if (career_extra_user_team_info < 0)
            {
                retVal = false;
            }
            scout_position_costs = fifaDbFile.GetTableIndex(t_scout_position_costs);
            if (scout_position_costs < 0)
            {
                retVal = false;
            }
            scout_region_costs = fifaDbFile.GetTableIndex(t_scout_region_costs);
            if (scout_region_costs < 0)
            {
                retVal = false;
            }
            createteam_transfers = fifaDbFile.GetTableIndex(t_createteam_transfers);
            if (createteam_transfers < 0)
            {
                retVal = false;
            }
            dog = fifaDbFile.GetTableIndex(t_dog);
            if (dog < 0)
            {
                retVal = false;
            }
            career_shortlist = fifaDbFile.GetTableIndex(t_career_shortlist);
            if (career_shortlist < 0)
            {
                retVal = false;
            }
            coopmidtasks = fifaDbFile.GetTableIndex(t_coopmidtasks);
            if (coopmidtasks < 0)
            {
                retVal = false;
            }
            createteam_crests = fifaDbFile.GetTableIndex(t_createteam_crests);
            if (createteam_crests < 0)
            {
                retVal = false;
            }
            career_player_growth_xp = fifaDbFile.GetTableIndex(t_career_player_growth_xp);
            if (career_player_growth_xp < 0)
            {
                retVal = false;
            }
            career_overall_history = fifaDbFile.GetTableIndex(t_career_overall_history);
            if (career_overall_history < 0)
            {
                retVal = false;
            }
            coopplayerstats = fifaDbFile.GetTableIndex(t_coopplayerstats);
            if (coopplayerstats < 0)
            {
                retVal = false;
            }
            international_ids = fifaDbFile.GetTableIndex(t_international_ids);
            if (international_ids < 0)
            {
                retVal = false;
            }
            
            career_cpu_offers = fifaDbFile.GetTableIndex(t_career_cpu_offers);
            if (career_cpu_offers < 0)
            {
                retVal = false;
            }
            upgrade_costs = fifaDbFile.GetTableIndex(t_upgrade_costs);
            if (upgrade_costs < 0)
            {
                retVal = false;
            }
            team_manager = fifaDbFile.GetTableIndex(t_team_manager);
            if (team_manager < 0)
            {
                retVal = false;
            }
            
            coopplayers = fifaDbFile.GetTableIndex(t_coopplayers);
            if (coopplayers < 0)
            {
                retVal = false;
            }
            career_expectations = fifaDbFile.GetTableIndex(t_career_expectations);
            if (career_expectations < 0)
            {
                retVal = false;
            }
            career_sponsor_tuning = fifaDbFile.GetTableIndex(t_career_sponsor_tuning);
            if (career_sponsor_tuning < 0)
            {
                retVal = false;
            }
            career_scouted_players = fifaDbFile.GetTableIndex(t_career_scouted_players);
            if (career_scouted_players < 0)
            {
                retVal = false;
            }
            // The completedtasksplayer lookups run in the order 2, 1, 3, 4, interleaved with other
            // tables. Each is matched by its own name string, so the sequence does not affect
            // which index lands in which field.
            completedtasksplayer2 = fifaDbFile.GetTableIndex(t_completedtasksplayer2);
            if (completedtasksplayer2 < 0)
            {
                retVal = false;
            }
            career_players_grown_attributes = fifaDbFile.GetTableIndex(t_career_players_grown_attributes);
            if (career_players_grown_attributes < 0)
            {
                retVal = false;
            }
            completedtasksplayer1 = fifaDbFile.GetTableIndex(t_completedtasksplayer1);
            if (completedtasksplayer1 < 0)
            {
                retVal = false;
            }
            coopteamtasks = fifaDbFile.GetTableIndex(t_coopteamtasks);
            if (coopteamtasks < 0)
            {
                retVal = false;
            }
            coopatttasks = fifaDbFile.GetTableIndex(t_coopatttasks);
            if (coopatttasks < 0)
            {
                retVal = false;
            }
            // coopseason closes the run of coop task tables. If it is not found, only this field
            // goes negative, and the method continues to the career_cpu_approaches lookup.
            coopseason = fifaDbFile.GetTableIndex(t_coopseason);
            if (coopseason < 0)
            {
                retVal = false;
            }
            career_cpu_approaches = fifaDbFile.GetTableIndex(t_career_cpu_approaches);
            if (career_cpu_approaches < 0)
            {
                retVal = false;
            }
            completedtasksplayer3 = fifaDbFile.GetTableIndex(t_completedtasksplayer3);
            if (completedtasksplayer3 < 0)
            {
                retVal = false;
            }
            team_manager_history = fifaDbFile.GetTableIndex(t_team_manager_history);
            if (team_manager_history < 0)
            {
                retVal = false;
            }
            completedtasksplayer4 = fifaDbFile.GetTableIndex(t_completedtasksplayer4);
            if (completedtasksplayer4 < 0)
            {
                retVal = false;
            }
            career_user_sales = fifaDbFile.GetTableIndex(t_career_user_sales);
            if (career_user_sales < 0)
            {
                retVal = false;
            }
            career_sponsor_info = fifaDbFile.GetTableIndex(t_career_sponsor_info);
            if (career_sponsor_info < 0)
            {
                retVal = false;
            }
            career_expectation_tuning = fifaDbFile.GetTableIndex(t_career_expectation_tuning);
            if (career_expectation_tuning < 0)
            {
                retVal = false;
            }
            // coopmatch is the last coop lookup in this method. After it, the remaining blocks
            // resolve career_ tables and the shared tail of five tables.
            coopmatch = fifaDbFile.GetTableIndex(t_coopmatch);
            if (coopmatch < 0)
            {
                retVal = false;
            }
            career_transfer_list = fifaDbFile.GetTableIndex(t_career_transfer_list);
            if (career_transfer_list < 0)
            {
                retVal = false;
            }
            career_sponsors = fifaDbFile.GetTableIndex(t_career_sponsors);
            if (career_sponsors < 0)
            {
                retVal = false;
            }
            psp_state_info = fifaDbFile.GetTableIndex(t_psp_state_info);
            if (psp_state_info < 0)
            {
                retVal = false;
            }
            career_team_prestige = fifaDbFile.GetTableIndex(t_career_team_prestige);
            if (career_team_prestige < 0)
            {
                retVal = false;
            }
            cup_history = fifaDbFile.GetTableIndex(t_cup_history);
            if (cup_history < 0)
            {
                retVal = false;
            }
            consumed_dog = fifaDbFile.GetTableIndex(t_consumed_dog);
            if (consumed_dog < 0)
            {
                retVal = false;
            }
            career_youth_accademy = fifaDbFile.GetTableIndex(t_career_youth_accademy);
            if (career_youth_accademy < 0)
            {
                retVal = false;
            }
            team_lookup = fifaDbFile.GetTableIndex(t_team_lookup);
            if (team_lookup < 0)
            {
                retVal = false;
            }
            rtsg = fifaDbFile.GetTableIndex(t_rtsg);
            if (rtsg < 0)
            {
                retVal = false;
            }
            fixtures = fifaDbFile.GetTableIndex(t_fixtures);
            if (fixtures < 0)
            {
                retVal = false;
            }
            region_country_league = fifaDbFile.GetTableIndex(t_region_country_league);
            if (region_country_league < 0)
            {
                retVal = false;
            }
            team_country = fifaDbFile.GetTableIndex(t_team_country);
            if (team_country < 0)
            {
                retVal = false;
            }


            
            // true only if all lookups listed above, from teams through team_country, returned
            // non-negative values.
            return retVal;
        }
        /// <summary>
        /// Resolves a list that has no career_, challenge_, coop or completedtasksplayer tables. It
        /// includes the only lookups of managers, headlines, the sticker tables and the euro
        /// tables, plus weather and kitclash, which InitTIAsFIFA10 also resolves.
        /// </summary>
        public static bool InitTIAsEURO08(DbFile fifaDbFile)
        {
            // Starts at true. Any of the following blocks can clear it, and nothing sets it back.
            bool retVal = true;

            coloridtorgb = fifaDbFile.GetTableIndex(t_coloridtorgb);
            if (coloridtorgb < 0)
            {
                retVal = false;
            }
            country = fifaDbFile.GetTableIndex(t_country);
            if (country < 0)
            {
                retVal = false;
            }
            dna = fifaDbFile.GetTableIndex(t_dna);
            if (dna < 0)
            {
                retVal = false;
            }
            // fieldpositionboundingboxes appears here as well as in the three FIFA-named methods
            // that follow InitTIAsFIFA07. This makes InitTIAsEURO08 the only non-FIFA-named method
            // to set it.
            fieldpositionboundingboxes = fifaDbFile.GetTableIndex(t_fieldpositionboundingboxes);
            if (fieldpositionboundingboxes < 0)
            {
                retVal = false;
            }
            formations = fifaDbFile.GetTableIndex(t_formations);
            if (formations < 0)
            {
                retVal = false;
            }
            historicrivalries = fifaDbFile.GetTableIndex(t_historicrivalries);
            if (historicrivalries < 0)
            {
                retVal = false;
            }
            jerseynames = fifaDbFile.GetTableIndex(t_jerseynames);
            if (jerseynames < 0)
            {
                retVal = false;
            }
            leagues = fifaDbFile.GetTableIndex(t_leagues);
            if (leagues < 0)
            {
                retVal = false;
            }
            leagueteamlinks = fifaDbFile.GetTableIndex(t_leagueteamlinks);
            if (leagueteamlinks < 0)
            {
                retVal = false;
            }
            // managers is resolved by this method only. Readers of TI.managers after any other
            // Init call see an old value or 0.
            managers = fifaDbFile.GetTableIndex(t_managers);
            if (managers < 0)
            {
                retVal = false;
            }
            players = fifaDbFile.GetTableIndex(t_players);
            if (players < 0)
            {
                retVal = false;
            }
            playerstats = fifaDbFile.GetTableIndex(t_playerstats);
            if (playerstats < 0)
            {
                retVal = false;
            }
            refereecountrylinks = fifaDbFile.GetTableIndex(t_refereecountrylinks);
            if (refereecountrylinks < 0)
            {
                retVal = false;
            }
            referees = fifaDbFile.GetTableIndex(t_referees);
            if (referees < 0)
            {
                retVal = false;
            }
            stadiums = fifaDbFile.GetTableIndex(t_stadiums);
            if (stadiums < 0)
            {
                retVal = false;
            }
            teamkits = fifaDbFile.GetTableIndex(t_teamkits);
            if (teamkits < 0)
            {
                retVal = false;
            }
            teamplayerlinks = fifaDbFile.GetTableIndex(t_teamplayerlinks);
            if (teamplayerlinks < 0)
            {
                retVal = false;
            }
            teams = fifaDbFile.GetTableIndex(t_teams);
            if (teams < 0)
            {
                retVal = false;
            }
            teamwrite = fifaDbFile.GetTableIndex(t_teamwrite);
            if (teamwrite < 0)
            {
                retVal = false;
            }
            version = fifaDbFile.GetTableIndex(t_version);
            if (version < 0)
            {
                retVal = false;
            }
            finalstadiums = fifaDbFile.GetTableIndex(t_finalstadiums);
            if (finalstadiums < 0)
            {
                retVal = false;
            }
            // headlines is likewise exclusive to this method.
            headlines = fifaDbFile.GetTableIndex(t_headlines);
            if (headlines < 0)
            {
                retVal = false;
            }
            curves = fifaDbFile.GetTableIndex(t_curves);
            if (curves < 0)
            {
                retVal = false;
            }
            balls = fifaDbFile.GetTableIndex(t_balls);
            if (balls < 0)
            {
                retVal = false;
            }
            // The four wc lookups match those in InitTIAsUCL07, but here they run in the order
            // match objectives, scenarios, player goals, objectives. Because each field is
            // independent, the stored values would be the same in any order.
            wcmatchobjectives = fifaDbFile.GetTableIndex(t_wcmatchobjectives);
            if (wcmatchobjectives < 0)
            {
                retVal = false;
            }
            wcscenarios = fifaDbFile.GetTableIndex(t_wcscenarios);
            if (wcscenarios < 0)
            {
                retVal = false;
            }
            wcplayergoals = fifaDbFile.GetTableIndex(t_wcplayergoals);
            if (wcplayergoals < 0)
            {
                retVal = false;
            }
            wcobjectives = fifaDbFile.GetTableIndex(t_wcobjectives);
            if (wcobjectives < 0)
            {
                retVal = false;
            }
            pitchwear = fifaDbFile.GetTableIndex(t_pitchwear);
            if (pitchwear < 0)
            {
                retVal = false;
            }
            // Resolves four historybook tables but not historybookmatchobjectives. After this call
            // that field still holds an earlier InitTIAsUCL07 result or 0.
            historybookobjectives = fifaDbFile.GetTableIndex(t_historybookobjectives);
            if (historybookobjectives < 0)
            {
                retVal = false;
            }
            historybooktournamentobjectives = fifaDbFile.GetTableIndex(t_historybooktournamentobjectives);
            if (historybooktournamentobjectives < 0)
            {
                retVal = false;
            }
            historybookteamobjectives = fifaDbFile.GetTableIndex(t_historybookteamobjectives);
            if (historybookteamobjectives < 0)
            {
                retVal = false;
            }
            historybookseasonobjectives = fifaDbFile.GetTableIndex(t_historybookseasonobjectives);
            if (historybookseasonobjectives < 0)
            {
                retVal = false;
            }
            createteam_transfers = fifaDbFile.GetTableIndex(t_createteam_transfers);
            if (createteam_transfers < 0)
            {
                retVal = false;
            }
            dog = fifaDbFile.GetTableIndex(t_dog);
            if (dog < 0)
            {
                retVal = false;
            }
            playerbios = fifaDbFile.GetTableIndex(t_playerbios);
            if (playerbios < 0)
            {
                retVal = false;
            }
            international_ids = fifaDbFile.GetTableIndex(t_international_ids);
            if (international_ids < 0)
            {
                retVal = false;
            }
            // stickerpages and stickers are looked up only here.
            stickerpages = fifaDbFile.GetTableIndex(t_stickerpages);
            if (stickerpages < 0)
            {
                retVal = false;
            }
            stickers = fifaDbFile.GetTableIndex(t_stickers);
            if (stickers < 0)
            {
                retVal = false;
            }
            team_manager = fifaDbFile.GetTableIndex(t_team_manager);
            if (team_manager < 0)
            {
                retVal = false;
            }
            // The five euro lookups are exclusive to this method. A negative result for any one of
            // them makes the whole call return false, even if every shared table was found.
            europrestige = fifaDbFile.GetTableIndex(t_europrestige);
            if (europrestige < 0)
            {
                retVal = false;
            }
            eurounlock = fifaDbFile.GetTableIndex(t_eurounlock);
            if (eurounlock < 0)
            {
                retVal = false;
            }
            eurocities = fifaDbFile.GetTableIndex(t_eurocities);
            if (eurocities < 0)
            {
                retVal = false;
            }
            euroregion = fifaDbFile.GetTableIndex(t_euroregion);
            if (euroregion < 0)
            {
                retVal = false;
            }
            eurocampaign = fifaDbFile.GetTableIndex(t_eurocampaign);
            if (eurocampaign < 0)
            {
                retVal = false;
            }

            // rewards and reward_types are resolved, but none of the challenge_ tables are. Those
            // four fields keep their previous values after this call.
            rewards = fifaDbFile.GetTableIndex(t_rewards);
            if (rewards < 0)
            {
                retVal = false;
            }
            reward_types = fifaDbFile.GetTableIndex(t_reward_types);
            if (reward_types < 0)
            {
                retVal = false;
            }
            calculations = fifaDbFile.GetTableIndex(t_calculations);
            if (calculations < 0)
            {
                retVal = false;
            }
            snow_conditions = fifaDbFile.GetTableIndex(t_snow_conditions);
            if (snow_conditions < 0)
            {
                retVal = false;
            }
            // weather is resolved here and by InitTIAsFIFA10, and by no other Init method.
            weather = fifaDbFile.GetTableIndex(t_weather);
            if (weather < 0)
            {
                retVal = false;
            }
            createteam_crests = fifaDbFile.GetTableIndex(t_createteam_crests);
            if (createteam_crests < 0)
            {
                retVal = false;
            }
            // kitclash follows the same rule as weather: it is set only by this method and
            // InitTIAsFIFA10.
            kitclash = fifaDbFile.GetTableIndex(t_kitclash);
            if (kitclash < 0)
            {
                retVal = false;
            }

            psp_state_info = fifaDbFile.GetTableIndex(t_psp_state_info);
            if (psp_state_info < 0)
            {
                retVal = false;
            }
            cup_history = fifaDbFile.GetTableIndex(t_cup_history);
            if (cup_history < 0)
            {
                retVal = false;
            }
            consumed_dog = fifaDbFile.GetTableIndex(t_consumed_dog);
            if (consumed_dog < 0)
            {
                retVal = false;
            }
            team_lookup = fifaDbFile.GetTableIndex(t_team_lookup);
            if (team_lookup < 0)
            {
                retVal = false;
            }
            rtsg = fifaDbFile.GetTableIndex(t_rtsg);
            if (rtsg < 0)
            {
                retVal = false;
            }
            fixtures = fifaDbFile.GetTableIndex(t_fixtures);
            if (fixtures < 0)
            {
                retVal = false;
            }
            region_country_league = fifaDbFile.GetTableIndex(t_region_country_league);
            if (region_country_league < 0)
            {
                retVal = false;
            }
            team_country = fifaDbFile.GetTableIndex(t_team_country);
            if (team_country < 0)
            {
                retVal = false;
            }
            // team_manager_history is the last lookup here. It comes after the shared tail of five
            // tables rather than before it as in the FIFA-named methods, which makes no difference
            // to the stored indexes.
            team_manager_history = fifaDbFile.GetTableIndex(t_team_manager_history);
            if (team_manager_history < 0)
            {
                retVal = false;
            }
            // Returns false if any of this method's lookups, including the euro, sticker and wc
            // tables, came back negative.
            return retVal;
        }
        /// <summary>
        /// Resolves every name that InitTIAsFIFA08 does, plus teamsummary, leaguesummary,
        /// career_friendlies and playerform. InitTIAsFIFA10 repeats this whole list and extends it
        /// further.
        /// </summary>
        public static bool InitTIAsFIFA09(DbFile fifaDbFile)
        {
            // The flag works as in every Init method: all blocks run, and one negative result is
            // enough for a false return.
            bool retVal = true;
            teams = fifaDbFile.GetTableIndex(t_teams);
            if (teams < 0)
            {
                retVal = false;
            }
            refereecountrylinks = fifaDbFile.GetTableIndex(t_refereecountrylinks);
            if (refereecountrylinks < 0)
            {
                retVal = false;
            }
            teamplayerlinks = fifaDbFile.GetTableIndex(t_teamplayerlinks);
            if (teamplayerlinks < 0)
            {
                retVal = false;
            }
            jerseynames = fifaDbFile.GetTableIndex(t_jerseynames);
            if (jerseynames < 0)
            {
                retVal = false;
            }
            formations = fifaDbFile.GetTableIndex(t_formations);
            if (formations < 0)
            {
                retVal = false;
            }
            coloridtorgb = fifaDbFile.GetTableIndex(t_coloridtorgb);
            if (coloridtorgb < 0)
            {
                retVal = false;
            }
            // teamsummary is resolved here and in InitTIAsFIFA10 only. It is placed between
            // coloridtorgb and playerstats, but placement does not change the stored index.
            teamsummary = fifaDbFile.GetTableIndex(t_teamsummary);
            if (teamsummary < 0)
            {
                retVal = false;
            }
            playerstats = fifaDbFile.GetTableIndex(t_playerstats);
            if (playerstats < 0)
            {
                retVal = false;
            }
            historicrivalries = fifaDbFile.GetTableIndex(t_historicrivalries);
            if (historicrivalries < 0)
            {
                retVal = false;
            }
            referees = fifaDbFile.GetTableIndex(t_referees);
            if (referees < 0)
            {
                retVal = false;
            }
            stadiums = fifaDbFile.GetTableIndex(t_stadiums);
            if (stadiums < 0)
            {
                retVal = false;
            }
            teamkits = fifaDbFile.GetTableIndex(t_teamkits);
            if (teamkits < 0)
            {
                retVal = false;
            }
            version = fifaDbFile.GetTableIndex(t_version);
            if (version < 0)
            {
                retVal = false;
            }
            players = fifaDbFile.GetTableIndex(t_players);
            if (players < 0)
            {
                retVal = false;
            }
            leagueteamlinks = fifaDbFile.GetTableIndex(t_leagueteamlinks);
            if (leagueteamlinks < 0)
            {
                retVal = false;
            }
            dna = fifaDbFile.GetTableIndex(t_dna);
            if (dna < 0)
            {
                retVal = false;
            }
            leagues = fifaDbFile.GetTableIndex(t_leagues);
            if (leagues < 0)
            {
                retVal = false;
            }
            country = fifaDbFile.GetTableIndex(t_country);
            if (country < 0)
            {
                retVal = false;
            }
            // leaguesummary, like teamsummary, is absent from the first four methods' lists. If
            // the table is not found here, the field keeps the negative result and the method
            // reports false.
            leaguesummary = fifaDbFile.GetTableIndex(t_leaguesummary);
            if (leaguesummary < 0)
            {
                retVal = false;
            }
            teamwrite = fifaDbFile.GetTableIndex(t_teamwrite);
            if (teamwrite < 0)
            {
                retVal = false;
            }
            fieldpositionboundingboxes = fifaDbFile.GetTableIndex(t_fieldpositionboundingboxes);
            if (fieldpositionboundingboxes < 0)
            {
                retVal = false;
            }
            challenges = fifaDbFile.GetTableIndex(t_challenges);
            if (challenges < 0)
            {
                retVal = false;
            }
            challenge_leagues = fifaDbFile.GetTableIndex(t_challenge_leagues);
            if (challenge_leagues < 0)
            {
                retVal = false;
            }
            challenge_regions = fifaDbFile.GetTableIndex(t_challenge_regions);
            if (challenge_regions < 0)
            {
                retVal = false;
            }
            rewards = fifaDbFile.GetTableIndex(t_rewards);
            if (rewards < 0)
            {
                retVal = false;
            }
            challenge_countries = fifaDbFile.GetTableIndex(t_challenge_countries);
            if (challenge_countries < 0)
            {
                retVal = false;
            }
            reward_types = fifaDbFile.GetTableIndex(t_reward_types);
            if (reward_types < 0)
            {
                retVal = false;
            }
            finalstadiums = fifaDbFile.GetTableIndex(t_finalstadiums);
            if (finalstadiums < 0)
            {
                retVal = false;
            }
            curves = fifaDbFile.GetTableIndex(t_curves);
            if (curves < 0)
            {
                retVal = false;
            }
            calculations = fifaDbFile.GetTableIndex(t_calculations);
            if (calculations < 0)
            {
                retVal = false;
            }
            coopdeftasks = fifaDbFile.GetTableIndex(t_coopdeftasks);
            if (coopdeftasks < 0)
            {
                retVal = false;
            }
            playerbios = fifaDbFile.GetTableIndex(t_playerbios);
            if (playerbios < 0)
            {
                retVal = false;
            }
            career_loaned_list = fifaDbFile.GetTableIndex(t_career_loaned_list);
            if (career_loaned_list < 0)
            {
                retVal = false;
            }
            // coopseason is looked up earlier here than in InitTIAsFIFA08, which places it just
            // before career_training. Each block still writes only its own field.
            coopseason = fifaDbFile.GetTableIndex(t_coopseason);
            if (coopseason < 0)
            {
                retVal = false;
            }
            career_training = fifaDbFile.GetTableIndex(t_career_training);
            if (career_training < 0)
            {
                retVal = false;
            }
            career_user_offers = fifaDbFile.GetTableIndex(t_career_user_offers);
            if (career_user_offers < 0)
            {
                retVal = false;
            }
            career_internationals = fifaDbFile.GetTableIndex(t_career_internationals);
            if (career_internationals < 0)
            {
                retVal = false;
            }
            career_extra_user_team_info = fifaDbFile.GetTableIndex(t_career_extra_user_team_info);
            if (career_extra_user_team_info < 0)
            {
                retVal = false;
            }
            scout_position_costs = fifaDbFile.GetTableIndex(t_scout_position_costs);
            if (scout_position_costs < 0)
            {
                retVal = false;
            }
            createteam_transfers = fifaDbFile.GetTableIndex(t_createteam_transfers);
            if (createteam_transfers < 0)
            {
                retVal = false;
            }
            dog = fifaDbFile.GetTableIndex(t_dog);
            if (dog < 0)
            {
                retVal = false;
            }
            career_shortlist = fifaDbFile.GetTableIndex(t_career_shortlist);
            if (career_shortlist < 0)
            {
                retVal = false;
            }
            coopmidtasks = fifaDbFile.GetTableIndex(t_coopmidtasks);
            if (coopmidtasks < 0)
            {
                retVal = false;
            }
            createteam_crests = fifaDbFile.GetTableIndex(t_createteam_crests);
            if (createteam_crests < 0)
            {
                retVal = false;
            }
            career_player_growth_xp = fifaDbFile.GetTableIndex(t_career_player_growth_xp);
            if (career_player_growth_xp < 0)
            {
                retVal = false;
            }
            career_overall_history = fifaDbFile.GetTableIndex(t_career_overall_history);
            if (career_overall_history < 0)
            {
                retVal = false;
            }
            coopplayerstats = fifaDbFile.GetTableIndex(t_coopplayerstats);
            if (coopplayerstats < 0)
            {
                retVal = false;
            }
            // career_friendlies first appears in this method's list and is repeated in
            // InitTIAsFIFA10.
            career_friendlies = fifaDbFile.GetTableIndex(t_career_friendlies);
            if (career_friendlies < 0)
            {
                retVal = false;
            }
            upgrade_costs = fifaDbFile.GetTableIndex(t_upgrade_costs);
            if (upgrade_costs < 0)
            {
                retVal = false;
            }
            career_cpu_offers = fifaDbFile.GetTableIndex(t_career_cpu_offers);
            if (career_cpu_offers < 0)
            {
                retVal = false;
            }
            international_ids = fifaDbFile.GetTableIndex(t_international_ids);
            if (international_ids < 0)
            {
                retVal = false;
            }
            coopplayers = fifaDbFile.GetTableIndex(t_coopplayers);
            if (coopplayers < 0)
            {
                retVal = false;
            }
            career_expectations = fifaDbFile.GetTableIndex(t_career_expectations);
            if (career_expectations < 0)
            {
                retVal = false;
            }
            career_sponsor_tuning = fifaDbFile.GetTableIndex(t_career_sponsor_tuning);
            if (career_sponsor_tuning < 0)
            {
                retVal = false;
            }
            career_scouted_players = fifaDbFile.GetTableIndex(t_career_scouted_players);
            if (career_scouted_players < 0)
            {
                retVal = false;
            }
            completedtasksplayer2 = fifaDbFile.GetTableIndex(t_completedtasksplayer2);
            if (completedtasksplayer2 < 0)
            {
                retVal = false;
            }
            career_players_grown_attributes = fifaDbFile.GetTableIndex(t_career_players_grown_attributes);
            if (career_players_grown_attributes < 0)
            {
                retVal = false;
            }
            completedtasksplayer1 = fifaDbFile.GetTableIndex(t_completedtasksplayer1);
            if (completedtasksplayer1 < 0)
            {
                retVal = false;
            }
            coopteamtasks = fifaDbFile.GetTableIndex(t_coopteamtasks);
            if (coopteamtasks < 0)
            {
                retVal = false;
            }
            coopatttasks = fifaDbFile.GetTableIndex(t_coopatttasks);
            if (coopatttasks < 0)
            {
                retVal = false;
            }
            // playerform is resolved only by this method and InitTIAsFIFA10. It sits between the
            // coop task lookups and career_cpu_approaches.
            playerform = fifaDbFile.GetTableIndex(t_playerform);
            if (playerform < 0)
            {
                retVal = false;
            }
            career_cpu_approaches = fifaDbFile.GetTableIndex(t_career_cpu_approaches);
            if (career_cpu_approaches < 0)
            {
                retVal = false;
            }
            completedtasksplayer3 = fifaDbFile.GetTableIndex(t_completedtasksplayer3);
            if (completedtasksplayer3 < 0)
            {
                retVal = false;
            }
            team_manager_history = fifaDbFile.GetTableIndex(t_team_manager_history);
            if (team_manager_history < 0)
            {
                retVal = false;
            }
            completedtasksplayer4 = fifaDbFile.GetTableIndex(t_completedtasksplayer4);
            if (completedtasksplayer4 < 0)
            {
                retVal = false;
            }
            career_user_sales = fifaDbFile.GetTableIndex(t_career_user_sales);
            if (career_user_sales < 0)
            {
                retVal = false;
            }
            career_sponsor_info = fifaDbFile.GetTableIndex(t_career_sponsor_info);
            if (career_sponsor_info < 0)
            {
                retVal = false;
            }
            team_manager = fifaDbFile.GetTableIndex(t_team_manager);
            if (team_manager < 0)
            {
                retVal = false;
            }
            career_expectation_tuning = fifaDbFile.GetTableIndex(t_career_expectation_tuning);
            if (career_expectation_tuning < 0)
            {
                retVal = false;
            }
            coopmatch = fifaDbFile.GetTableIndex(t_coopmatch);
            if (coopmatch < 0)
            {
                retVal = false;
            }
            career_transfer_list = fifaDbFile.GetTableIndex(t_career_transfer_list);
            if (career_transfer_list < 0)
            {
                retVal = false;
            }
            career_sponsors = fifaDbFile.GetTableIndex(t_career_sponsors);
            if (career_sponsors < 0)
            {
                retVal = false;
            }
            career_team_prestige = fifaDbFile.GetTableIndex(t_career_team_prestige);
            if (career_team_prestige < 0)
            {
                retVal = false;
            }
            scout_region_costs = fifaDbFile.GetTableIndex(t_scout_region_costs);
            if (scout_region_costs < 0)
            {
                retVal = false;
            }
            cup_history = fifaDbFile.GetTableIndex(t_cup_history);
            if (cup_history < 0)
            {
                retVal = false;
            }
            consumed_dog = fifaDbFile.GetTableIndex(t_consumed_dog);
            if (consumed_dog < 0)
            {
                retVal = false;
            }
            psp_state_info = fifaDbFile.GetTableIndex(t_psp_state_info);
            if (psp_state_info < 0)
            {
                retVal = false;
            }
            career_youth_accademy = fifaDbFile.GetTableIndex(t_career_youth_accademy);
            if (career_youth_accademy < 0)
            {
                retVal = false;
            }
            team_lookup = fifaDbFile.GetTableIndex(t_team_lookup);
            if (team_lookup < 0)
            {
                retVal = false;
            }
            rtsg = fifaDbFile.GetTableIndex(t_rtsg);
            if (rtsg < 0)
            {
                retVal = false;
            }
            fixtures = fifaDbFile.GetTableIndex(t_fixtures);
            if (fixtures < 0)
            {
                retVal = false;
            }
            region_country_league = fifaDbFile.GetTableIndex(t_region_country_league);
            if (region_country_league < 0)
            {
                retVal = false;
            }
            team_country = fifaDbFile.GetTableIndex(t_team_country);
            if (team_country < 0)
            {
                retVal = false;
            }
            // true means every name in this list was found. The fields that only InitTIAsFIFA10
            // resolves, such as stadiumgeo, are untouched by this call.
            return retVal;
        }
        /// <summary>
        /// Resolves the InitTIAsFIFA09 list in the same order, then adds retirednationals,
        /// stadiumgeo, tournament_schedule, international_players, tactic_override, weather and
        /// kitclash. The first five of these are resolved by no other method.
        /// </summary>
        public static bool InitTIAsFIFA10(DbFile fifaDbFile)
        {
            // Same flag rule: each extra lookup at the end can only turn the result false, so this
            // method can fail on tables that InitTIAsFIFA09 never checks.
            bool retVal = true;
            teams = fifaDbFile.GetTableIndex(t_teams);
            if (teams < 0)
            {
                retVal = false;
            }
            refereecountrylinks = fifaDbFile.GetTableIndex(t_refereecountrylinks);
            if (refereecountrylinks < 0)
            {
                retVal = false;
            }
            teamplayerlinks = fifaDbFile.GetTableIndex(t_teamplayerlinks);
            if (teamplayerlinks < 0)
            {
                retVal = false;
            }
            jerseynames = fifaDbFile.GetTableIndex(t_jerseynames);
            if (jerseynames < 0)
            {
                retVal = false;
            }
            formations = fifaDbFile.GetTableIndex(t_formations);
            if (formations < 0)
            {
                retVal = false;
            }
            coloridtorgb = fifaDbFile.GetTableIndex(t_coloridtorgb);
            if (coloridtorgb < 0)
            {
                retVal = false;
            }
            // teamsummary is resolved exactly as in InitTIAsFIFA09.
            teamsummary = fifaDbFile.GetTableIndex(t_teamsummary);
            if (teamsummary < 0)
            {
                retVal = false;
            }
            playerstats = fifaDbFile.GetTableIndex(t_playerstats);
            if (playerstats < 0)
            {
                retVal = false;
            }
            historicrivalries = fifaDbFile.GetTableIndex(t_historicrivalries);
            if (historicrivalries < 0)
            {
                retVal = false;
            }
            referees = fifaDbFile.GetTableIndex(t_referees);
            if (referees < 0)
            {
                retVal = false;
            }
            stadiums = fifaDbFile.GetTableIndex(t_stadiums);
            if (stadiums < 0)
            {
                retVal = false;
            }
            teamkits = fifaDbFile.GetTableIndex(t_teamkits);
            if (teamkits < 0)
            {
                retVal = false;
            }
            version = fifaDbFile.GetTableIndex(t_version);
            if (version < 0)
            {
                retVal = false;
            }
            players = fifaDbFile.GetTableIndex(t_players);
            if (players < 0)
            {
                retVal = false;
            }
            leagueteamlinks = fifaDbFile.GetTableIndex(t_leagueteamlinks);
            if (leagueteamlinks < 0)
            {
                retVal = false;
            }
            dna = fifaDbFile.GetTableIndex(t_dna);
            if (dna < 0)
            {
                retVal = false;
            }
            leagues = fifaDbFile.GetTableIndex(t_leagues);
            if (leagues < 0)
            {
                retVal = false;
            }
            country = fifaDbFile.GetTableIndex(t_country);
            if (country < 0)
            {
                retVal = false;
            }
            // leaguesummary is looked up here as well. The two FIFA-named methods that set it are
            // the last two in the class.
            leaguesummary = fifaDbFile.GetTableIndex(t_leaguesummary);
            if (leaguesummary < 0)
            {
                retVal = false;
            }
            teamwrite = fifaDbFile.GetTableIndex(t_teamwrite);
            if (teamwrite < 0)
            {
                retVal = false;
            }
            fieldpositionboundingboxes = fifaDbFile.GetTableIndex(t_fieldpositionboundingboxes);
            if (fieldpositionboundingboxes < 0)
            {
                retVal = false;
            }
            challenges = fifaDbFile.GetTableIndex(t_challenges);
            if (challenges < 0)
            {
                retVal = false;
            }
            challenge_leagues = fifaDbFile.GetTableIndex(t_challenge_leagues);
            if (challenge_leagues < 0)
            {
                retVal = false;
            }
            challenge_regions = fifaDbFile.GetTableIndex(t_challenge_regions);
            if (challenge_regions < 0)
            {
                retVal = false;
            }
            rewards = fifaDbFile.GetTableIndex(t_rewards);
            if (rewards < 0)
            {
                retVal = false;
            }
            challenge_countries = fifaDbFile.GetTableIndex(t_challenge_countries);
            if (challenge_countries < 0)
            {
                retVal = false;
            }
            reward_types = fifaDbFile.GetTableIndex(t_reward_types);
            if (reward_types < 0)
            {
                retVal = false;
            }
            finalstadiums = fifaDbFile.GetTableIndex(t_finalstadiums);
            if (finalstadiums < 0)
            {
                retVal = false;
            }
            curves = fifaDbFile.GetTableIndex(t_curves);
            if (curves < 0)
            {
                retVal = false;
            }
            calculations = fifaDbFile.GetTableIndex(t_calculations);
            if (calculations < 0)
            {
                retVal = false;
            }
            coopdeftasks = fifaDbFile.GetTableIndex(t_coopdeftasks);
            if (coopdeftasks < 0)
            {
                retVal = false;
            }
            playerbios = fifaDbFile.GetTableIndex(t_playerbios);
            if (playerbios < 0)
            {
                retVal = false;
            }
            career_loaned_list = fifaDbFile.GetTableIndex(t_career_loaned_list);
            if (career_loaned_list < 0)
            {
                retVal = false;
            }
            coopseason = fifaDbFile.GetTableIndex(t_coopseason);
            if (coopseason < 0)
            {
                retVal = false;
            }
            career_training = fifaDbFile.GetTableIndex(t_career_training);
            if (career_training < 0)
            {
                retVal = false;
            }
            career_user_offers = fifaDbFile.GetTableIndex(t_career_user_offers);
            if (career_user_offers < 0)
            {
                retVal = false;
            }
            career_internationals = fifaDbFile.GetTableIndex(t_career_internationals);
            if (career_internationals < 0)
            {
                retVal = false;
            }
            career_extra_user_team_info = fifaDbFile.GetTableIndex(t_career_extra_user_team_info);
            if (career_extra_user_team_info < 0)
            {
                retVal = false;
            }
            scout_position_costs = fifaDbFile.GetTableIndex(t_scout_position_costs);
            if (scout_position_costs < 0)
            {
                retVal = false;
            }
            createteam_transfers = fifaDbFile.GetTableIndex(t_createteam_transfers);
            if (createteam_transfers < 0)
            {
                retVal = false;
            }
            dog = fifaDbFile.GetTableIndex(t_dog);
            if (dog < 0)
            {
                retVal = false;
            }
            career_shortlist = fifaDbFile.GetTableIndex(t_career_shortlist);
            if (career_shortlist < 0)
            {
                retVal = false;
            }
            coopmidtasks = fifaDbFile.GetTableIndex(t_coopmidtasks);
            if (coopmidtasks < 0)
            {
                retVal = false;
            }
            createteam_crests = fifaDbFile.GetTableIndex(t_createteam_crests);
            if (createteam_crests < 0)
            {
                retVal = false;
            }
            career_player_growth_xp = fifaDbFile.GetTableIndex(t_career_player_growth_xp);
            if (career_player_growth_xp < 0)
            {
                retVal = false;
            }
            career_overall_history = fifaDbFile.GetTableIndex(t_career_overall_history);
            if (career_overall_history < 0)
            {
                retVal = false;
            }
            coopplayerstats = fifaDbFile.GetTableIndex(t_coopplayerstats);
            if (coopplayerstats < 0)
            {
                retVal = false;
            }
            career_friendlies = fifaDbFile.GetTableIndex(t_career_friendlies);
            if (career_friendlies < 0)
            {
                retVal = false;
            }
            upgrade_costs = fifaDbFile.GetTableIndex(t_upgrade_costs);
            if (upgrade_costs < 0)
            {
                retVal = false;
            }
            career_cpu_offers = fifaDbFile.GetTableIndex(t_career_cpu_offers);
            if (career_cpu_offers < 0)
            {
                retVal = false;
            }
            international_ids = fifaDbFile.GetTableIndex(t_international_ids);
            if (international_ids < 0)
            {
                retVal = false;
            }
            coopplayers = fifaDbFile.GetTableIndex(t_coopplayers);
            if (coopplayers < 0)
            {
                retVal = false;
            }
            career_expectations = fifaDbFile.GetTableIndex(t_career_expectations);
            if (career_expectations < 0)
            {
                retVal = false;
            }
            career_sponsor_tuning = fifaDbFile.GetTableIndex(t_career_sponsor_tuning);
            if (career_sponsor_tuning < 0)
            {
                retVal = false;
            }
            career_scouted_players = fifaDbFile.GetTableIndex(t_career_scouted_players);
            if (career_scouted_players < 0)
            {
                retVal = false;
            }
            completedtasksplayer2 = fifaDbFile.GetTableIndex(t_completedtasksplayer2);
            if (completedtasksplayer2 < 0)
            {
                retVal = false;
            }
            career_players_grown_attributes = fifaDbFile.GetTableIndex(t_career_players_grown_attributes);
            if (career_players_grown_attributes < 0)
            {
                retVal = false;
            }
            completedtasksplayer1 = fifaDbFile.GetTableIndex(t_completedtasksplayer1);
            if (completedtasksplayer1 < 0)
            {
                retVal = false;
            }
            coopteamtasks = fifaDbFile.GetTableIndex(t_coopteamtasks);
            if (coopteamtasks < 0)
            {
                retVal = false;
            }
            coopatttasks = fifaDbFile.GetTableIndex(t_coopatttasks);
            if (coopatttasks < 0)
            {
                retVal = false;
            }
            playerform = fifaDbFile.GetTableIndex(t_playerform);
            if (playerform < 0)
            {
                retVal = false;
            }
            career_cpu_approaches = fifaDbFile.GetTableIndex(t_career_cpu_approaches);
            if (career_cpu_approaches < 0)
            {
                retVal = false;
            }
            completedtasksplayer3 = fifaDbFile.GetTableIndex(t_completedtasksplayer3);
            if (completedtasksplayer3 < 0)
            {
                retVal = false;
            }
            team_manager_history = fifaDbFile.GetTableIndex(t_team_manager_history);
            if (team_manager_history < 0)
            {
                retVal = false;
            }
            completedtasksplayer4 = fifaDbFile.GetTableIndex(t_completedtasksplayer4);
            if (completedtasksplayer4 < 0)
            {
                retVal = false;
            }
            career_user_sales = fifaDbFile.GetTableIndex(t_career_user_sales);
            if (career_user_sales < 0)
            {
                retVal = false;
            }
            career_sponsor_info = fifaDbFile.GetTableIndex(t_career_sponsor_info);
            if (career_sponsor_info < 0)
            {
                retVal = false;
            }
            team_manager = fifaDbFile.GetTableIndex(t_team_manager);
            if (team_manager < 0)
            {
                retVal = false;
            }
            career_expectation_tuning = fifaDbFile.GetTableIndex(t_career_expectation_tuning);
            if (career_expectation_tuning < 0)
            {
                retVal = false;
            }
            coopmatch = fifaDbFile.GetTableIndex(t_coopmatch);
            if (coopmatch < 0)
            {
                retVal = false;
            }
            career_transfer_list = fifaDbFile.GetTableIndex(t_career_transfer_list);
            if (career_transfer_list < 0)
            {
                retVal = false;
            }
            career_sponsors = fifaDbFile.GetTableIndex(t_career_sponsors);
            if (career_sponsors < 0)
            {
                retVal = false;
            }
            career_team_prestige = fifaDbFile.GetTableIndex(t_career_team_prestige);
            if (career_team_prestige < 0)
            {
                retVal = false;
            }
            scout_region_costs = fifaDbFile.GetTableIndex(t_scout_region_costs);
            if (scout_region_costs < 0)
            {
                retVal = false;
            }
            cup_history = fifaDbFile.GetTableIndex(t_cup_history);
            if (cup_history < 0)
            {
                retVal = false;
            }
            consumed_dog = fifaDbFile.GetTableIndex(t_consumed_dog);
            if (consumed_dog < 0)
            {
                retVal = false;
            }
            psp_state_info = fifaDbFile.GetTableIndex(t_psp_state_info);
            if (psp_state_info < 0)
            {
                retVal = false;
            }
            career_youth_accademy = fifaDbFile.GetTableIndex(t_career_youth_accademy);
            if (career_youth_accademy < 0)
            {
                retVal = false;
            }
            team_lookup = fifaDbFile.GetTableIndex(t_team_lookup);
            if (team_lookup < 0)
            {
                retVal = false;
            }
            rtsg = fifaDbFile.GetTableIndex(t_rtsg);
            if (rtsg < 0)
            {
                retVal = false;
            }
            fixtures = fifaDbFile.GetTableIndex(t_fixtures);
            if (fixtures < 0)
            {
                retVal = false;
            }
            region_country_league = fifaDbFile.GetTableIndex(t_region_country_league);
            if (region_country_league < 0)
            {
                retVal = false;
            }
            team_country = fifaDbFile.GetTableIndex(t_team_country);
            if (team_country < 0)
            {
                retVal = false;
            }
            // retirednationals starts the block of lookups unique to this method. If the shared
            // tables all resolve but this one does not, the call still returns false.
            retirednationals = fifaDbFile.GetTableIndex(t_retirednationals);
            if (retirednationals < 0)
            {
                retVal = false;
            }
            // stadiumgeo is resolved here and nowhere else in TI.
            stadiumgeo = fifaDbFile.GetTableIndex(t_stadiumgeo);
            if (stadiumgeo < 0)
            {
                retVal = false;
            }
            // tournament_schedule is unique to this method. A negative result is stored in the
            // field just as for any other table.
            tournament_schedule = fifaDbFile.GetTableIndex(t_tournament_schedule);
            if (tournament_schedule < 0)
            {
                retVal = false;
            }
            // international_players is a separate field from international_ids, which was resolved
            // earlier in this method. Each has its own name string and its own check.
            international_players = fifaDbFile.GetTableIndex(t_international_players);
            if (international_players < 0)
            {
                retVal = false;
            }
            // tactic_override is the last of the five lookups that only this method performs.
            tactic_override = fifaDbFile.GetTableIndex(t_tactic_override);
            if (tactic_override < 0)
            {
                retVal = false;
            }
            // weather is shared with InitTIAsEURO08. After this call, TI.weather reflects the
            // DbFile passed here, whichever of the two methods ran before.
            weather = fifaDbFile.GetTableIndex(t_weather);
            if (weather < 0)
            {
                retVal = false;
            }
            // kitclash is the final lookup. Like every earlier block, it is stored even when
            // retVal is already false.
            kitclash = fifaDbFile.GetTableIndex(t_kitclash);
            if (kitclash < 0)
            {
                retVal = false;
            }
            // Returns true only when the full InitTIAsFIFA09 list and the seven added tables all
            // produced non-negative indexes.
            return retVal;
        }



    }
}
