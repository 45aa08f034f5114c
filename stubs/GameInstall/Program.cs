// Stands in for an installed copy of the game, which cannot be had here: writes a small install
// (databases, archives, pictures, career save, models, commentary) into a folder from this
// program's own code and registers the folder in the registry under the edition's key
// (HKLM\SOFTWARE\EA SPORTS\<edition key>: "Install Dir", "Locale"), as the library looks for it.
// Usage: GameInstall <folder> [edition]; edition is one of 10 (default), 10Demo, 09, 08, 07,
// Euro08, 11.
using System;
using System.IO;
using Microsoft.Win32;

namespace GameInstall
{
    public static class Program
    {
        public const string EaSportsKey = @"SOFTWARE\EA SPORTS";
        public const string DefaultEdition = "10";
        public const string Locale = "en";

        /// <summary>
        /// Per edition: the registry key under SOFTWARE\EA SPORTS, and where it keeps fifa.db and
        /// the language db relative to the install folder.
        /// </summary>
        private static readonly string[,] s_Editions =
        {
            { "10", "FIFA 10", @"data\cmn\fifa.db", @"data\cmn\fe\eng.db" },
            { "10Demo", "FIFA 10 - Demo", @"data\cmn\fifa.db", @"data\cmn\fe\eng.db" },
            { "09", "FIFA 09", @"data\cmn\fifa.db", @"data\cmn\fe\eng.db" },
            { "08", "FIFA 08", @"data\cmn\fifa.db", @"data\cmn\fe\eng.db" },
            { "07", "FIFA 07", @"data\cmn\fifa.db", @"data\cmn\fe\eng.db" },
            { "Euro08", "UEFA EURO 2008 Demo", @"data\cmn\dbase.db", @"data\cmn\fe\eng.db" },
            { "11", "FIFA 11", @"Game\data\db\fifa_ng_db.db", @"Game\data\loc\eng.db" },
        };

        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: GameInstall <folder> [10|10Demo|09|08|07|Euro08|11]");
                return 1;
            }
            string root = Path.GetFullPath(args[0]);
            string edition = args.Length > 1 ? args[1] : DefaultEdition;
            Make(root, edition);
            Console.WriteLine("Stand-in install of edition " + edition + " written to " + root + " and registered as " + RegistryKey(edition));
            return 0;
        }

        /// <summary>Writes the stand-in install into rootFolder and registers it for the edition.</summary>
        public static void Make(string rootFolder, string edition)
        {
            int e = EditionIndex(edition);
            Directory.CreateDirectory(rootFolder);
            FifaDb.Write(FilePath(rootFolder, s_Editions[e, 2]));
            FifaDb.WriteLanguage(FilePath(rootFolder, s_Editions[e, 3]));
            Pictures.Write(rootFolder);
            Models.Write(rootFolder);
            Commentary.Write(rootFolder);
            Archives.Write(rootFolder);
            Register(rootFolder, edition);
        }

        #region Registry
        /// <summary>The full key (below HKLM) the edition is registered under.</summary>
        public static string RegistryKey(string edition)
        {
            return EaSportsKey + @"\" + s_Editions[EditionIndex(edition), 1];
        }

        public static void Register(string rootFolder, string edition)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(RegistryKey(edition)))
            {
                key.SetValue("Install Dir", rootFolder);
                key.SetValue("Locale", Locale);
            }
        }

        /// <summary>Removes every edition's registration (the whole SOFTWARE\EA SPORTS key).</summary>
        public static void UnregisterAll()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(EaSportsKey))
            {
                if (key == null)
                    return;
            }
            Registry.LocalMachine.DeleteSubKeyTree(EaSportsKey);
        }
        #endregion

        private static int EditionIndex(string edition)
        {
            for (int i = 0; i < s_Editions.GetLength(0); i++)
                if (string.Equals(s_Editions[i, 0], edition, StringComparison.OrdinalIgnoreCase))
                    return i;
            throw new ArgumentException("unknown edition " + edition);
        }

        /// <summary>A path below rootFolder given with backslashes, in this system's form.</summary>
        public static string FilePath(string rootFolder, string relative)
        {
            return Path.Combine(rootFolder, relative.Replace('\\', Path.DirectorySeparatorChar));
        }
    }
}
