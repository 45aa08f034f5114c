/*
 * Finds installed EA Sports football games through the Windows registry and builds paths to their
 * database and language files. Every lookup goes through GetString, which reads a named value
 * under a key of HKEY_LOCAL_MACHINE and removes one trailing backslash. It returns null when the
 * key or the value is absent. The generic methods take a full key path, such as the one
 * GetLatestFifaInstalled returns, while the numbered variants hard-code one release's key and add
 * that release's own folder layout. Language file names come from the registry Locale value
 * through ConvertLanguageToFileName, and nothing is cached, so each call reads the registry again.
 */
namespace FifaLibrary11
{
	using System;
	using Microsoft.Win32;

	/// <summary>
	/// Every member is static, so the class is used without creating an instance and holds no
	/// per-object state.
	/// </summary>
	public class RegistryInfo
	{
        /// <summary>
        /// The game argument is a key path relative to HKEY_LOCAL_MACHINE, such as "SOFTWARE\EA
        /// SPORTS\FIFA 09". Null comes back when either the key or the named value is missing. A
        /// value stored as a non-string registry type makes the cast throw InvalidCastException.
        /// </summary>
        private static string GetString(string game, string valueName)
		{
			string path = null;
			var rk = Registry.LocalMachine.OpenSubKey(game);
			if (rk != null)
			{
				path = (string)rk.GetValue(valueName);
				// Only one trailing backslash is removed, so "C:\Games\FIFA 11\" becomes
				// "C:\Games\FIFA 11". This lets every caller append a suffix that begins with a
				// backslash without doubling it.
				if (path != null && path.EndsWith(@"\"))
					path = path.Substring(0, path.Length - 1);
				rk.Close();
			}
			return path;
		}

        /// <summary>
        /// The result is a full key path rather than a display name, so it can be passed straight
        /// to IsFifaInstalled, GetDbFilename and the other methods that take game. The retail FIFA
        /// 11 key is checked before the demo key. Null means neither key has an Install Dir value.
        /// </summary>
        public static string GetLatestFifaInstalled()
        {
            string game = s_GameFifa11;
            if (GetString(game, @"Install Dir") != null)
                return game;

            game = @"SOFTWARE\EA SPORTS\FIFA 11 DEMO";
            if (GetString(game, @"Install Dir") != null)
                return game;

            return null;
        }

        /// <summary>
        /// The result holds bare subkey names such as "FIFA 10", not full key paths, so they need
        /// the EA SPORTS key prefix before they can serve as a game argument. The method returns
        /// null, not an empty array, when the parent key is missing or nothing matches. The prefix
        /// test is case-sensitive, so "fifa 10" would be dropped.
        /// </summary>
        public static string[] GetAllFifaInstalled()
        {
            int count = 0;
            var rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\EA SPORTS");
            if (rk == null)
                return null;
            string[] subs = rk.GetSubKeyNames();
            rk.Close();
            // The first pass blanks out every name not starting with "FIFA" and counts the rest.
            // The second pass copies the survivors in their original order. For example {"FIFA
            // 10", "UEFA EURO 2008 Demo", "FIFA 11"} gives count = 2 and the result {"FIFA 10", "FIFA
            // 11"}.
            for (int i = 0; i < subs.Length; i++){
                if (!subs[i].StartsWith("FIFA")) {
                    subs[i] = null;
                }
                else {
                    count++;
                }
            }
            if (count == 0)
                return null;
            else{
                string[] sub = new string[count];
                // count is reused as the write index, and after the loop it again equals
                // sub.Length.
                count = 0;
                for (int i = 0; i < subs.Length; i++){
                    if (subs[i] != null)
                        sub[count++] = subs[i];
                }
                return sub;
            }
        }

        /// <summary>
        /// Only the Install Dir value is tested, so a key that holds just Locale or Folder counts
        /// as not installed.
        /// </summary>
        public static bool IsFifaInstalled(string game)
        {
            return (GetString(game, @"Install Dir") != null);
        }

        /// <summary>
        /// GetString has already removed one backslash, so this check only changes a value that
        /// ended in two. For example, "D:\FIFA\\" becomes "D:\FIFA\" in GetString and "D:\FIFA"
        /// here.
        /// </summary>
        public static string GetInstallDir(string game)
        {
            string path = null;
            path = GetString(game, @"Install Dir");
            if (path != null && path.EndsWith(@"\"))
                path = path.Substring(0, path.Length - 1);
            return path;
        }

        /// <summary>
        /// When Install Dir is missing, concatenating onto null leaves only the relative suffix
        /// "\Game\data\db\fifa_ng_db.db" rather than null. Callers therefore need IsFifaInstalled
        /// first. This Game\data layout is used only by the generic methods, not by the FIFA 07 to
        /// 10 variants.
        /// </summary>
        public static string GetDbFilename(string game)
        {
            string path = GetString(game, @"Install Dir");
            path += @"\Game\data\db\fifa_ng_db.db";
            return path;
        }

        /// <summary>
        /// A missing or unrecognised Locale falls back to eng.db through ConvertLanguageToFileName.
        /// For example, Locale "fr" gives "&lt;Install Dir&gt;\Game\data\loc\fre.db".
        /// </summary>
        public static string GetLanguageFilename(string game)
        {
            string path = GetString(game,@"Install Dir");
            string locale = GetString(game, @"Locale");
            path += @"\Game\data\loc\" + ConvertLanguageToFileName(locale);
            return path;
        }

        /// <summary>
        /// The English file here is eng_us.db, while the mapper returns eng.db for "en". So, with
        /// an English locale, GetLanguageFilename and this method name different files.
        /// </summary>
        public static string GetEnglishFilename(string game)
        {
            string path = GetString(game, @"Install Dir");
            path += @"\Game\data\loc\eng_us.db";
            return path;
        }

        public static string GetFolder(string game)
        {
            return GetString(game, @"Folder");
        }

        public static string GetLocale(string game)
        {
            return GetString(game, @"Locale");
        }

        /// <summary>
        /// The FIFA 07 methods hard-code their key and do no null checks. A missing install
        /// therefore yields bare suffixes such as "\data\cmn\fifa.db" from the path builders.
        /// </summary>
        public static bool IsFifa07Installed() {
			return (GetString(@"SOFTWARE\EA SPORTS\FIFA 07", @"Install Dir") != null);
		}
		

		public static string GetInstallDir07() {
			return GetString(@"SOFTWARE\EA SPORTS\FIFA 07", @"Install Dir");
		}

		public static string GetDbFilename07() {
			string path = GetString(@"SOFTWARE\EA SPORTS\FIFA 07", @"Install Dir");
			path += @"\data\cmn\fifa.db";
			return path;
		}

		public static string GetLanguageFilename07() {
			string path = GetString(@"SOFTWARE\EA SPORTS\FIFA 07",@"Install Dir");
			string locale = GetString(@"SOFTWARE\EA SPORTS\FIFA 07", @"Locale");
			path += @"\data\cmn\fe\" + ConvertLanguageToFileName(locale);
			return path;
		}

        public static string GetEnglishFilename07()
        {
			string path = GetString(@"SOFTWARE\EA SPORTS\FIFA 07", @"Install Dir");
			path += @"\data\cmn\fe\eng.db";
			return path;
		}

        public static string GetFolder07()
        {
			return GetString(@"SOFTWARE\EA SPORTS\FIFA 07", @"Folder");
		}

        public static string GetLocale07()
        {
			return GetString(@"SOFTWARE\EA SPORTS\FIFA 07", @"Locale");
		}

        public static bool IsFifa08Installed() {
			return (GetString(@"SOFTWARE\EA SPORTS\FIFA 08", @"Install Dir") != null);
		}
		

		public static string GetInstallDir08() {
			return GetString(@"SOFTWARE\EA SPORTS\FIFA 08", @"Install Dir");
		}

		/// <summary>
		/// This method sits with the FIFA 08 group but reads the UEFA EURO 2008 Demo key.
		/// </summary>
		public static string GetInstallDirEuro08() {
			return GetString(@"SOFTWARE\EA SPORTS\UEFA EURO 2008 Demo", @"Install Dir");
		}

        public static string GetFolder08()
        {
			return GetString(@"SOFTWARE\EA SPORTS\FIFA 08", @"Folder");
		}

        public static string GetLocale08()
        {
			return GetString(@"SOFTWARE\EA SPORTS\FIFA 08", @"Locale");
		}

        public static string GetDbFilename08()
        {
			string path = GetString(@"SOFTWARE\EA SPORTS\FIFA 08", @"Install Dir");
			path += @"\data\cmn\fifa.db";
			return path;
		}

		public static string GetLanguageFilename08() {
			string path = GetString(@"SOFTWARE\EA SPORTS\FIFA 08", @"Install Dir");
			string locale = GetString(@"SOFTWARE\EA SPORTS\FIFA 08", @"Locale");
			path += @"\data\cmn\fe\" + ConvertLanguageToFileName(locale);
			return path;
		}

        public static string GetEnglishFilename08()
        {
			string path = GetString(@"SOFTWARE\EA SPORTS\FIFA 08", @"Install Dir");
			path += @"\data\cmn\fe\eng.db";
			return path;
		}

        public static bool IsEuro08Installed() {
			return (GetString(@"SOFTWARE\EA SPORTS\UEFA EURO 2008 Demo", @"Install Dir") != null);
		}
		

		/// <summary>
		/// The Euro demo database is dbase.db under data\cmn, unlike the fifa.db that FIFA 07 to 10
		/// use in the same folder.
		/// </summary>
		public static string GetDbFilenameEuro08() {
			string path = GetString(@"SOFTWARE\EA SPORTS\UEFA EURO 2008 Demo", @"Install Dir");
			path += @"\data\cmn\dbase.db";
			return path;
		}

        /// <summary>
        /// The .fat file sits directly under data, one level above the cmn folder that the other
        /// Euro paths use.
        /// </summary>
        public static string GetFatFilenameEuro08()
        {
			string path = GetString(@"SOFTWARE\EA SPORTS\UEFA EURO 2008 Demo", @"Install Dir");
			path += @"\data\file.fat";
			return path;
		}

		public static string GetLanguageFilenameEuro08() {
			string path = GetString(@"SOFTWARE\EA SPORTS\UEFA EURO 2008 Demo", @"Install Dir");
			string locale = GetString(@"SOFTWARE\EA SPORTS\UEFA EURO 2008 Demo", @"Locale");
			path += @"\data\cmn\fe\" + ConvertLanguageToFileName(locale);
			return path;
		}

        public static bool IsFifa09Installed()
        {
            return (GetString(@"SOFTWARE\EA SPORTS\FIFA 09", @"Install Dir") != null);
        }


        public static string GetInstallDir09()
        {
            return GetString(@"SOFTWARE\EA SPORTS\FIFA 09", @"Install Dir");
        }

        public static string GetFolder09()
        {
            return GetString(@"SOFTWARE\EA SPORTS\FIFA 09", @"Folder");
        }

        public static string GetLocale09()
        {
            return GetString(@"SOFTWARE\EA SPORTS\FIFA 09", @"Locale");
        }

        /// <summary>
        /// Unlike the FIFA 07 and 08 variants, this returns null when Install Dir is missing
        /// instead of a bare suffix.
        /// </summary>
        public static string GetDbFilename09()
        {
            string path = GetString(@"SOFTWARE\EA SPORTS\FIFA 09", @"Install Dir");
            if (path != null)
            {
                path += @"\data\cmn\fifa.db";
            }
            return path;
        }

        public static string GetLanguageFilename09()
        {
            string path = GetString(@"SOFTWARE\EA SPORTS\FIFA 09", @"Install Dir");
            // Returning early means Locale is never read for a game that is not installed.
            if (path == null)
                return null;
            string locale = GetString(@"SOFTWARE\EA SPORTS\FIFA 09", @"Locale");
            path += @"\data\cmn\fe\" + ConvertLanguageToFileName(locale);
            return path;
        }

        /// <summary>
        /// There is no null check here, so a missing install gives "\data\cmn\fe\eng.db" even
        /// though GetLanguageFilename09 would give null.
        /// </summary>
        public static string GetEnglishFilename09()
        {
            string path = GetInstallDir09();
            path += @"\data\cmn\fe\eng.db";
            return path;
        }

        public static bool IsFifa10Installed()
        {
            return (GetString(@"SOFTWARE\EA SPORTS\FIFA 10", @"Install Dir") != null);
        }


        public static string GetInstallDir10()
        {
            return GetString(@"SOFTWARE\EA SPORTS\FIFA 10", @"Install Dir");
        }

        public static string GetFolder10()
        {
            return GetString(@"SOFTWARE\EA SPORTS\FIFA 10", @"Folder");
        }

        public static string GetLocale10()
        {
            return GetString(@"SOFTWARE\EA SPORTS\FIFA 10", @"Locale");
        }

        public static string GetDbFilename10()
        {
            string path = GetString(@"SOFTWARE\EA SPORTS\FIFA 10", @"Install Dir");
            if (path != null)
            {
                path += @"\data\cmn\fifa.db";
            }
            return path;
        }

        public static string GetLanguageFilename10()
        {
            string path = GetString(@"SOFTWARE\EA SPORTS\FIFA 10", @"Install Dir");
            if (path == null)
                return null;
            string locale = GetString(@"SOFTWARE\EA SPORTS\FIFA 10", @"Locale");
            path += @"\data\cmn\fe\" + ConvertLanguageToFileName(locale);
            return path;
        }

        public static string GetEnglishFilename10()
        {
            // This behaves like GetEnglishFilename09, so a missing install yields the bare
            // relative suffix.
            string path = GetInstallDir10();
            path += @"\data\cmn\fe\eng.db";
            return path;
        }

        /// <summary>
        /// The key name ends in " - Demo", which differs from the " DEMO" suffix of the FIFA 11
        /// demo key that GetLatestFifaInstalled checks.
        /// </summary>
        public static bool IsFifa10DemoInstalled()
        {
            return (GetString(@"SOFTWARE\EA SPORTS\FIFA 10 - Demo", @"Install Dir") != null);
        }


        public static string GetInstallDir10Demo()
        {
            return GetString(@"SOFTWARE\EA SPORTS\FIFA 10 - Demo", @"Install Dir");
        }

        public static string GetFolder10Demo()
        {
            return GetString(@"SOFTWARE\EA SPORTS\FIFA 10 - Demo", @"Folder");
        }

        public static string GetLocale10Demo()
        {
            return GetString(@"SOFTWARE\EA SPORTS\FIFA 10 - Demo", @"Locale");
        }

        public static string GetDbFilename10Demo()
        {
            string path = GetString(@"SOFTWARE\EA SPORTS\FIFA 10 - Demo", @"Install Dir");
            if (path != null)
            {
                path += @"\data\cmn\fifa.db";
            }
            return path;
        }

        public static string GetLanguageFilename10Demo()
        {
            string path = GetString(@"SOFTWARE\EA SPORTS\FIFA 10 - Demo", @"Install Dir");
            if (path == null)
                return null;
            string locale = GetString(@"SOFTWARE\EA SPORTS\FIFA 10 - Demo", @"Locale");
            path += @"\data\cmn\fe\" + ConvertLanguageToFileName(locale);
            return path;
        }

        public static string GetEnglishFilename10Demo()
        {
            string path = GetInstallDir10Demo();
            path += @"\data\cmn\fe\eng.db";
            return path;
        }

        /// <summary>
        /// The FIFA 11 methods pass s_GameFifa11 to the generic methods. They therefore share the
        /// Game\data layout, the eng_us.db English file and the bare-suffix result when Install Dir
        /// is missing.
        /// </summary>
        public static bool IsFifa11Installed()
        {
            return (GetString(s_GameFifa11, @"Install Dir") != null);
        }


        public static string GetInstallDir11()
        {
            return GetString(s_GameFifa11, @"Install Dir");
        }

        public static string GetFolder11()
        {
            return GetString(s_GameFifa11, @"Folder");
        }

        public static string GetLocale11()
        {
            return GetString(s_GameFifa11, @"Locale");
        }

        public static string GetDbFilename11()
        {
            return GetDbFilename(s_GameFifa11);
        }

        public static string GetLanguageFilename11()
        {
            return GetLanguageFilename(s_GameFifa11);
        }

        public static string GetEnglishFilename11()
        {
            return GetEnglishFilename(s_GameFifa11);
        }

		/// <summary>
		/// Maps a registry locale code to a language database file name. The comparisons are exact
		/// and case-sensitive, so "de" gives ger.db but "DE" falls through to eng.db.
		/// </summary>
		private static string ConvertLanguageToFileName(string locale)
		{
			string filename = @"eng.db";
			// Null and empty skip the chain and keep the default. "en" and every unlisted code
			// also end at eng.db, so the result is never null.
			if (locale != null && locale != string.Empty)
			{
				if (locale == @"it")
					filename = @"ita.db";
				else
					if (locale == @"fr")
						filename = @"fre.db";
					else
						if (locale == @"en")
							filename = @"eng.db";
						else
							if (locale == @"nl")
								filename = @"dut.db";
							else
								if (locale == @"de")
									filename = @"ger.db";
								else
									if (locale == @"cs")
										filename = @"cze.db";
									else
										if (locale == @"pl")
											filename = @"pol.db";
										else
											if (locale == @"pt")
												filename = @"por.db";
											else
												if (locale == @"ru")
													filename = @"rus.db";
												else
													if (locale == @"es")
														filename = @"spa.db";
													else
														if (locale == @"sv")
															filename = @"swe.db";
														else
															if (locale == @"ko")
																filename = @"kor.db";
															else
																if (locale == @"no")
																	filename = @"nor.db";
																else
																	if (locale == @"hu")
																		filename = @"hun.db";
																	else
																		if (locale == @"me")
																			filename = @"mex.db";
																		else
																			if (locale == @"el")
																				filename = @"gre.db";
																			else
																				if (locale == @"br")
																					filename = @"brp.db";
																				else
																					filename = @"eng.db";
			}
			// The returned value is a bare file name that the callers append to their own
			// per-release folder, either data\cmn\fe or Game\data\loc.
			return filename;
		}

        // variables

        private static string s_GameFifa11 = @"SOFTWARE\EA SPORTS\FIFA 11";
        private static string s_GameFifaXX = @"SOFTWARE\EA SPORTS\FIFA ";
	}

}
