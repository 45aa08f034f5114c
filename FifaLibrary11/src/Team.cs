/*
 * Holds one team, club or national side, in memory and moves it between several database records,
 * the language table and game asset files. Load, FillFromTeamwrite, FillFromKitclash and
 * FillFromTacticOverride read stored ids and values by field index, and the matching Save methods
 * write them back in the same layouts. The Link methods then turn those ids into Ball, Stadium,
 * Country, Formation, Player and League objects, so they must run after loading. The roster code
 * treats positions below 32 as on-pitch roles, 32 as the bench and 33 as reserves when it fills
 * roles, the bench and set-piece takers. The remaining methods build logo, banner and flag file
 * names from the team id and pass them to FifaEnvironment.
 */
using System.Drawing;
using System.Data.Common;
using System.Windows.Forms;

namespace FifaLibrary11
{
    /// <summary>
    /// Id, set by IdObject, keys every record this class reads and writes. Each integer id field
    /// has a matching object field that stays null until the relevant Link method resolves it.
    /// </summary>
    public class Team : IdObject
    {
        public int m_balltype = 1;
        public Ball m_Ball;
        public int m_adboardid = 1;
        public Adboard m_Adboard;
        public int m_stadiumid = 1;
        public Stadium m_Stadium;
        public int m_trainingstadiumid;
        public Stadium m_TrainingStadium;
        /// <summary>
        /// Team id that LinkTeam resolves into m_OpponentTeam from the full team list.
        /// </summary>
        public int m_opponent;
        public Team m_OpponentTeam;
        public int m_teamchemistry = 50;
        public int m_overallrating = 50;
        /// <summary>
        /// Country ids, resolved by LinkCountry into m_YouthCountry, m_PrimaryCountry and
        /// m_SecondaryCountry.
        /// </summary>
        public int m_signsyouthplayersfrom;
        public int m_signsplayersfromprimary;
        public int m_signsplayersfromsecondary;
        public Country m_YouthCountry;
        public Country m_PrimaryCountry;
        public Country m_SecondaryCountry;
        /// <summary>
        /// m_defaultformationid comes from field 20 of the team record and m_formationid from field
        /// 0 of the teamwrite record. LinkFormation resolves both.
        /// </summary>
        public int m_defaultformationid;
        public int m_formationid;
        public Formation m_DefaultFormation;
        public Formation m_Formation;
        /// <summary>
        /// Player ids for captain and set pieces, stored in the teamwrite record. LinkPlayer
        /// resolves them, and the Assign methods set each id together with its Player field.
        /// </summary>
        public int m_captain;
        public int m_penaltytakerid;
        public int m_kicktakerid;
        public int m_leftcornerkicktakerid;
        public int m_rightcornerkicktakerid;
        /// <summary>
        /// Bit field stored in field 8 of the teamwrite record. InitNewTeam sets its low fourteen
        /// bits.
        /// </summary>
        public int m_teamstyles;
        public Player m_PlayerCaptain;
        public Player m_PlayerPenalty;
        public Player m_PlayerFreeKick;
        public Player m_PlayerLeftCorner;
        public Player m_PlayerRightCorner;
        // text
        public bool m_SaveFullName;
        public string m_FullName;  // is saved in Language
        public string m_ShortName; // is saved in Language
        public string m_Name;  // is saved in Language
        public string m_ScoreBoardName;  // is saved in Language
        // team
        public string m_teamname;
        public string m_teamespntag;
        /// <summary>
        /// Load sets this and m_assetid to Id instead of reading them. SaveTeam writes them to
        /// integer fields 0 and 8.
        /// </summary>
        public int m_generickitid;
        public bool m_genericbanner;
        public int m_speechcountryid;
        public int m_assetid;
        // TeamWrite
        public int m_initialtransferbudget;
        public int m_internationalprestige;
        public int m_domesticprestige;
        public int m_homecrowdsize;
        public int m_teamprimarycolor = 1;
        public int m_teamsecondarycolor = 1;
        public int m_foundationyear;
        public int m_teamespnid;
        public int m_numtransfersin;
        public int m_busbuildupspeed;
        public int m_buspassing;
        public int m_buspositioning;
        public int m_ccpassing;
        public int m_cccrossing;
        public int m_ccshooting;
        public int m_ccpositioning;
        public int m_defmentality;
        public int m_defaggression;
        public int m_defteamwidth;
        public int m_defdefenderline;
        public int m_teammentality = 1;
        // kitclashes
        public int m_kitclashid;
        // international 
        public int m_nationalityid;
        public Country m_Country;  // OR JUST ONE
        // country
        public int m_country_id;
        // league
        public int m_leagueid;
        public League m_League;  // OR JUST ONE
        // teamtactic
        public bool m_TacticCounterAttack;
        public bool m_TacticWingPlay;
        public bool m_TacticThirdMan;
        public bool m_TacticBoxOverload;
        public bool m_TacticFullBackRush;
        public bool m_TacticTargetMan;
        public bool m_TacticTheHole;
        public bool m_TacticSideOverload;
        public bool m_TacticTotalFootball;
        public bool m_TacticZonal;
        public bool m_TacticOffsideTrap;
        public bool m_TacticPressing;
        public bool m_TacticFlatBack;
        public bool m_TacticClearance;

        /// <summary>
        /// Stores both the country object and its id. Because the id is non-zero, IsNationalTeam
        /// then returns true.
        /// </summary>
        public void SetAsNationalTeam(Country country)
        {
            m_Country = country;
            m_nationalityid = country.Id;
        }

        /// <summary>
        /// Clears the national id and stores countryId as the club country id. m_Country keeps its
        /// current object until LinkCountry runs again.
        /// </summary>
        public void UnsetAsNationalTeam(int countryId)
        {
            m_nationalityid = 0;
            m_country_id = countryId;
        }

        public bool IsNationalTeam() { return (m_nationalityid != 0); }

        /// <summary>
        /// True when at least one of the fourteen tactic override flags is set.
        /// </summary>
        public bool HasTactics()
        {
            return (m_TacticCounterAttack || m_TacticWingPlay || m_TacticThirdMan || m_TacticBoxOverload ||
            m_TacticFullBackRush || m_TacticTargetMan || m_TacticTheHole || m_TacticSideOverload || m_TacticTotalFootball ||
            m_TacticZonal || m_TacticOffsideTrap || m_TacticPressing || m_TacticFlatBack || m_TacticClearance);
        }

