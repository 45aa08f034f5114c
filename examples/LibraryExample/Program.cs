// The library used as a program would use it: find the installed game (the stand-in made by
// stubs/GameInstall), open its databases and print what they hold.
using System;
using FifaLibrary11;

namespace LibraryExample
{
    public static class Program
    {
        public static int Main()
        {
            // With no installation found, the program exits with 1 before any database is touched.
            if (!FifaEnvironment.Initialize())
            {
                Console.WriteLine("No installed game is registered (make one with stubs/GameInstall).");
                return 1;
            }
            Console.WriteLine("Game folder:   " + FifaEnvironment.RootDir);
            Console.WriteLine("Launch folder: " + FifaEnvironment.LaunchDir);
            // The || stops early, so the language database is opened only if fifa.db opened. The
            // team names below need both.
            if (!FifaEnvironment.OpenFifaDb() || !FifaEnvironment.OpenLangDb())
                return 1;

            DbFile db = FifaEnvironment.FifaDb;
            Console.WriteLine(FifaEnvironment.FifaDbFileName + ": " + db.Table.Length + " tables");
            Table teams = db.Table[TI.teams];
            // Raw records are printed straight from the table; the lists are not needed for this
            // part.
            foreach (Record r in teams.Records)
                Console.WriteLine("  team " + r.KeyField[0] + ": " + r.StringField[0] + " / " +
                    FifaEnvironment.Language.GetTeamString(r.KeyField[0], Language.ETeamStringType.Full));
            Console.WriteLine("  " + db.Table[TI.players].NRecords + " players, " + db.Table[TI.leagues].NRecords + " league(s), " +
                db.Table[TI.stadiums].NRecords + " stadiums, " + db.Table[TI.rtsg].NRecords + " tournament groups");

            // Without the fat file only the table counts above are printed, and the program still
            // exits with 0.
            if (FifaEnvironment.OpenFat())
            {
                FifaEnvironment.LoadLists();
                Console.WriteLine("Lists: " + FifaEnvironment.Teams.Count + " teams, " + FifaEnvironment.Players.Count + " players, " +
                    FifaEnvironment.Tournaments.Count + " tournaments, " + FifaEnvironment.Balls.Count + " balls");
                foreach (Team team in FifaEnvironment.Teams)
                    Console.WriteLine("  " + team.m_Name + " plays at " + team.m_Stadium + " with " + team.m_Roster.Count + " players");

                // one team with its players (position below 32 a role, 32 bench, 33 reserve)
                Team first = (Team)FifaEnvironment.Teams[0];
                Console.WriteLine(first.m_Name + " (captain " + first.m_PlayerCaptain + "):");
                foreach (TeamPlayer teamPlayer in first.m_Roster)
                    Console.WriteLine("  " + teamPlayer.m_jerseynumber.ToString().PadLeft(2) + " " + teamPlayer.m_Player +
                        (teamPlayer.m_position < 32 ? " as " + (ERole)teamPlayer.m_position : teamPlayer.m_position == 32 ? " on the bench" : " in reserve"));

                // change one value and save it into fifa.db
                first.m_teamchemistry = first.m_teamchemistry % 100 + 1;
                // The list is written into the tables before SaveFifaDb writes the file. In the
                // other order the file would keep the old value.
                FifaEnvironment.SaveLists(EFifaObjects.FifaTeam);
                FifaEnvironment.SaveFifaDb();
                Console.WriteLine("Saved " + first.m_Name + " with team chemistry " + first.m_teamchemistry);
            }
            return 0;
        }
    }
}
