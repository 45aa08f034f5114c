/*
 * Holds one career-mode manager's state, read from database records and written back to them. Load
 * fills the main manager fields, and FillFromExpectations and FillFromSponsorInfo fill the
 * expectation and sponsor fields from two further records. SaveManager, SaveExpectations and
 * SaveSponsor write the same field indices back. The Link methods turn stored ids into object
 * references, and their results feed SaveManager, which reads Id from m_Team, m_JobCountry and
 * m_BornCountry. So LinkCountry must have set both countries, and the team must be resolved,
 * before SaveManager runs. On read, coded values above their valid range are replaced with -1.
 */
using System;
using System.Data;
using System.Text;

namespace FifaLibrary11
{
  /// <summary>
  /// Carries no state or behaviour; it has only a parameterless constructor.
  /// </summary>
  class Rx3
    {
        public Rx3()
        {
        }
    }
    /// <summary>
    /// The manager's Id is the record's first key field. Most other values are kept in public m_
    /// fields that callers read and edit directly.
    /// </summary>
    public class Manager : IdObject
    {
        public float m_points;
        public float m_money;
        public float m_job_security;
        public float m_deltajob_security;
        public float m_fired_at;
        public float m_fan_appreciation;
        public float m_bid_points;
        public String m_firstname;
        public String m_surname;
        public DateTime m_birthdate;
        public Int32 m_season_count;
        public Int32 m_team_id;
        /// <summary>
        /// Resolved from m_team_id in Load and again by LinkTeam. SaveManager writes m_Team.Id
        /// rather than m_team_id, so the linked object decides the stored team.
        /// </summary>
        public CareerTeam m_Team;
        public Int32 m_region_id;
        /// <summary>
        /// Set only by LinkCountry, from m_region_id. SaveManager writes its Id back as the region,
        /// so it must be non-null before saving.
        /// </summary>
        public Country m_JobCountry;
        public Int32 m_prev_team_id;
        public Team m_PrevTeam;
        public Int32 m_prev_region_id;
        public Int32 m_picture_id;
        public Int32 m_countryid;
        /// <summary>
        /// Set only by LinkCountry, from m_countryid, and saved through its Id just like
        /// m_JobCountry.
        /// </summary>
        public Country m_BornCountry;
        public Int32 m_prestige;
        public Int32 m_upgrade_str;
        public Int32 m_upgrade_mid;
        public Int32 m_upgrade_def;
        public Int32 m_upgrade_gk;
        public Int32 m_upgrade_pr;
        public Int32 m_upgrade_med;
        public Int32 m_upgrade_fin;
        public Int32 m_upgrade_sct;
        public Int32 m_ticket_level;
        /// <summary>
        /// Packed tournament code; LinkTournament passes it to Rtsg to get the league tournament
        /// id.
        /// </summary>
        public Int32 m_rt;
        public Int32 m_id;
        public float m_initialjobsec;
        public float m_initialfanapp;
        public Int32 m_eurort;
        public Int32 m_cuprt;
        public Int32 m_extra1expectationval;
        public Int32 m_extra2expectationval;
        public Int32 m_jobofferteam1;
        public Int32 m_jobofferteam2;
        public Int32 m_jobofferteam3;
        public Int32 m_leagueexpectation;
        public Int32 m_leaguemet;
        public Int32 m_leaguerank;
        public Int32 m_euroexpectation;
        public Int32 m_euromet;
        public Int32 m_eurostage;
        public Int32 m_cupexpectation;
        public Int32 m_cupmet;
        public Int32 m_cupstage;
        public Int32 m_extra1expectation;
        public Int32 m_extra1met;
        public Int32 m_extra2expectation;
        public Int32 m_extra2met;
        public Int32 m_initialteamchem;
        public Int32 m_initialprestige;
        public Int32 m_sponsorid;
        public Sponsor m_Sponsor;
        public float m_pergame;
        public float m_winbonus;
        public float m_loyaltybonus;
        public float m_extrabonus;
        public float m_leaguebonus;
        public float m_domcupbonus;
        public float m_eurobonus;
        public float m_weeksbonuspayout;
        public float m_weeksgamepayout;
        public Int32 m_loyaltycondition;
        public Int32 m_extracondition;
        public Int32 m_leaguecondition;
        public Int32 m_domcupcondition;
        public Int32 m_eurocondition;
        public Int32 m_sponsor_loyaltymet;
        public Int32 m_sponsor_extramet;
        public Int32 m_sponsor_leaguemet;
        public Int32 m_sponsor_domcupmet;
        public Int32 m_sponsor_eurocupmet;
        public Int32 m_waschampion;
        public Int32 m_waspromoted;
        public Int32 m_isinecc;
        public Int32 m_isinefa;
        /// <summary>
        /// The four array sizes match the read clamps: league expectation 0..7, cup and euro 0..3,
        /// extra 0..11. FillExpectationStrings indexes them by expectation code.
        /// </summary>
        public String[] m_LeagueExpectationsStrings = new String[8];
        public String[] m_CupExpectationsStrings = new String[4];
        public String[] m_EuroExpectationsStrings = new String[4];
        public String[] m_ExtraExpectationsStrings = new String[12];
        public Int32 m_prev_league_pos;
        /// <summary>
        /// Packed value: the low 10 bits hold a game index and the next 22 bits hold a date code.
        /// Load decodes it into m_GameIndex and m_GameDate. SaveManager writes back this raw
        /// number, not the decoded fields.
        /// </summary>
        public Int32 m_last_game_number;
        public DateTime m_GameDate;
        public Int32 m_GameIndex;
        public Tournament m_LeagueTournament;
        public Tournament m_CupTournament;
        public Tournament m_EuroTournament;
        /// <summary>
        /// The base class takes the id from the key field before Load reads the rest of the record.
        /// </summary>
        public Manager(Record r) : base(r.KeyField[0])
        {
            Load(r);
        }
        public override String ToString()
        {
            // Shows surname then first name, for example "Smith John". Only when both names are
            // empty does it fall back to "Manager " plus the id.
            if (m_surname != String.Empty || m_firstname != String.Empty)
                return m_surname + " " + m_firstname;
            else
                return "Manager " + Id.ToString();
        }
        public void Load(Record r)
        {
            m_points = r.FloatField[0];
            m_money = r.FloatField[1];
            m_job_security = r.FloatField[2];
            m_deltajob_security = r.FloatField[3];
            m_fired_at = r.FloatField[4];
            m_fan_appreciation = r.FloatField[5];
            m_bid_points = r.FloatField[6];
            m_firstname = r.StringField[1];
            m_surname = r.StringField[0];
            m_rt = r.IntField[1];
            Int32 birth = r.IntField[2];
            // Int32.MinValue marks a missing birth date, and 1 January 1980 is used in its place.
            // A converted year before 1900 gets the same default, and SaveManager then stores that
            // default.
            if (birth == Int32.MinValue)
                m_birthdate = new DateTime(1980,1,1);
            else
            {
                m_birthdate = FifaUtil.ConvertToDate(birth);
                if (m_birthdate.Year < 1900)
                    m_birthdate = new DateTime(1980, 1, 1);
            }
            m_season_count = r.GetAndCheckIntField(4);
            m_team_id = r.IntField[5];
            m_region_id = r.IntField[9];
            // Resolved at once against the global career team list. The as-cast yields null when
            // the found object is not a CareerTeam.
            m_Team = FifaEnvironment.CareerTeams.SearchId(m_team_id) as CareerTeam;
            m_prev_team_id = r.IntField[6];
            m_prev_region_id = r.IntField[7];
            m_countryid = r.GetAndCheckIntField(11);
            m_picture_id = r.GetAndCheckIntField(8);
            m_prestige = r.GetAndCheckIntField(12);
            m_upgrade_str = r.GetAndCheckIntField(14);
            m_upgrade_mid = r.GetAndCheckIntField(15);
            m_upgrade_def = r.GetAndCheckIntField(16);
            m_upgrade_gk = r.GetAndCheckIntField(17);
            m_upgrade_pr = r.GetAndCheckIntField(18);
            m_upgrade_med = r.GetAndCheckIntField(19);
            m_upgrade_fin = r.GetAndCheckIntField(20);
            m_upgrade_sct = r.GetAndCheckIntField(21);
            m_ticket_level = r.GetAndCheckIntField(28);
            m_last_game_number = r.GetAndCheckIntField(0);
            // Zero means no game is recorded, so the index is 0 and the date is the fixture's
            // first game date.
            if (m_last_game_number != 0)
            {
                // Example: 5123 = 5 * 1024 + 3 gives index 3 (5123 & 1023) and date code 5 (5123
                // >> 10, masked to 22 bits).
                m_GameIndex = m_last_game_number & 1023;
                m_GameDate = FifaUtil.ConvertToDate(m_last_game_number >> 10 & 4194303);
            } 
            else
            {
                m_GameIndex = 0;
                m_GameDate = Fixture.s_FirstGameDate;
            }
        }
        /// <summary>
        /// Writes the same indices Load reads. Team, region and birth country come from the linked
        /// objects' Id, so a null m_Team, m_JobCountry or m_BornCountry throws a
        /// NullReferenceException here.
        /// </summary>
        public void SaveManager(Record r)
        {
            r.FloatField[0] = m_points;
            r.FloatField[1] = m_money;
            r.FloatField[2] = m_job_security;
            r.FloatField[3] = m_deltajob_security;
            r.FloatField[4] = m_fired_at;
            r.FloatField[5] = m_fan_appreciation;
            r.FloatField[6] = m_bid_points;
            r.StringField[1] = m_firstname;
            r.StringField[0] = m_surname;
            r.IntField[2] = FifaUtil.ConvertFromDate(m_birthdate);
            r.IntField[4] = m_season_count;
            r.IntField[5] = m_Team.Id;
            r.IntField[9] = m_JobCountry.Id;
            r.IntField[6] = m_prev_team_id;
            r.IntField[7] = m_prev_region_id;
            r.IntField[11] = m_BornCountry.Id;
            r.IntField[8] = m_picture_id;
            r.IntField[12]= m_prestige;
            r.IntField[14] = m_upgrade_str;
            r.IntField[15] = m_upgrade_mid;
            r.IntField[16] = m_upgrade_def;
            r.IntField[17] = m_upgrade_gk;
            r.IntField[18] = m_upgrade_pr;
            r.IntField[19] = m_upgrade_med;
            r.IntField[20] = m_upgrade_fin;
            r.IntField[21] = m_upgrade_sct;
            r.IntField[28] = m_ticket_level;
            r.IntField[0] = m_last_game_number;
            r.IntField[1] = m_rt;
        }
        /// <summary>
        /// Mirrors FillFromExpectations index for index, skipping IntField[3] as that method does.
        /// A value clamped to -1 on read is stored as -1.
        /// </summary>
        public void SaveExpectations(Record r)
        {
            r.KeyField[0] = m_id;
            r.FloatField[0] = m_initialjobsec;
            r.FloatField[1] = m_initialfanapp;
            r.IntField[0] = m_eurort;
            r.IntField[1] = m_cuprt;
            r.IntField[2] = m_extra1expectationval;
            r.IntField[4] = m_extra2expectationval;
            r.IntField[5] = m_jobofferteam1;
            r.IntField[6] = m_jobofferteam2;
            r.IntField[7] = m_jobofferteam3;
            r.IntField[8] = m_leagueexpectation;
            r.IntField[9] = m_leaguemet;
            r.IntField[10] = m_leaguerank;
            r.IntField[11] = m_euroexpectation;
            r.IntField[12] = m_euromet;
            r.IntField[13] = m_eurostage;
            r.IntField[14] = m_cupexpectation;
            r.IntField[15] = m_cupmet;
            r.IntField[16] = m_cupstage;
            r.IntField[17] = m_extra1expectation;
            r.IntField[18] = m_extra1met;
            r.IntField[19] = m_extra2expectation;
            r.IntField[20] = m_extra2met;
            r.IntField[21] = m_initialteamchem;
            r.IntField[22] = m_initialprestige;
        }
        /// <summary>
        /// Mirrors FillFromSponsorInfo. The key comes from m_sponsorid, not from the linked
        /// m_Sponsor.
        /// </summary>
        public void SaveSponsor(Record r)
        {
            r.KeyField[0] = m_sponsorid;
            r.FloatField[0] = m_pergame;
            r.FloatField[1] = m_winbonus;
            r.FloatField[2] = m_loyaltybonus;
            r.FloatField[3] = m_extrabonus;
            r.FloatField[4] = m_leaguebonus;
            r.FloatField[5] = m_domcupbonus;
            r.FloatField[6] = m_eurobonus;
            r.FloatField[7] = m_weeksbonuspayout;
            r.FloatField[8] = m_weeksgamepayout;
            r.IntField[0] = m_loyaltycondition;
            r.IntField[1] = m_extracondition;
            r.IntField[2] = m_leaguecondition;
            r.IntField[3] = m_domcupcondition;
            r.IntField[4] = m_eurocondition;
            r.IntField[5] = m_sponsor_loyaltymet;
            r.IntField[6] = m_sponsor_extramet;
            r.IntField[7] = m_sponsor_leaguemet;
            r.IntField[8] = m_sponsor_domcupmet;
            r.IntField[9] = m_sponsor_eurocupmet;
            r.IntField[10] = m_waschampion;
            r.IntField[11] = m_waspromoted;
            r.IntField[12] = m_isinecc;
            r.IntField[13] = m_isinefa;
            r.IntField[14] = m_prev_league_pos;
        }
        /// <summary>
        /// Each expectation code above the highest index of its string array becomes -1. For
        /// example, a league expectation of 9 exceeds 7 and is stored as -1. Negative values read
        /// from the record are kept unchanged.
        /// </summary>
        public void FillFromExpectations(Record r)
        {
            m_id = r.KeyField[0];
            m_initialjobsec = r.FloatField[0];
            m_initialfanapp = r.FloatField[1];
            m_eurort = r.IntField[0];
            m_cuprt = r.IntField[1];
            m_extra1expectationval = r.IntField[2];
            m_extra2expectationval = r.IntField[4];
            m_jobofferteam1 = r.IntField[5];
            m_jobofferteam2 = r.IntField[6];
            m_jobofferteam3 = r.IntField[7];
            m_leagueexpectation = r.IntField[8];
            if (m_leagueexpectation > 7)
                m_leagueexpectation = -1;
            m_leaguemet = r.IntField[9];
            m_leaguerank = r.IntField[10];
            m_euroexpectation = r.IntField[11];
            if (m_euroexpectation > 3)
                m_euroexpectation = -1;
            m_euromet = r.IntField[12];
            m_eurostage = r.IntField[13];
            m_cupexpectation = r.IntField[14];
            if (m_cupexpectation > 3)
                m_cupexpectation = -1;
            m_cupmet = r.IntField[15];
            m_cupstage = r.IntField[16];
            m_extra1expectation = r.IntField[17];
            if (m_extra1expectation > 11)
                m_extra1expectation = -1;
            m_extra1met = r.IntField[18];
            m_extra2expectation = r.IntField[19];
            if (m_extra2expectation > 11)
                m_extra2expectation = -1;
            m_extra2met = r.IntField[20];
            m_initialteamchem = r.IntField[21];
            m_initialprestige = r.IntField[22];
        }
        /// <summary>
        /// Scans every career_expectation_tuning record. Field 0 picks the array (0 league, 1 cup,
        /// 2 euro, 3 extra), field 1 is the slot, and field 2 is a language string id. Other type
        /// values are ignored. A later record with the same type and slot overwrites an earlier
        /// one. The slot is not range-checked, so a value outside the array's bounds throws
        /// IndexOutOfRangeException.
        /// </summary>
        public void FillExpectationStrings()
        {
            Table t = FifaEnvironment.FifaDb.Table[TI.career_expectation_tuning];
            for (int i = 0; i < t.NRecords; i++)
            {
                Record r = t.Records[i];
                Int32 type = r.IntField[0];
                Int32 expectation = r.IntField[1];
                String str = FifaEnvironment.Language.GetString(r.IntField[2]);
                switch(type)
                {
                    case 0:
                        m_LeagueExpectationsStrings[expectation] = str;
                        break;
                    case 1:
                        m_CupExpectationsStrings[expectation] = str;
                        break;
                    case 2:
                        m_EuroExpectationsStrings[expectation] = str;
                        break;
                    case 3:
                        m_ExtraExpectationsStrings[expectation] = str;
                        break;
                }
            }
        }
        /// <summary>
        /// Condition codes are clamped to -1 above their limits: loyalty above 1, extra above 6,
        /// league above 4, domestic cup above 3 and euro above 4. The met flags and other integers
        /// are taken as read.
        /// </summary>
        public void FillFromSponsorInfo(Record r)
        {
            m_sponsorid = r.KeyField[0];
            m_pergame = r.FloatField[0];
            m_winbonus = r.FloatField[1];
            m_loyaltybonus = r.FloatField[2];
            m_extrabonus = r.FloatField[3];
            m_leaguebonus = r.FloatField[4];
            m_domcupbonus = r.FloatField[5];
            m_eurobonus = r.FloatField[6];
            m_weeksbonuspayout = r.FloatField[7];
            m_weeksgamepayout = r.FloatField[8];
            m_loyaltycondition = r.IntField[0];
            if (m_loyaltycondition > 1)
                m_loyaltycondition = -1;
            m_extracondition = r.IntField[1];
            if (m_extracondition > 6)
                m_extracondition = -1;
            m_leaguecondition = r.IntField[2];
            if (m_leaguecondition > 4)
                m_leaguecondition = -1;
            m_domcupcondition = r.IntField[3];
            if (m_domcupcondition > 3)
                m_domcupcondition = -1;
            m_eurocondition = r.IntField[4];
            if (m_eurocondition > 4)
                m_eurocondition = -1;
            m_sponsor_loyaltymet = r.IntField[5];
            m_sponsor_extramet = r.IntField[6];
            m_sponsor_leaguemet = r.IntField[7];
            m_sponsor_domcupmet = r.IntField[8];
            m_sponsor_eurocupmet = r.IntField[9];
            m_waschampion = r.IntField[10];
            m_waspromoted = r.IntField[11];
            m_isinecc = r.IntField[12];
            m_isinefa = r.IntField[13];
            m_prev_league_pos = r.IntField[14];
        }
        /// <summary>
        /// A null list leaves m_Team as it was. Otherwise m_Team becomes whatever the search finds,
        /// cast to CareerTeam, which is null for a non-CareerTeam result.
        /// </summary>
        public void LinkTeam(TeamList teamList)
        {
            if (teamList != null)
                m_Team = teamList.SearchId(m_team_id) as CareerTeam;
        }
        /// <summary>
        /// Both countries are looked up in one list. A null list leaves both references unset, and
        /// SaveManager then fails on them.
        /// </summary>
        public void LinkCountry(CountryList countryList)
        {
            if (countryList != null)
            {
                m_BornCountry = countryList.SearchId(m_countryid) as Country;
                m_JobCountry = countryList.SearchId(m_region_id) as Country;
            }
        }
        /// <summary>
        /// Each of the three packed codes is wrapped in an Rtsg to get its tournament id. m_cuprt
        /// and m_eurort come from FillFromExpectations. If that has not run, they hold 0 and the
        /// lookups use that.
        /// </summary>
        public void LinkTournament(TournamentList tournamentList)
        {
            if (tournamentList != null)
            {
                Rtsg rt = new Rtsg(m_rt);
                m_LeagueTournament = tournamentList.SearchId(rt.TournamentId) as Tournament;
                rt = new Rtsg(m_cuprt);
                m_CupTournament = tournamentList.SearchId(rt.TournamentId) as Tournament;
                rt = new Rtsg(m_eurort);
                m_EuroTournament = tournamentList.SearchId(rt.TournamentId) as Tournament;
            }
        }
        /// <summary>
        /// m_sponsorid is set by FillFromSponsorInfo, so this link gives a meaningful result only
        /// after that call.
        /// </summary>
        public void LinkSponsor(SponsorList sponsorList)
        {
            if (sponsorList != null)
                m_Sponsor = sponsorList.SearchId(m_sponsorid) as Sponsor;
        }
    }
}