        /// <summary>
        /// Prefers the language-table name. If that is null or empty, it falls back to m_teamname
        /// and caches it in m_Name, so later calls and SaveLangTable see that value. It returns an
        /// empty string only when both are missing.
        /// </summary>
        public override string ToString()
        {
            if ((m_Name != null) && (m_Name != string.Empty)) return m_Name;
            if (m_teamname != null)
            {
                m_Name = m_teamname;
                return m_teamname;
            }
            return string.Empty;
        }

        // teams
        public Roster m_Roster = new Roster(32);
        /// <summary>
        /// Leagues this team is linked to. PlayInLeague and UnplayInLeague set m_League to entry 0
        /// of this list.
        /// </summary>
        public LeagueList m_LeagueList = new LeagueList();
        public KitList m_KitList = new KitList();

        // you can create a Team from Record by Load function

        public Team(Record recTeams)
            :
            base(recTeams.KeyField[0])
        {
            // The base constructor has already set Id from key field 0. Load needs it for the kit
            // and asset ids and for the language lookups.
            Load(recTeams);
        }

        // for User Teams for in-game use only
        public Team(int teamId)
        {
            // m_Name must be set before InitNewTeam, because that method copies it into the full,
            // short and team names. For example, teamId 7 gives "Team 7" in all of them.
            Id = teamId;
            m_assetid = teamId;
            m_generickitid = teamId;
            m_Name = "Team " + teamId.ToString();
            InitNewTeam();
        }

        /// <summary>
        /// Resets every stored field to defaults for a team that has no database records. Id and
        /// m_Name must already be set. FifaEnvironment.Countries must hold an entry at index 0,
        /// because m_Country is read from it.
        /// </summary>
        public void InitNewTeam()
        {
            // text
            m_SaveFullName = false;
            m_FullName = m_Name;
            m_ShortName = m_Name;
            m_ScoreBoardName = "XYZ";
            // team
            m_teamname = m_Name;
            m_generickitid = Id;
            m_balltype = 1;  // VS Pro
            m_adboardid = 1;  // ADPro
            m_Stadium = null;
            m_stadiumid = 0;
            m_TrainingStadium = null;
            m_trainingstadiumid = 0;
            m_genericbanner = true;
            m_speechcountryid = 0;
            m_OpponentTeam = null;
            m_opponent = 1;  // Outsider
            m_assetid = Id;
            m_teamchemistry = 50;
            m_overallrating = 50;
            // TeamWrite
            m_signsyouthplayersfrom = 0;
            m_signsplayersfromprimary = 0;
            m_signsplayersfromsecondary = 0;
            m_YouthCountry = null;
            m_PrimaryCountry = null;
            m_SecondaryCountry = null;
            m_initialtransferbudget = 1000000; // 1 million
            m_internationalprestige = 10;
            m_domesticprestige = 10;
            m_homecrowdsize = 1;  // 10.000
            m_teamprimarycolor = 1;
            m_teamsecondarycolor = 1;
            // kitclashes
            m_kitclashid = 0;
            // teamtactic
            m_TacticBoxOverload = false;
            m_TacticClearance = false;
            m_TacticCounterAttack = false;
            m_TacticFlatBack = false;
            m_TacticFullBackRush = false;
            m_TacticOffsideTrap = false;
            m_TacticPressing = false;
            m_TacticSideOverload = false;
            m_TacticTargetMan = false;
            m_TacticTheHole = false;
            m_TacticThirdMan = false;
            m_TacticTotalFootball = false;
            m_TacticWingPlay = false;
            m_TacticZonal = false;
            // teamwrite
            m_formationid = 800;  //4_4_2
            m_defaultformationid = 800;
            // Takes the first formation whose id lies in 800 to 899. If none exists, m_Formation
            // ends null while both ids stay 800. If there is no formation list at all, m_Formation
            // is left as it was.
            if (FifaEnvironment.Formations != null)
            {
                for (int i = 800; i < 900; ++i)
                {
                    m_Formation = (Formation)FifaEnvironment.Formations.SearchId(i);
                    if (m_Formation != null)
                    {
                        m_formationid = m_Formation.Id;
                        m_defaultformationid = m_Formation.Id;
                        break;
                    }
                }
            }
            m_foundationyear = 1950;
            m_busbuildupspeed = 50;
            m_buspassing = 50;
            m_buspositioning = 1;  // none
            m_ccpassing = 50;
            m_cccrossing = 50;
            m_ccshooting = 50;
            m_ccpositioning = 1;  // none
            m_defmentality = 50;
            m_defaggression = 50;
            m_defteamwidth = 50;
            m_defdefenderline = 1;  // none
            m_teammentality = 2; // "balanced"
            // capatin
            m_captain = 0;
            m_penaltytakerid = 0;
            m_kicktakerid = 0;
            m_leftcornerkicktakerid = 0;
            m_rightcornerkicktakerid = 0;
            m_teamstyles = 0x3FFF;  // all bits to 1: so no local styles are used
            m_PlayerCaptain = null;
            m_PlayerPenalty = null;
            m_PlayerFreeKick = null;
            m_PlayerLeftCorner = null;
            m_PlayerRightCorner = null;
            m_numtransfersin = 0;
            // international 
            m_nationalityid = 0;
            m_Country = (Country)FifaEnvironment.Countries[0];  // null; first country is "unknown" so can't set this to null
            // country
            m_country_id = 0;  // normal (Unknown)
            // league
            m_leagueid = 0;
            m_League = null;  // "normal"
            // kit
            m_KitList = new KitList();
        }

