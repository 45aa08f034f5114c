/*
 * Holds the settings of a tournament or league and its up to 16 turns, each with groups of squads.
 * InitNewTournament fills in defaults, builds the first turn through AddTurn and then picks a free
 * asset id with AutoAsset. The Link methods turn stored ids into League, Country and Stadium
 * references, and LinkLeague also sets the league's back-link to this tournament. The trophy
 * methods build a GUI path from m_AssetId and pass it to FifaEnvironment, while ReplaceTeam and
 * IsPlayingTeam walk turns, groups and squads only up to their stored counts.
 */
using System.Windows.Forms;
using System.Drawing;

namespace FifaLibrary11
{
    public class Tournament : IdObject
    {
        // Data Base fields
        public int m_NTurns;

        // Is it a league of championship?
        public int m_AssetId;
        public League m_League;
        
        // Nationality of the cup (for national cups)
        public int m_CountryId;
        public Country m_Country;
        

        // Descriptor booleans
        public bool m_IsLeague;
        public bool m_QualifyFromThisYear;
        public bool m_IsPlayoff;
        public bool m_AppearsInTournament;
        public bool m_AppearsInCareer;
        public bool m_IsFriendly;

        public string m_ShortName;
        public string m_LongName;

        public string m_CountryName;

        public int m_NYellows;

        public int m_NSubstitutes;

        public int m_FinalStadiumId;
        public Stadium m_FinalStadium;

        public override string ToString()
        {
            // The short name is shown only when it exists and an asset id is set; otherwise Id 7
            // with asset 0 gives "Hidden League 7".
            if (m_ShortName != null && m_AssetId != 0)
                return m_ShortName;

            return "Hidden League " + Id.ToString();
        }

        public string DatabaseString()
        {
            return ToString();
        }

        // Database objects
        public Turn[] m_Turns = new Turn[16];

        public Tournament(int tournamentId):base(tournamentId)
        {
        }

        /// <summary>
        /// The id comes from the record's first key field before Load runs.
        /// </summary>
        public Tournament(Record r):base(r.KeyField[0])
        {
            Load(r);
        }

        // Load data from table
        public void Load(Record r)
        {
        }

        // Initialize with some default values
        public void InitNewTournament()
        {
            m_AppearsInCareer = false;
            m_AppearsInTournament = false;
            m_AssetId = 0;
            m_CountryId = 9999;
            m_CountryName = "N/D";
            m_IsLeague = false;
            m_IsPlayoff = false;
            m_LongName = "Tournament " + Id.ToString();
            m_NTurns = 0;
            m_QualifyFromThisYear = false;
            m_ShortName = "Tournament " + Id.ToString();
            m_NYellows = 3;
            m_NSubstitutes = 5;
            // Only the stadium reference is set here; m_FinalStadiumId keeps its current value.
            m_FinalStadium = (Stadium)FifaEnvironment.Stadiums[0];

            // Builds turn 0 in December, week 0, of the next year, and sets m_NTurns to 1.
            AddTurn(1);

            // The asset id is assigned last, after m_AssetId was reset to 0; because the search
            // starts at 1, this tournament's own 0 never blocks a candidate.
            m_AssetId = AutoAsset();
        }

        // Find the first assetId available
        public static int AutoAsset()
        {
            // Tries ids from 1 to 9998 in order and returns the first that is neither a
            // tournament's asset id nor a league's Id. For example, with assets 1 and 2 and a
            // league 3, it returns 4; when every id is taken it returns 0.
            for (int i = 1; i < 9999; i++)
            {
                bool bFound = false;
                foreach (Tournament t in FifaEnvironment.Tournaments)
                {
                    if (t.m_AssetId == i)
                    {
                        bFound = true;
                        break;
                    }
                }

                if (!bFound)
                {
                    foreach (League l in FifaEnvironment.Leagues)
                    {
                        if (l.Id == i)
                        {
                            bFound = true;
                            break;
                        }
                    }
                    if (!bFound)
                        return i;
                }
            }

            return 0;
        }

        // Link to a league
        public void LinkLeague(LeagueList leagueList)
        {
            // The asset id is also the league id, and the back-link is set only when a league is
            // found.
            m_League = (League)leagueList.SearchId(m_AssetId);
            if (m_League != null)
                m_League.m_Tournament = this;
        }

        // Link to a country
        public void LinkCountry(CountryList countryList)
        {
            // The ids 9999 and 1800 both mean no country, so no search is made.
            if (m_CountryId == 9999 || m_CountryId == 1800)
            {
                m_Country = null;
                return;
            }

            m_Country = countryList.SearchNationalTeamId(m_CountryId);

            // An id with no matching national team is reset to 9999, which later calls treat as no
            // country.
            if (m_Country == null)
                m_CountryId = 9999;
        }

        // Link to a stadium
        public void LinkStadium(StadiumList stadiumList)
        {
            // Replaces the default stadium from InitNewTournament with the one found by
            // m_FinalStadiumId.
            m_FinalStadium = (Stadium)stadiumList.SearchId(m_FinalStadiumId);
        }

