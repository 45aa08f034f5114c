// Stands in for an installed copy of the game, which cannot be had here: writes a small install
// (databases, archives, pictures, career save, models, commentary) into a folder from this
// program's own code and registers the folder in the registry under the edition's key
// (HKLM\SOFTWARE\EA SPORTS\<edition key>: "Install Dir", "Locale"), as the library looks for it.
// Usage: GameInstall <folder> [edition]; edition is one of 10 (default), 10Demo, 09, 08, 07,
// Euro08, 11.
using System;
using System.IO;
using System.Runtime.InteropServices;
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
            DbWriter fifaDb = FifaDb.Build();
            fifaDb.Write(FilePath(rootFolder, s_Editions[e, 2]));
            FifaDb.WriteLanguage(FilePath(rootFolder, s_Editions[e, 3]));
            Pictures.Write(rootFolder);
            Career.Write(rootFolder, fifaDb);
            Models.Write(rootFolder);
            Commentary.Write(rootFolder);
            ObjectTextures.Write(rootFolder);
            Archives.Write(rootFolder);
            // This edition names its fat index data\file.fat (the zdata archives sit beside it).
            if (s_Editions[e, 0] == "Euro08")
                File.Copy(FilePath(rootFolder, @"data\fifa.fat"), FilePath(rootFolder, @"data\file.fat"), true);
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
            KeepKeyNameCase(edition);
        }

        /// <summary>
        /// Mono keeps HKLM as folders (MachineRegistry) and lower-cases every key name, so its
        /// GetSubKeyNames would give "fifa 10" where Windows gives "FIFA 10". A link with the
        /// key's own name to Mono's folder makes the key listed under that name as well.
        /// </summary>
        private static void KeepKeyNameCase(string edition)
        {
            string name = s_Editions[EditionIndex(edition), 1];
            string parent = EaSportsFolder;
            string link = Path.Combine(parent, name);
            if (Type.GetType("Mono.Runtime") == null || !Directory.Exists(Path.Combine(parent, name.ToLowerInvariant())) || Directory.Exists(link))
                return;
            symlink(name.ToLowerInvariant(), link);
        }

        /// <summary>Mono's HKLM folder: $MONO_REGISTRY_PATH/LocalMachine, by default under /etc/mono/registry.</summary>
        private static string MachineRegistry
        {
            get { return Path.Combine(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") ?? "/etc/mono/registry", "LocalMachine"); }
        }

        /// <summary>Mono's folder of the SOFTWARE\EA SPORTS key.</summary>
        private static string EaSportsFolder
        {
            get { return Path.Combine(MachineRegistry, EaSportsKey.ToLowerInvariant().Replace('\\', '/')); }
        }

        [DllImport("libc")]
        private static extern int symlink(string target, string linkPath);

        [DllImport("libc")]
        private static extern int unlink(string path);

        /// <summary>Removes every edition's registration (the whole SOFTWARE\EA SPORTS key).</summary>
        public static void UnregisterAll()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(EaSportsKey))
            {
                if (key == null)
                    return;
            }
            // Mono cannot delete a tree holding the links KeepKeyNameCase made: they go first.
            string parent = EaSportsFolder;
            if (Directory.Exists(parent))
                foreach (string dir in Directory.GetDirectories(parent))
                    if (Path.GetFileName(dir) != Path.GetFileName(dir).ToLowerInvariant())
                        unlink(dir);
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