        /// <summary>
        /// Reads the team record by field index, in the layout that SaveTeam writes, except integer
        /// fields 0 and 8. The kit and asset ids come from Id instead. Names come from the language
        /// table, not the record.
        /// </summary>
        public void Load(Record r)
        {
            m_assetid = Id;
            m_generickitid = Id;
            m_teamname = r.StringField[0];
            m_balltype = r.GetAndCheckIntField(1);
            m_adboardid = r.GetAndCheckIntField(2);
            m_genericbanner = (r.GetAndCheckIntField(4) != 0);
            m_stadiumid = r.GetAndCheckIntField(3);
            m_trainingstadiumid = r.GetAndCheckIntField(5);
            m_speechcountryid = r.GetAndCheckIntField(6);
            m_opponent = r.GetAndCheckIntField(7);
            m_teamchemistry = r.GetAndCheckIntField(9);
            m_overallrating = r.GetAndCheckIntField(10);
            m_signsyouthplayersfrom = r.GetAndCheckIntField(11);
            m_signsplayersfromprimary = r.GetAndCheckIntField(12);
            m_signsplayersfromsecondary = r.GetAndCheckIntField(13);
            m_initialtransferbudget = r.GetAndCheckIntField(14);
            m_internationalprestige = r.GetAndCheckIntField(15);
            m_domesticprestige = r.GetAndCheckIntField(16);
            m_homecrowdsize = r.GetAndCheckIntField(17);
            // NATIONAL TEAMS HAVE ID 0 for both colours
            m_teamprimarycolor = r.GetAndCheckIntField(18);
            // A stored colour of 0 becomes 1, so a later SaveTeam writes 1 back instead of the
            // original 0.
            if (m_teamprimarycolor == 0) m_teamprimarycolor = 1;
            m_teamsecondarycolor = r.GetAndCheckIntField(19);
            if (m_teamsecondarycolor == 0) m_teamsecondarycolor = 1;
            m_defaultformationid = r.GetAndCheckIntField(20);
            m_foundationyear = r.GetAndCheckIntField(21);
            m_busbuildupspeed = r.GetAndCheckIntField(22);
            m_buspassing = r.GetAndCheckIntField(23);
            m_buspositioning = r.GetAndCheckIntField(24);
            m_ccpassing = r.GetAndCheckIntField(25);
            m_cccrossing = r.GetAndCheckIntField(26);
            m_ccshooting = r.GetAndCheckIntField(27);
            m_ccpositioning = r.GetAndCheckIntField(28);
            m_defmentality = r.GetAndCheckIntField(29);
            m_defaggression = r.GetAndCheckIntField(30);
            m_defteamwidth = r.GetAndCheckIntField(31);
            m_defdefenderline = r.GetAndCheckIntField(32);

            // text
            if (FifaEnvironment.Language != null)
            {
                // team
                m_FullName = FifaEnvironment.Language.GetTeamString(Id, 0);
                m_ShortName = FifaEnvironment.Language.GetTeamString(Id, 1);
                m_Name = FifaEnvironment.Language.GetTeamString(Id, 2);
                m_ScoreBoardName = FifaEnvironment.Language.GetTeamString(Id, 3);
                m_SaveFullName = true;
                // Language strings 0 to 3 hold the full, short, display and scoreboard names. An
                // empty full name is replaced by the display name and marked not to be saved, so
                // SaveLangTable removes it instead of storing the copy.
                if (m_FullName == null || m_FullName == string.Empty)
                {
                    m_FullName = m_Name;
                    m_SaveFullName = false;
                }
            }
            else
            {
                // Without a language table all four names are empty, so ToString falls back to
                // m_teamname.
                m_SaveFullName = false;
                m_FullName = string.Empty;
                m_ShortName = string.Empty;
                m_ScoreBoardName = string.Empty;
                m_Name = string.Empty;
            }
        }

        /// <summary>
        /// Reads the teamwrite record in the field layout that SaveTeamWrite uses. It only stores
        /// ids; LinkFormation and LinkPlayer turn them into objects.
        /// </summary>
        public void FillFromTeamwrite(Record r)
        {
            m_formationid = r.GetAndCheckIntField(0);
            m_teammentality = r.GetAndCheckIntField(1);
            m_numtransfersin = r.GetAndCheckIntField(7);
            m_captain = r.GetAndCheckIntField(2);
            m_penaltytakerid = r.GetAndCheckIntField(3);
            m_kicktakerid = r.GetAndCheckIntField(4);
            m_leftcornerkicktakerid = r.GetAndCheckIntField(5);
            m_rightcornerkicktakerid = r.GetAndCheckIntField(6);
            m_teamstyles = r.GetAndCheckIntField(8);
        }

        /// <summary>
        /// Field 0 of the kitclash record, written back by SaveKitclash.
        /// </summary>
        public void FillFromKitclash(Record r)
        {
            m_kitclashid = r.GetAndCheckIntField(0);
        }

        /// <summary>
        /// Any non-zero field value sets the flag. The field index for each flag matches
        /// SaveTacticOverride, although the statements run in a different order.
        /// </summary>
        public void FillFromTacticOverride(Record r)
        {
            m_TacticBoxOverload = (r.GetAndCheckIntField(3) != 0);
            m_TacticClearance = (r.GetAndCheckIntField(13) != 0);
            m_TacticCounterAttack = (r.GetAndCheckIntField(0) != 0);
            m_TacticFlatBack = (r.GetAndCheckIntField(12) != 0);
            m_TacticFullBackRush = (r.GetAndCheckIntField(4) != 0);
            m_TacticOffsideTrap = (r.GetAndCheckIntField(10) != 0);
            m_TacticPressing = (r.GetAndCheckIntField(11) != 0);
            m_TacticSideOverload = (r.GetAndCheckIntField(7) != 0);
            m_TacticTargetMan = (r.GetAndCheckIntField(5) != 0);
            m_TacticTheHole = (r.GetAndCheckIntField(6) != 0);
            m_TacticThirdMan = (r.GetAndCheckIntField(2) != 0);
            m_TacticTotalFootball = (r.GetAndCheckIntField(8) != 0);
            m_TacticWingPlay = (r.GetAndCheckIntField(1) != 0);
            m_TacticZonal = (r.GetAndCheckIntField(9) != 0);
        }