        // Return trophy BaseFileName
        public static string TrophyBaseFileName(int assetId)
        {
            return "data/gui/assetCmn/trophies/tr" + assetId.ToString();
        }

        // Return trophy BaseFileName
        public string TrophyBaseFileName()
        {
            return "data/gui/assetCmn/trophies/tr" + m_AssetId.ToString();
        }

        // Get the trophy for a tournament or league
        public Bitmap GetTrophy()
        {
                string fileName = TrophyBaseFileName() + ".big";
                return FifaEnvironment.GetBmpFromGui(fileName);
        }

        // Set the trophy for a tournament or league
        public bool SetTrophy(Bitmap bitmap)
        {
            return FifaEnvironment.ImportBmpIntoGui("tr#", m_AssetId, bitmap, "data/gui/assetCmn/trophies/");

        }

        // Set the trophy for a tournament or league
        public bool SetTrophy(Fsh fsh)
        {
            return FifaEnvironment.ImportFshIntoGui("tr#", m_AssetId, fsh, "data/gui/assetCmn/trophies/");
        }

        // Delete the trophy for a tournament or league
        public bool DeleteTrophy()
        {
                // This is the same path as TrophyBaseFileName() plus ".big", the file GetTrophy
                // reads.
                string fileName = "data/gui/assetCmn/trophies/tr" + m_AssetId.ToString() + ".big";
                return FifaEnvironment.DeleteFileFromGui(fileName);
        }

        // Add/Remove Turns
        public Turn AddTurn(int nTurns)
        {
            Turn t = new Turn();

            // nTurns is the turn count after adding, and the new turn goes to index nTurns - 1.
            // m_Turns has 16 slots, so nTurns must be from 1 to 16.
            if (nTurns == 1)
            {
                t.m_StartMonth = 12;
                t.m_EndMonth = 12;
                t.m_StartNextYear = true;
                t.m_EndNextYear = true;
                t.m_StartWeek = 0;
                t.m_EndWeek = 0;
            }
            else
            {
                // Get last turn dates
                int week = m_Turns[nTurns - 2].m_StartWeek;
                int month = m_Turns[nTurns - 2].m_StartMonth;
                bool nextYear = m_Turns[nTurns - 2].m_StartNextYear;

                // Calculate new turn dates
                week--;
                if (week < 0)
                {
                    week = 3;
                    month--;
                    if (month == 0)
                    {
                        month = 12;
                        nextYear = false;
                    }
                }

                // Set new turn dates
                t.m_StartMonth = month;
                t.m_EndMonth = month;
                t.m_StartNextYear = nextYear;
                t.m_EndNextYear = nextYear;
                t.m_StartWeek = week;
                t.m_EndWeek = week;
            }

            // Set default calendar
            t.m_Monday = 0;
            t.m_Tuesday = 0;
            t.m_Wednesday = 0;
            t.m_Thursday = 0;
            t.m_Friday = 0;
            t.m_Saturday = 0;
            // Under this default calendar, matches are scheduled only on Sunday, with the value 7.
            t.m_Sunday = 7;

            t.m_UseAwayGoalRule = true;

            // Set Turn Fields
            t.m_TurnId = nTurns - 1;
            t.m_NGroups = 0;
            t.m_Tournament = this;
            t.m_NGames = 1;
            if (t.m_TurnId == 0)
                t.m_Stage = t.m_TurnId;
            else
                t.m_Stage = t.m_TurnId + 1;

            t.ToString();

            // Add a new group
            t.AddGroup(1);

            // Add to Turn array and tournament
            m_Turns[nTurns - 1] = t;
            m_NTurns = nTurns;
            
            return t;
        }
        // Replace old team name/id with new team name/id
        public void ReplaceTeam(Team currentTeam, Team team)
        {
            // A null on either side leaves every squad unchanged.
            if (currentTeam == null || team == null)
                return;

            int oldTeamId = currentTeam.Id;
            int newTeamId = team.Id;
            string newTeamName = team.m_Name;

            // Every squad with the old id is changed, not only the first one, and its medium name
            // is copied from the new team.
            for (int i = 0; i < m_NTurns; i++)
            {
                Turn t = m_Turns[i];
                for (int j = 0; j < t.m_NGroups; j++)
                {
                    Group g = t.m_Groups[j];
                    for (int k = 0; k < g.m_NSquads; k++)
                    {
                        Squad s = g.m_Squads[k];
                        if (s.m_TeamId == oldTeamId)
                        {
                            s.m_TeamId = newTeamId;
                            s.m_MediumName = newTeamName;
                        }
                    }
                }
            }

        }

        // Return if a team plays in this tournament or league
        public bool IsPlayingTeam(Team team)
        {
            if (team == null)
                return false;

            // The search stops at the first squad whose team id matches.
            for (int i = 0; i < m_NTurns; i++)
            {
                Turn t = m_Turns[i];
                for (int j = 0; j < t.m_NGroups; j++)
                {
                    Group g = t.m_Groups[j];
                    for (int k = 0; k < g.m_NSquads; k++)
                    {
                        Squad s = g.m_Squads[k];
                        if (s.m_TeamId == team.Id)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;

        }
    }
}
