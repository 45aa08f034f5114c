namespace FifaLibrary11
{
    public class LeagueList : IdArrayList
    {
        public LeagueList() : base(typeof(League)) { }

        public LeagueList(DbFile fifaDbFile) : base(typeof(League))
        {
            Load(fifaDbFile);
        }

        public void Load(DbFile fifaDbFile)
        {
            Table t = fifaDbFile.Table[TI.leagues];
            MinId = 1;
            MaxId = 9998;
            Clear();
            for (int i = 0; i < t.NRecords; i++)
                InsertId(new League(t.Records[i]));
        }

        /// <summary>
        /// Each link (key 0 the league, key 1 the team) adds the team to its league and the league
        /// to the team. The teams are those of FifaEnvironment.Teams.
        /// </summary>
        public void FillFromLeagueTeamLinks(Table leagueTeamLinksTable)
        {
            foreach (League league in this)
                league.m_PlayingTeams.Clear();
            if (FifaEnvironment.Teams == null)
                return;
            for (int i = 0; i < leagueTeamLinksTable.NRecords; i++)
            {
                Record r = leagueTeamLinksTable.Records[i];
                League league = (League)SearchId(r.KeyField[0]);
                Team team = (Team)FifaEnvironment.Teams.SearchId(r.KeyField[1]);
                if (league == null || team == null)
                    continue;
                league.m_PlayingTeams.Add(team);
                team.LinkLeague(league);
            }
        }

        public void LinkCountry(CountryList countryList)
        {
            foreach (League league in this)
                league.LinkCountry(countryList);
        }

        public void Save(DbFile fifaDbFile)
        {
            SaveLeagues(fifaDbFile);
            SaveLeagueTeamLinks(fifaDbFile.Table[TI.leagueteamlinks]);
        }

        /// <summary>The leagues go to the database, the league-team links to the career file.</summary>
        public void Save(DbFile fifaDbFile, CareerFile careerFile)
        {
            SaveLeagues(fifaDbFile);
            SaveLeagueTeamLinks(careerFile.CareerTables[CTI.leagueteamlinks]);
        }

        private void SaveLeagues(DbFile fifaDbFile)
        {
            Table t = fifaDbFile.Table[TI.leagues];
            t.ResizeRecords(Count);
            int i = 0;
            foreach (League league in this)
                league.Save(t.Records[i++]);
        }

        /// <summary>
        /// Writes one link per team playing in a league, as the teams' league lists say. Without
        /// loaded teams (none, or emptied by Close) the links are left as they are.
        /// </summary>
        private void SaveLeagueTeamLinks(Table linkTable)
        {
            if (FifaEnvironment.Teams == null || FifaEnvironment.Teams.Count == 0)
                return;
            int n = 0;
            foreach (League league in this)
                foreach (Team team in FifaEnvironment.Teams)
                    if (team.IsPlayingInLeague(league)) n++;
            linkTable.ResizeRecords(n);
            n = 0;
            foreach (League league in this)
            {
                foreach (Team team in FifaEnvironment.Teams)
                {
                    if (!team.IsPlayingInLeague(league))
                        continue;
                    Record r = linkTable.Records[n++];
                    r.KeyField[0] = league.Id;
                    r.KeyField[1] = team.Id;
                }
            }
        }
    }
}
