using System;

namespace FifaLibrary11
{
    /// <summary>
    /// The teams, with what teamwrite, kitclash, tactic_override, teamplayerlinks, international_ids
    /// and team_country say of them. Save writes back only the tables that were read.
    /// </summary>
    public class TeamList : IdArrayList
    {
        protected bool m_PlayerLinksFilled;
        private bool m_InternationalIdsFilled;
        private bool m_TeamCountryFilled;

        public TeamList(Type type) : base(type) { }

        public TeamList(DbFile fifaDbFile) : base(typeof(Team)) { Load(fifaDbFile); }

        #region Load
        /// <summary>
        /// Team ids span the limits of int 0 (the generic kit id) of the teams table.
        /// </summary>
        public void Load(DbFile fifaDbFile)
        {
            Table t = fifaDbFile.Table[TI.teams];
            MinId = t.TableDescriptor.MinValues[0];
            MaxId = t.TableDescriptor.MaxValues[0];
            Clear();
            for (int i = 0; i < t.NRecords; i++)
                InsertId(new Team(t.Records[i]));
            FillFromTeamwrite(fifaDbFile.Table[TI.teamwrite]);
            FillFromKitclash(fifaDbFile.Table[TI.kitclash]);
            FillFromTacticOverride(fifaDbFile.Table[TI.tactic_override]);
        }

        public void FillFromTeamwrite(Table t)
        {
            FillFromRecords(t, (team, r) => team.FillFromTeamwrite(r));
        }

        public void FillFromKitclash(Table t)
        {
            FillFromRecords(t, (team, r) => team.FillFromKitclash(r));
        }

        public void FillFromTacticOverride(Table t)
        {
            FillFromRecords(t, (team, r) => team.FillFromTacticOverride(r));
        }

        public void FillFromTeamplayerlinks(DbFile fifaDbFile)
        {
            FillFromTeamplayerlinks(fifaDbFile.Table[TI.teamplayerlinks]);
        }

        /// <summary>
        /// Key 0 is the team, key 1 the player, looked up in FifaEnvironment.Players; ints 0..3 are
        /// the jersey number, the position, the contract year and the transfer flag. Links to a
        /// missing team or player are dropped.
        /// </summary>
        public void FillFromTeamplayerlinks(Table t)
        {
            foreach (Team team in this) team.m_Roster.Clear();
            for (int i = 0; i < t.NRecords; i++)
            {
                Record r = t.Records[i];
                Team team = (Team)SearchId(r.KeyField[0]);
                Player player = (FifaEnvironment.Players == null) ? null : (Player)FifaEnvironment.Players.SearchId(r.KeyField[1]);
                if (team == null || player == null) continue;
                TeamPlayer teamPlayer = new TeamPlayer(player);
                teamPlayer.m_jerseynumber = r.GetAndCheckIntField(0);
                teamPlayer.m_position = r.GetAndCheckIntField(1);
                teamPlayer.m_yearcontractvalidtil = r.GetAndCheckIntField(2);
                teamPlayer.m_transferdone = (r.GetAndCheckIntField(3) != 0);
                team.m_Roster.Add(teamPlayer);
                player.PlayFor(team);
            }
            m_PlayerLinksFilled = true;
        }

        public void FillFromInternationalIds(DbFile fifaDbFile)
        {
            FillFromRecords(fifaDbFile.Table[TI.international_ids], (team, r) => team.m_nationalityid = r.GetAndCheckIntField(0));
            m_InternationalIdsFilled = true;
        }

        public void FillFromTeamCountry(DbFile fifaDbFile)
        {
            FillFromRecords(fifaDbFile.Table[TI.team_country], (team, r) => team.m_country_id = r.GetAndCheckIntField(0));
            m_TeamCountryFilled = true;
        }

        /// <summary>Gives each record to the team whose id is its key 0; records of a missing team are skipped.</summary>
        private void FillFromRecords(Table t, Action<Team, Record> fill)
        {
            for (int i = 0; i < t.NRecords; i++)
            {
                Team team = (Team)SearchId(t.Records[i].KeyField[0]);
                if (team != null) fill(team, t.Records[i]);
            }
        }
        #endregion