        /// <summary>
        /// Drops the first six and last two characters and parses what is left. For example,
        /// "abcdef42yz" (ten characters) gives Substring(6, 2) = "42", so the result is 42. A
        /// middle part that does not parse, including an empty one, returns 0. A name shorter than
        /// eight characters makes Substring throw before the try is reached.
        /// </summary>
        public static int GetIdFromLogoFileName(string fileName)
        {
            string strID = fileName.Substring(6, (fileName.Length - 8));
            try
            {
                return System.Convert.ToInt32(strID);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Like the other Link methods, it returns at once when the list is null and keeps any
        /// earlier link. Otherwise the link becomes whatever SearchId returns for the stored id.
        /// </summary>
        public void LinkBall(BallList ballList)
        {
            if (ballList == null) return;

            m_Ball = (Ball)ballList.SearchId(m_balltype);
        }

        public void LinkAdboards(AdboardList adboardList)
        {
            if (adboardList == null) return;

            m_Adboard = (Adboard)adboardList.SearchId(m_adboardid);
        }

        /// <summary>
        /// The match stadium and the training stadium are resolved from the same list by their two
        /// ids.
        /// </summary>
        public void LinkStadium(StadiumList stadiumList)
        {
            if (stadiumList == null) return;

            m_Stadium = (Stadium)stadiumList.SearchId(m_stadiumid);
            m_TrainingStadium = (Stadium)stadiumList.SearchId(m_trainingstadiumid);
        }

        /// <summary>
        /// Needs the full team list, because the opponent is another Team looked up by id.
        /// </summary>
        public void LinkTeam(TeamList teamList)
        {
            if (teamList == null) return;

            m_OpponentTeam = (Team)teamList.SearchId(m_opponent);
        }

        /// <summary>
        /// First rewrites club country id 3145 to 105035 in the field itself, so SaveTeamCountry
        /// then writes the new id. A national team resolves m_Country by its nationality id, and a
        /// club resolves it through SearchNationalTeamId. The three signing countries are looked up
        /// by id in both cases.
        /// </summary>
        public void LinkCountry(CountryList countryList)
        {
            if (countryList == null) return;

            // C970209 bug gibraltar
            if (m_country_id == 3145) m_country_id = 105035;
            if (m_nationalityid == 0)
            {
                m_Country = countryList.SearchNationalTeamId(m_country_id);
            }
            else
            {
                m_Country = (Country)countryList.SearchId(m_nationalityid);
            }
            m_YouthCountry = (Country)countryList.SearchId(m_signsyouthplayersfrom);
            m_PrimaryCountry = (Country)countryList.SearchId(m_signsplayersfromprimary);
            m_SecondaryCountry = (Country)countryList.SearchId(m_signsplayersfromsecondary);
        }

        /// <summary>
        /// Besides resolving both formation ids, it registers this team with the default formation
        /// through LinkTeam. The current formation is not told.
        /// </summary>
        public void LinkFormation(FormationList formationList)
        {
            if (formationList == null) return;

            m_Formation = (Formation)formationList.SearchId(m_formationid);
            m_DefaultFormation = (Formation)formationList.SearchId(m_defaultformationid);
            if (m_DefaultFormation != null)
                m_DefaultFormation.LinkTeam(this);
        }

        /// <summary>
        /// Resolves all five set-piece ids against one player list. An id of 0 is looked up like
        /// any other.
        /// </summary>
        public void LinkPlayer(PlayerList playerList)
        {
            if (playerList == null) return;

            m_PlayerCaptain = (Player)playerList.SearchId(m_captain);
            m_PlayerFreeKick = (Player)playerList.SearchId(m_kicktakerid);
            m_PlayerPenalty = (Player)playerList.SearchId(m_penaltytakerid);
            m_PlayerLeftCorner = (Player)playerList.SearchId(m_leftcornerkicktakerid);
            m_PlayerRightCorner = (Player)playerList.SearchId(m_rightcornerkicktakerid);
        }

        /// <summary>
        /// Resolves the id through FifaEnvironment.Leagues and appends the league without touching
        /// m_League or m_leagueid. It shows message 1012 with the team id every time the list holds
        /// more than one league, so a third league warns again.
        /// </summary>
        public void LinkLeague(int leagueid)
        {
            if (FifaEnvironment.Leagues == null) return;

            League league = (League)FifaEnvironment.Leagues.SearchId(leagueid);
            if (league != null)
            {
                m_LeagueList.Add(league);
                if (m_LeagueList.Count > 1)
                {
                    // team "C" assigned to more than one league
                    FifaEnvironment.UserMessages.ShowMessage(1012, Id);
                }
            }
        }

        /// <summary>
        /// Same as the id overload but takes the league object directly, so it works without
        /// FifaEnvironment.Leagues.
        /// </summary>
        public void LinkLeague(League league)
        {
            if (league != null)
            {
                m_LeagueList.Add(league);
                if (m_LeagueList.Count > 1)
                {
                    // team "C" assigned to more than one league
                    FifaEnvironment.UserMessages.ShowMessage(1012, Id);
                }
            }
        }

        /// <summary>
        /// Uses InsertId rather than Add. m_League becomes whichever league sits at index 0 after
        /// the insert, and m_leagueid is not changed.
        /// </summary>
        public void PlayInLeague(League league)
        {
            if (league == null) return;
            m_LeagueList.InsertId(league);
            m_League = (League)m_LeagueList[0];
        }

        /// <summary>
        /// When the last league goes, both the link and m_leagueid reset to null and 0. Otherwise
        /// m_League moves to the new first entry.
        /// </summary>
        public void UnplayInLeague(League league)
        {
            if (league == null) return;
            m_LeagueList.RemoveId(league);
            if (m_LeagueList.Count == 0)
            {
                m_League = null;
                m_leagueid = 0;
                return;
            }
            m_League = (League)m_LeagueList[0];
        }

        /// <summary>
        /// Checks membership in m_LeagueList, which both LinkLeague and PlayInLeague fill.
        /// </summary>
        public bool IsPlayingInLeague(League league)
        {
            return m_LeagueList.Contains(league);
        }

        /// <summary>
        /// Writes the team record in the layout that Load reads. Integer field 0 gets the kit id
        /// and field 8 the asset id, both of which Load took from Id. The caller supplies and
        /// stores the record.
        /// </summary>
        public void SaveTeam(Record r)
        {
            r.KeyField[0] = Id;
            r.StringField[0] = m_teamname;
            r.IntField[0] = m_generickitid;
            r.IntField[1] = m_balltype;
            r.IntField[2] = m_adboardid;
            r.IntField[3] = m_stadiumid;
            r.IntField[4] = m_genericbanner ? 1 : 0;
            r.IntField[5] = m_trainingstadiumid;
            r.IntField[6] = m_speechcountryid;
            r.IntField[7] = m_opponent;
            r.IntField[8] = m_assetid;
            r.IntField[9] = m_teamchemistry;
            r.IntField[10] = m_overallrating;
            r.IntField[11] = m_signsyouthplayersfrom;
            r.IntField[12] = m_signsplayersfromprimary;
            r.IntField[13] = m_signsplayersfromsecondary;
            r.IntField[14] = m_initialtransferbudget;
            r.IntField[15] = m_internationalprestige;
            r.IntField[16] = m_domesticprestige;
            r.IntField[17] = m_homecrowdsize;
            r.IntField[18] = m_teamprimarycolor;
            r.IntField[19] = m_teamsecondarycolor;
            r.IntField[20] = m_defaultformationid;
            r.IntField[21] = m_foundationyear;
            r.IntField[22] = m_busbuildupspeed;
            r.IntField[23] = m_buspassing;
            r.IntField[24] = m_buspositioning;
            r.IntField[25] = m_ccpassing;
            r.IntField[26] = m_cccrossing;
            r.IntField[27] = m_ccshooting;
            r.IntField[28] = m_ccpositioning;
            r.IntField[29] = m_defmentality;
            r.IntField[30] = m_defaggression;
            r.IntField[31] = m_defteamwidth;
            r.IntField[32] = m_defdefenderline;
        }

        /// <summary>
        /// Field layout matches FillFromTeamwrite, with the number of transfers in at field 7 and
        /// the style bits at field 8.
        /// </summary>
        public void SaveTeamWrite(Record r)
        {
            r.KeyField[0] = Id;
            r.IntField[0] = (m_formationid);
            r.IntField[1] = (m_teammentality);
            r.IntField[2] = (m_captain);
            r.IntField[3] = (m_penaltytakerid);
            r.IntField[4] = (m_kicktakerid);
            r.IntField[5] = (m_leftcornerkicktakerid);
            r.IntField[6] = (m_rightcornerkicktakerid);
            r.IntField[7] = (m_numtransfersin);
            r.IntField[8] = (m_teamstyles);
        }

        /// <summary>
        /// Each flag goes to the field index that FillFromTacticOverride reads, written as 1 or 0.
        /// </summary>
        public void SaveTacticOverride(Record r)
        {
            r.KeyField[0] = Id;
            r.IntField[13] = (m_TacticClearance) ? 1 : 0;
            r.IntField[12] = (m_TacticFlatBack) ? 1 : 0;
            r.IntField[10] = (m_TacticOffsideTrap) ? 1 : 0;
            r.IntField[11] = (m_TacticPressing) ? 1 : 0;
            r.IntField[9] = (m_TacticZonal) ? 1 : 0;
            r.IntField[3] = (m_TacticBoxOverload) ? 1 : 0;
            r.IntField[0] = (m_TacticCounterAttack) ? 1 : 0;
            r.IntField[4] = (m_TacticFullBackRush) ? 1 : 0;
            r.IntField[7] = (m_TacticSideOverload) ? 1 : 0;
            r.IntField[5] = (m_TacticTargetMan) ? 1 : 0;
            r.IntField[6] = (m_TacticTheHole) ? 1 : 0;
            r.IntField[2] = (m_TacticThirdMan) ? 1 : 0;
            r.IntField[8] = (m_TacticTotalFootball) ? 1 : 0;
            r.IntField[1] = (m_TacticWingPlay) ? 1 : 0;
        }

        /// <summary>
        /// Writes only m_country_id, so a national team also stores its club country id, possibly
        /// after LinkCountry rewrote it.
        /// </summary>
        public void SaveTeamCountry(Record r)
        {
            r.KeyField[0] = Id;
            r.IntField[0] = (m_country_id);
        }

        public void SaveKitclash(Record r)
        {
            r.KeyField[0] = Id;
            r.IntField[0] = m_kitclashid;
        }

        /// <summary>
        /// Does nothing when no language table is loaded. Names 1 to 3 are always written under Id.
        /// The full name is written only when m_SaveFullName is set; otherwise it is removed, so
        /// the table never keeps a copy of the display name.
        /// </summary>
        public void SaveLangTable()
        {
            if (FifaEnvironment.Language != null)
            {
                if (m_SaveFullName)
                {
                    FifaEnvironment.Language.SetTeamString(Id, 0, m_FullName);
                }
                else
                {
                    FifaEnvironment.Language.RemoveTeamString(Id, 0);
                }
                FifaEnvironment.Language.SetTeamString(Id, 1, m_ShortName);
                FifaEnvironment.Language.SetTeamString(Id, 2, m_Name);
                FifaEnvironment.Language.SetTeamString(Id, 3, m_ScoreBoardName);
            }
        }

        /// <summary>
        /// Writes the nationality id; zero marks a club.
        /// </summary>
        public void SaveInternational(Record r)
        {
            r.KeyField[0] = Id;
            r.IntField[0] = (m_nationalityid);
        }

        /// <summary>
        /// Returns without touching the record when the entry has no player. Otherwise the key is
        /// team id plus player id, field 2 holds the contract end year and field 3 holds the
        /// transfer flag as 1 or 0.
        /// </summary>
        public void SavePlayerLink(Record r, TeamPlayer teamPlayer)
        {
            if (teamPlayer.m_Player == null) return;
            r.KeyField[0] = Id;
            r.KeyField[1] = teamPlayer.m_Player.Id;
            r.IntField[0] = teamPlayer.m_jerseynumber;
            r.IntField[1] = teamPlayer.m_position;
            r.IntField[3] = teamPlayer.m_transferdone ? 1 : 0;
            r.IntField[2] = teamPlayer.m_yearcontractvalidtil;
        }

        // GUI  ########################################################################

        public string GuiLogoBaseFileName()
        {
            // Path without extension; callers append ".big". The static overload builds the same
            // path for any team id.
            return @"data/gui/assetCmn/logos/t" + Id.ToString();
        }

        public static string GuiLogoBaseFileName(int teamid)
        {
            return @"data/gui/assetCmn/logos/t" + teamid.ToString();
        }

        /// <summary>
        /// For example, Id 5 reads data/gui/assetCmn/logos/t5.big.
        /// </summary>
        public Bitmap GetGuiLogo()
        {
            string guiLogoFileNameExt = GuiLogoBaseFileName() + ".big";
            return FifaEnvironment.GetBmpFromGui(guiLogoFileNameExt);
        }

        public bool SetGuiLogo(Bitmap bitmap)
        {
            // Passes the "t#" name template, Id and the same logo folder to FifaEnvironment, which
            // does the import.
            return FifaEnvironment.ImportBmpIntoGui("t#", Id, bitmap, "data/gui/assetCmn/logos/");
        }

        public bool SetGuiLogo(Fsh fsh)
        {
            return FifaEnvironment.ImportFshIntoGui("t#", Id, fsh, "data/gui/assetCmn/logos/");
        }

        /// <summary>
        /// Deletes the same ".big" path that GetGuiLogo reads.
        /// </summary>
        public bool DeleteGuiLogo()
        {
            string guiLogoFileNameExt = GuiLogoBaseFileName() + ".big";
            return FifaEnvironment.DeleteFileFromGui(guiLogoFileNameExt);
        }

        /// <summary>
        /// Banner counterpart of GuiLogoBaseFileName, in a different folder and with a "bnr_"
        /// prefix.
        /// </summary>
        public string GuiBannerBaseFileName()
        {
            return @"data/gui/assets/banners/bnr_" + Id.ToString();
        }

        public static string GuiBannerBaseFileName(int teamid)
        {
            return @"data/gui/assets/banners/bnr_" + teamid.ToString();
        }

        /// <summary>
        /// For example, Id 5 reads data/gui/assets/banners/bnr_5.big.
        /// </summary>
        public Bitmap GetGuiBanner()
        {
            string guiBannerFileNameExt = GuiBannerBaseFileName() + ".big";
            return FifaEnvironment.GetBmpFromGui(guiBannerFileNameExt);
        }

        public bool SetGuiBanner(Bitmap bitmap)
        {
            // Passes the "bnr_#" template, Id and the banner folder to FifaEnvironment.
            return FifaEnvironment.ImportBmpIntoGui("bnr_#", Id, bitmap, "data/gui/assets/banners/");
        }

        public bool SetGuiBanner(Fsh fsh)
        {
            return FifaEnvironment.ImportFshIntoGui("bnr_#", Id, fsh, "data/gui/assets/banners/");
        }

        public bool DeleteGuiBanner()
        {
            string guiBannerFileNameExt = GuiBannerBaseFileName() + ".big";
            return FifaEnvironment.DeleteFileFromGui(guiBannerFileNameExt);
        }

        // ZDATA  ########################################################################

        public Bitmap GetGameLogo()
        {
            // Reads from the file named by GameLogoFileName, passing index 0 to GetBmpFromZdata.
            string zdataGameLogoFileNameExt = GameLogoFileName();
            return FifaEnvironment.GetBmpFromZdata(zdataGameLogoFileNameExt, 0);
        }

        /// <summary>
        /// For example, teamid 5 gives "t122__5.fsh". The instance overload builds the same name
        /// from Id.
        /// </summary>
        public static string GameLogoFileName(int teamid)
        {
            return "t122__" + teamid.ToString() + ".fsh";
        }

        public string GameLogoFileName()
        {
            return "t122__" + Id.ToString() + ".fsh";
        }

        public bool SetGameLogo(Bitmap bitmap)
        {
            // The bitmap overload passes a name template with Id, while the Fsh overload imports
            // under the full name from GameLogoFileName.
            return FifaEnvironment.ImportBmpIntoZdata("t122__#.fsh", Id, bitmap);
        }

        public bool SetGameLogo(Fsh fsh)
        {
            string zdataGameLogoFileNameExt = GameLogoFileName();
            return FifaEnvironment.ImportFshIntoZdataAs(fsh, zdataGameLogoFileNameExt);
        }

        public bool DeleteGameLogo()
        {
            return FifaEnvironment.DeleteFromZdata(GameLogoFileName());
        }

        /// <summary>
        /// For example, teamid 5 gives "t13__5_0_0.fsh".
        /// </summary>
        public static string FlagsFileName(int teamid)
        {
            return "t13__" + teamid.ToString() + "_0_0.fsh";
        }

        public string FlagsFileName()
        {
            return "t13__" + Id.ToString() + "_0_0.fsh";
        }

        /// <summary>
        /// Returns every bitmap that GetBmpsFromZdata reads from the flags file, as an array.
        /// </summary>
        public Bitmap[] GetFlags()
        {
            string zdataFlagsFileNameExt = FlagsFileName();
            return FifaEnvironment.GetBmpsFromZdata(zdataFlagsFileNameExt);
        }

        public bool SetFlags(Bitmap[] bitmaps)
        {
            return FifaEnvironment.ImportBmpsIntoZdata("t13__#_0_0.fsh", Id, bitmaps);
        }

        public bool SetFlags(Fsh fsh)
        {
            string zdataFlagsFileNameExt = FlagsFileName();
            return FifaEnvironment.ImportFshIntoZdataAs(fsh, zdataFlagsFileNameExt);
        }

        /// <summary>
        /// The &amp;&amp; short-circuits: with m_genericbanner set, no delete is attempted and the
        /// result is false.
        /// </summary>
        public bool RemoveFlags()
        {
            return (m_genericbanner == false) && (FifaEnvironment.DeleteFromZdata(FlagsFileName()));
        }

        /// <summary>
        /// Takes the entry out of the roster and the player's own team links, then repairs the
        /// line-up. The player must not be null, since NotPlayFor is called on it.
        /// </summary>
        public void RemoveTeamPlayer(TeamPlayer teamPlayer)
        {
            m_Roster.Remove(teamPlayer);
            teamPlayer.m_Player.NotPlayFor(this);
            // A position below 32 is an on-pitch role: the best bench or reserve player takes it,
            // and AssignBench then refills the bench in case a bench player moved up. Position 32
            // is the bench, so only the bench is refilled. Reserves need no repair.
            if (teamPlayer.m_position < 32)
            {
                AssignRoleToSubstitute((ERole)teamPlayer.m_position);
                AssignBench();
            }
            else if (teamPlayer.m_position == 32)
            {
                AssignBench();
            }
            // Any set-piece role the removed player held goes to the best remaining on-pitch
            // player. The player has already left m_Roster, so they cannot be picked again.
            if (m_PlayerCaptain == teamPlayer.m_Player) AssignCaptain();
            if (m_PlayerFreeKick == teamPlayer.m_Player) AssignFreeKick();
            if (m_PlayerPenalty == teamPlayer.m_Player) AssignPenalty();
            if (m_PlayerLeftCorner == teamPlayer.m_Player) AssignLeftCorner();
            if (m_PlayerRightCorner == teamPlayer.m_Player) AssignRightCorner();
        }

        /// <summary>
        /// Does nothing when the player has no entry in this roster.
        /// </summary>
        public void RemoveTeamPlayer(Player player)
        {
            TeamPlayer teamPlayer = m_Roster.SearchTeamPlayer(player);
            if (teamPlayer != null)
            {
                RemoveTeamPlayer(teamPlayer);
            }
        }

        /// <summary>
        /// Uses the current formation, so LinkFormation or InitNewTeam must have set m_Formation.
        /// </summary>
        public void AssignRoles()
        {
            AssignRoles(m_Formation);
        }

        /// <summary>
        /// Rebuilds all positions from the eleven roles of the formation. Up to seven overall-best
        /// players first choose a role, then each role still open is filled by its best player. The
        /// next seven best go to the bench (32) and up to fourteen more to reserves (33). Players
        /// beyond that keep their old positions.
        /// </summary>
        public void AssignRoles(Formation formation)
        {
            Roster playingRoster = new Roster(32);
            ERole[] roles = new ERole[11];
            int nRoles = 11;
            for (int i = 0; i < 11; ++i)
            {
                roles[i] = formation.PlayingRoles[i].Role.RoleId;
            }
            TeamPlayer bestTeamPlayer;
            // classico
            for (int j = 0; j < 7; ++j)
            {
                // scorro in ordine di titolarita'
                bestTeamPlayer = m_Roster.GetBestPlayer();
                if (bestTeamPlayer == null) break;
                // The player picks only from the first nRoles entries, which are the roles not yet
                // taken.
                ERole role = bestTeamPlayer.m_Player.ChooseRole(roles, nRoles);
                bestTeamPlayer.m_position = (int)(role);
                playingRoster.Add(bestTeamPlayer);
                m_Roster.Remove(bestTeamPlayer);
                // The chosen role is dropped by shifting the later entries left and lowering
                // nRoles, so later picks and the second pass skip it.
                for (int i = 0; i < nRoles; ++i)
                {
                    if (role == roles[i])
                    {
                        for (int j2 = i; j2 < (nRoles - 1); ++j2)
                        {
                            roles[j2] = roles[j2 + 1];
                        }
                        --nRoles;
                    }
                }
            }
            // Second pass: each open role takes the best remaining player for that role. It stops
            // at the first role with no candidate, leaving the rest unfilled.
            for (int i = 0; i < nRoles; ++i)
            {
                ERole role = roles[i];
                bestTeamPlayer = m_Roster.GetRoleBestPlayer(role);
                if (bestTeamPlayer == null) break;
                bestTeamPlayer.m_position = (int)(role);
                playingRoster.Add(bestTeamPlayer);
                m_Roster.Remove(bestTeamPlayer);
            }
            for (int j = 0; j < 7; ++j)
            {
                bestTeamPlayer = m_Roster.GetBestPlayer();
                if (bestTeamPlayer == null) break;
                bestTeamPlayer.m_position = 32;
                playingRoster.Add(bestTeamPlayer);
                m_Roster.Remove(bestTeamPlayer);
            }
            for (int j = 0; j < 14; ++j)
            {
                bestTeamPlayer = m_Roster.GetBestPlayer();
                if (bestTeamPlayer == null) break;
                bestTeamPlayer.m_position = 33;
                playingRoster.Add(bestTeamPlayer);
                m_Roster.Remove(bestTeamPlayer);
            }
            // Chosen players were removed while picking so they could not be chosen twice. Adding
            // them back puts them after any players who were not placed.
            foreach (TeamPlayer teamPlayer in playingRoster) m_Roster.Add(teamPlayer);
        }

        /// <summary>
        /// Like the first pass of AssignRoles, but up to eleven players from GetBestTitolar choose
        /// roles. Bench and reserve positions are not changed.
        /// </summary>
        public void AssignTitolarToRoles(Formation formation)
        {
            Roster playingRoster = new Roster(32);
            ERole[] roles = new ERole[11];
            int nRoles = 11;
            for (int i = 0; i < 11; ++i)
            {
                roles[i] = formation.PlayingRoles[i].Role.RoleId;
            }
            TeamPlayer bestTeamPlayer;
            // classico
            for (int j = 0; j < 11; ++j)
            {
                bestTeamPlayer = m_Roster.GetBestTitolar();
                if (bestTeamPlayer == null) break;
                ERole role = bestTeamPlayer.m_Player.ChooseRole(roles, nRoles);
                bestTeamPlayer.m_position = (int)(role);
                playingRoster.Add(bestTeamPlayer);
                m_Roster.Remove(bestTeamPlayer);
                for (int i = 0; i < nRoles; ++i)
                {
                    if (role == roles[i])
                    {
                        for (int j2 = i; j2 < (nRoles - 1); ++j2)
                        {
                            roles[j2] = roles[j2 + 1];
                        }
                        --nRoles;
                    }
                }
            }
            foreach (TeamPlayer teamPlayer in playingRoster) m_Roster.Add(teamPlayer);
        }

        // this assign the best available player to this role
        public void AssignRoleToSubstitute(ERole role)
        {
            // Searches only the bench and reserves (position 32 or more). The strict > keeps the
            // first of equal performers in roster order. With no bench or reserve player, the role
            // stays empty.
            int bestPerformance = -1;  // best is the sub with the best player (per role)
            TeamPlayer bestTeamPlayer = null;
            foreach (TeamPlayer teamPlayer in m_Roster)
            {
                if (teamPlayer.m_position >= 32)
                {
                    int performance = teamPlayer.m_Player.GetRolePerformance(role);
                    if (performance > bestPerformance)
                    {
                        bestPerformance = performance;
                        bestTeamPlayer = teamPlayer;
                    }
                }
            }
            if (bestTeamPlayer != null)
            {
                bestTeamPlayer.m_position = (int)role;
            }
        }

        /// <summary>
        /// Counts bench players, then promotes the first reserve found for each missing place up to
        /// seven. For example, 5 on the bench and 3 reserves leaves 7 on the bench and 1 reserve.
        /// With too few reserves, the bench stays short.
        /// </summary>
        public void AssignBench()
        {
            int nSubs = 0;
            foreach (TeamPlayer teamPlayer in m_Roster)
            {
                if (teamPlayer.m_position == 32) ++nSubs;
            }
            for (int i = nSubs; i < 7; ++i)
            {
                foreach (TeamPlayer teamPlayer in m_Roster)
                {
                    if (teamPlayer.m_position == 33)
                    {
                        teamPlayer.m_position = 32;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Picks the on-pitch player with the highest ComputeMeanAttributes(5). The &gt;= hands
        /// ties to the later player in roster order. With nobody on the pitch, the captain is left
        /// unchanged.
        /// </summary>
        public void AssignCaptain()
        {
            int bestmean = -1;
            int playermean;
            TeamPlayer bestteamplayer = null;
            foreach (TeamPlayer teamPlayer in m_Roster)
            {
                if (teamPlayer.m_position < 32)
                {
                    playermean = teamPlayer.m_Player.ComputeMeanAttributes(5);
                    if (playermean >= bestmean)
                    {
                        bestteamplayer = teamPlayer;
                        bestmean = playermean;
                    }
                }
            }
            if (bestteamplayer != null)
            {
                m_PlayerCaptain = bestteamplayer.m_Player;
                m_captain = m_PlayerCaptain.Id;
            }
        }

        /// <summary>
        /// Same rule as AssignCaptain but ranked by ComputeMeanAttributes(3).
        /// </summary>
        public void AssignPenalty()
        {
            int bestmean = -1;
            int playermean;
            TeamPlayer bestteamplayer = null;
            foreach (TeamPlayer teamPlayer in m_Roster)
            {
                if (teamPlayer.m_position < 32)
                {
                    playermean = teamPlayer.m_Player.ComputeMeanAttributes(3);
                    if (playermean >= bestmean)
                    {
                        bestteamplayer = teamPlayer;
                        bestmean = playermean;
                    }
                }
            }
            if (bestteamplayer != null)
            {
                m_PlayerPenalty = bestteamplayer.m_Player;
                m_penaltytakerid = m_PlayerPenalty.Id;
            }
        }

        /// <summary>
        /// Same rule, ranked by the player's free-kick attribute.
        /// </summary>
        public void AssignFreeKick()
        {
            int bestmean = -1;
            int playermean;
            TeamPlayer bestteamplayer = null;
            foreach (TeamPlayer teamPlayer in m_Roster)
            {
                if (teamPlayer.m_position < 32)
                {
                    playermean = teamPlayer.m_Player.m_freekicks;
                    if (playermean >= bestmean)
                    {
                        bestteamplayer = teamPlayer;
                        bestmean = playermean;
                    }
                }
            }
            if (bestteamplayer != null)
            {
                m_PlayerFreeKick = bestteamplayer.m_Player;
                m_kicktakerid = m_PlayerFreeKick.Id;
            }
        }

        /// <summary>
        /// Ranked by crossing with the same tie rule as AssignRightCorner, so on an unchanged
        /// roster both corners go to the same player.
        /// </summary>
        public void AssignLeftCorner()
        {
            int bestmean = -1;
            int playermean;
            TeamPlayer bestteamplayer = null;
            foreach (TeamPlayer teamPlayer in m_Roster)
            {
                if (teamPlayer.m_position < 32)
                {
                    playermean = teamPlayer.m_Player.m_crossing;
                    if (playermean >= bestmean)
                    {
                        bestteamplayer = teamPlayer;
                        bestmean = playermean;
                    }
                }
            }
            if (bestteamplayer != null)
            {
                m_PlayerLeftCorner = bestteamplayer.m_Player;
                m_leftcornerkicktakerid = m_PlayerLeftCorner.Id;
            }
        }

        /// <summary>
        /// Mirror of AssignLeftCorner for the right corner.
        /// </summary>
        public void AssignRightCorner()
        {
            int bestmean = -1;
            int playermean;
            TeamPlayer bestteamplayer = null;
            foreach (TeamPlayer teamPlayer in m_Roster)
            {
                if (teamPlayer.m_position < 32)
                {
                    playermean = teamPlayer.m_Player.m_crossing;
                    if (playermean >= bestmean)
                    {
                        bestteamplayer = teamPlayer;
                        bestmean = playermean;
                    }
                }
            }
            if (bestteamplayer != null)
            {
                m_PlayerRightCorner = bestteamplayer.m_Player;
                m_rightcornerkicktakerid = m_PlayerRightCorner.Id;
            }
        }

        /// <summary>
        /// A new player starts as a reserve with the first free jersey number. PlayFor registers
        /// the team on the player. Bench and roles are not rebalanced.
        /// </summary>
        public void AddTeamPlayer(TeamPlayer teamPlayer)
        {
            teamPlayer.m_position = 33;
            teamPlayer.m_jerseynumber = m_Roster.GetFreeNumber();
            m_Roster.Add(teamPlayer);
            teamPlayer.m_Player.PlayFor(this);
        }

        public void AddTeamPlayer(Player player)
        {
            // Wraps the player in a new roster entry and adds it through the overload above.
            TeamPlayer teamPlayer = new TeamPlayer(player);
            AddTeamPlayer(teamPlayer);
        }

        // Kits

        public Kit GetKit(int kitType)
        {
            // Kit lookups pass this team's Id and the kit type to the kit list.
            return m_KitList.GetKit(Id, kitType);
        }

        public bool IsKitUsed(int kitType)
        {
            return m_KitList.IsKitUsed(Id, kitType);
        }


        /// <summary>
        /// Total wage divided by the total of average role attributes over the whole roster. For
        /// example, wages 1000 and 3000 with attributes 60 and 40 give 4000 / 100 = 40. Every
        /// roster player must be a CareerPlayer. An empty roster gives 0/0, which is NaN for float.
        /// </summary>
        public float GetWagePerPoint()
        {
            float totalWage = 0f;
            float totalAttribute = 0f;
            foreach (TeamPlayer teamPlayer in m_Roster)
            {
                CareerPlayer careerPlayer = (CareerPlayer)teamPlayer.m_Player;
                totalWage += careerPlayer.m_wage;
                totalAttribute += careerPlayer.GetAverageRoleAttribute();
            }
            return totalWage / totalAttribute;
        }
    }

}