        #region Link
        public void LinkOpponent(TeamList teamList)
        {
            foreach (Team team in this) team.LinkTeam(teamList);
        }

        /// <summary>Each team gets the kits of the list whose team id is its own.</summary>
        public void LinkKits(KitList kitList)
        {
            foreach (Team team in this) team.m_KitList.Clear();
            foreach (Kit kit in kitList)
            {
                Team team = (Team)SearchId(kit.m_teamid);
                if (team != null) team.m_KitList.InsertId(kit);
            }
        }

        public void LinkPlayer(PlayerList playerList)
        {
            foreach (Team team in this) team.LinkPlayer(playerList);
        }

        public void LinkCountry(CountryList countryList)
        {
            foreach (Team team in this) team.LinkCountry(countryList);
        }

        public void LinkBall(BallList ballList)
        {
            foreach (Team team in this) team.LinkBall(ballList);
        }

        public void LinkAdboards(AdboardList adboardList)
        {
            foreach (Team team in this) team.LinkAdboards(adboardList);
        }

        public void LinkFormation(FormationList formationList)
        {
            foreach (Team team in this) team.LinkFormation(formationList);
        }

        public void LinkStadiums(StadiumList stadiumList)
        {
            foreach (Team team in this) team.LinkStadium(stadiumList);
        }
        #endregion

        #region Save
        public void Save(DbFile fifaDbFile)
        {
            SaveTeams(fifaDbFile.Table[TI.teams], fifaDbFile.Table[TI.teamwrite]);

            // only the teams with a clash kit or a tactic set have a kitclash or tactic_override record
            SaveWhere(fifaDbFile.Table[TI.kitclash], team => team.m_kitclashid != 0, (team, r) => team.SaveKitclash(r));
            SaveWhere(fifaDbFile.Table[TI.tactic_override], team => team.HasTactics(), (team, r) => team.SaveTacticOverride(r));

            if (m_PlayerLinksFilled) SavePlayerLinks(fifaDbFile.Table[TI.teamplayerlinks]);

            if (m_InternationalIdsFilled)
                SaveWhere(fifaDbFile.Table[TI.international_ids], team => team.IsNationalTeam(), (team, r) => team.SaveInternational(r));

            if (m_TeamCountryFilled)
                SaveWhere(fifaDbFile.Table[TI.team_country], team => team.m_country_id != 0, (team, r) => team.SaveTeamCountry(r));

            foreach (Team team in this) team.SaveLangTable();
        }

        /// <summary>Writes every team into the teams and teamwrite tables, resized to the list.</summary>
        protected void SaveTeams(Table teams, Table teamwrite)
        {
            teams.ResizeRecords(Count);
            teamwrite.ResizeRecords(Count);
            int i = 0;
            foreach (Team team in this)
            {
                team.SaveTeam(teams.Records[i]);
                team.SaveTeamWrite(teamwrite.Records[i++]);
            }
        }

        /// <summary>Writes the teams that has accepts, in list order, into t, resized to their number.</summary>
        private void SaveWhere(Table t, Predicate<Team> has, Action<Team, Record> save)
        {
            int n = 0;
            foreach (Team team in this) if (has(team)) n++;
            t.ResizeRecords(n);
            int i = 0;
            foreach (Team team in this) if (has(team)) save(team, t.Records[i++]);
        }

        /// <summary>Writes every team's roster into teamplayerlinks, resized to the linked players.</summary>
        protected void SavePlayerLinks(Table t)
        {
            int n = 0;
            foreach (Team team in this)
                foreach (TeamPlayer teamPlayer in team.m_Roster)
                    if (teamPlayer.m_Player != null) n++;
            t.ResizeRecords(n);
            int i = 0;
            foreach (Team team in this)
                foreach (TeamPlayer teamPlayer in team.m_Roster)
                    if (teamPlayer.m_Player != null) team.SavePlayerLink(t.Records[i++], teamPlayer);
        }
        #endregion
    }
}
