using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace FifaLibrary11 {
	/// <summary>
	/// FifaEnvironment call all the other classes of the library, so everything can be seen from here.
	/// </summary>
	public class FifaEnvironment {

		#region Datas

		// User messages
		private static UserMessage m_UserMessages;

        //Options
        private static UserOptions m_UserOptions;

		// Base of fifa11.exe dir
		private static string m_RootDir = null; // FM 11 installation path
		private static string m_DataDir = null; // FM 11 data path
		private static string m_ExportFolder = null; // Export path
		private static string m_TempFolder = null; // Temp path
		private static string m_LaunchDir = null; // Launch path

		// Zdata
		private static FatFile m_FatFile = null; // fifa.fat file
		private static string m_FatFileName = null; // fifa.fat file name

        // Career files
		private static CareerFile m_CareerFile = null;
		private static string m_CareerFileName = null;

        private static CareerFile m_TournamentFile = null;
		private static string m_TournamentFileName = null;

        private static CareerFile m_MyTeamsFile = null;
		private static string m_MyTeamsFileName = null;

         // Databases
		private static DbFile m_FifaDb = null; // fifa.db database
		private static string m_FifaDbFileName = null; // fifa.db file name
		private static int m_Year; // Fifa version (7 for fifa07, 10 for fifa10)

        // Language database
		private static DbFile m_LangDb = null; // eng.db database
		private static string m_LangDbFileName = null; // eng.db file name
		private static Language m_Language = null;

		// Path and files for GUI
		private static FifaBigFile m_AssetCmnBigFile = null;
		private static FifaBigFile m_GuiBigFile = null;
		private static FifaBigFile m_AssetsABigFile = null;
		private static FifaBigFile m_AssetsBBigFile = null;
        private static FifaBigFile[] m_AssetsHBigFile = new FifaBigFile [5];
		private static string m_AssetCmnBigFileName = null; // assetCmn.big file name
		private static string m_GuiBigFileName = null; // gui.big file name
		private static string m_AssetsABigFileName = null; // assetsA.big file name
		private static string m_AssetsBBigFileName = null; // assetsBbig file name
		private static string[] m_AssetsHBigFileName = new string[5]; // assetsH.big file name
		private static bool m_NeedToSaveAssetsA = false;
		private static bool m_NeedToSaveAssetsB = false;
		private static bool[] m_NeedToSaveAssetsH = new bool[5];
		private static bool m_NeedToSaveAssetCmn = false;
		private static bool m_NeedToSaveGui = false;

		// lists
		private static ColorList s_ColorList = null;
		private static CountryList s_CountryList = null;
		private static LeagueList s_LeagueList = null;
		private static TeamList s_TeamList = null;
		private static CareerTeamList s_CareerTeamList = null;
		private static FreeAgentList s_FreeAgentList = null;
		private static PlayerList s_PlayerList = null;
		private static CareerPlayerList s_CareerPlayerList = null;
		private static StadiumList s_StadiumList = null;
		private static ManagerList s_ManagerList = null;
		private static FixtureList s_FixtureList = null;
		private static StandingList s_StandingList = null;
		private static ClassificaList s_ClassificaList = null;
		private static RefereeList s_RefereeList = null;
		private static KitList s_KitList = null;
		private static CareerKitList s_CareerKitList = null;
		private static RewardList s_RewardList = null;
		private static TournamentList s_TournamentList = null;
		private static FormationList s_FormationList = null;
		private static CareerFormationList s_CareerFormationList = null;
		private static SponsorList s_SponsorList = null;
		private static RoleList s_RoleList = null;
		private static BallList s_BallList = null;
		private static AdboardList s_AdboardList = null;
		private static ShoesList s_ShoesList = null;
		private static GrassList s_GrassList = null;
		private static NetList s_NetList = null;
		private static MowingPatternList s_MowingPatternList = null;
		private static WeatherList s_WeatherList = null;
		private static JerseyFontList s_JerseyFontList = null;
		private static ShortsFontList s_ShortsFontList = null;

		// Access to lists
		public static FatFile FatFile {
			get {return m_FatFile;}
		}
		public static CareerFile CareerFile {
			get {return m_CareerFile;}
		}
		public static string CareerFileName {
			get {return m_CareerFileName;}
            set { m_CareerFileName = value; }
		}
		public static CareerFile TournamentFile {
			get {return m_TournamentFile;}
		}
        public static string TournamentFileName {
			get {return m_TournamentFileName;}
            set { m_TournamentFileName = value; }
		}
		public static CareerFile MyTeamsFile {
			get {return m_MyTeamsFile;}
		}
		public static string MyTeamsFileName {
			get {return m_MyTeamsFileName;}
            set { m_MyTeamsFileName = value; }
		}
		public static DbFile FifaDb {
			get {return m_FifaDb;}
		}
		public static string FifaDbFileName {
			get {return m_FifaDbFileName;}
            set {m_FifaDbFileName = value;}
		}
		public static DbFile LangDb {
			get {return m_LangDb;}
		}
		public static string LangDbFileName {
			get {return m_LangDbFileName;}
            set {m_LangDbFileName = value;}
        }
        public static Language Language {
			get {return m_Language;}
		}
		public static string RootDir {
			get {return m_RootDir;}
            set { m_RootDir = value; InitializeFileNames(); }
		}
		public static string ExportFolder {
			get {return m_ExportFolder;}
		}
		public static string TempFolder {
			get {return m_TempFolder;}
		}
		public static string LaunchDir {
			get {return m_LaunchDir;}
		}
		public static UserMessage UserMessages {
			get {return m_UserMessages;}
		}
		public static UserOptions UserOptions {
			get {return m_UserOptions;}
		}
		public static ColorList Colors {
			get {return s_ColorList;}
		}
		public static CountryList Countries {
			get {return s_CountryList;}
		}
		public static LeagueList Leagues {
			get {return s_LeagueList;}
		}
		public static TeamList Teams {
			get {return s_TeamList;}
		}
		public static CareerTeamList CareerTeams {
			get {return s_CareerTeamList;}
		}
		public static FreeAgentList FreeAgents {
			get {return s_FreeAgentList;}
		}
		public static PlayerList Players {
			get {return s_PlayerList;}
		}
		public static CareerPlayerList CareerPlayers {
			get {return s_CareerPlayerList;}
		}
		public static StadiumList Stadiums {
			get {return s_StadiumList;}
		}
		public static ManagerList Managers {
			get {return s_ManagerList;}
		}
		public static FixtureList Fixtures {
			get {return s_FixtureList;}
		}
		public static StandingList Standings {
			get {return s_StandingList;}
		}
		public static ClassificaList Classificas {
			get {return s_ClassificaList;}
		}
		public static RefereeList Referees {
			get {return s_RefereeList;}
		}
		public static KitList Kits {
			get {return s_KitList;}
		}
		public static CareerKitList CareerKits {
			get {return s_CareerKitList;}
		}
		public static RewardList Rewards {
			get {return s_RewardList;}
		}
		public static TournamentList Tournaments {
			get {return s_TournamentList;}
		}
		public static FormationList Formations {
			get {return s_FormationList;}
		}
		public static CareerFormationList CareerFormations {
			get {return s_CareerFormationList;}
		}
		public static SponsorList Sponsors {
			get {return s_SponsorList;}
		}
		public static RoleList Roles {
			get {return s_RoleList;}
		}
		public static BallList Balls {
			get {return s_BallList;}
		}
		public static AdboardList Adboards {
			get {return s_AdboardList;}
		}
		public static ShoesList Shoes {
			get {return s_ShoesList;}
		}
		public static GrassList Grasses {
			get {return s_GrassList;}
		}
		public static NetList Nets {
			get {return s_NetList;}
		}
		public static MowingPatternList MowingPatterns {
			get {return s_MowingPatternList;}
		}
		public static WeatherList Weathers {
			get {return s_WeatherList;}
		}
		public static JerseyFontList JerseyFonts {
			get {return s_JerseyFontList;}
		}
		public static ShortsFontList ShortsFonts {
			get {return s_ShortsFontList;}
		}
		#endregion

		#region Initialization, Closing
        /// <summary>
        /// Initialization of the environment, should be called right after the creation of the instance
        /// </summary>
        public static void Initialize07()
        {

            // main directory
            m_RootDir = RegistryInfo.GetInstallDir07();
            // File names are built from the root folder here, so the root has to be set first.
            // Setting RootDir through its property rebuilds them the same way.
            InitializeFileNames();

            // user messages
            m_UserMessages = new UserMessage();

            // user options
            m_UserOptions = new UserOptions();

            // launch directory
            int end_pos = Environment.CommandLine.IndexOf(".exe");
            // Scans backwards from the ".exe" match to the last backslash before it, so end_pos
            // ends on the separator that closes the launch folder. If ".exe" is not in the command
            // line, IndexOf gives -1, the loop never runs and the launch folder stays unset.
            for (int i = end_pos; i >= 0; i--)
            {
                if (Environment.CommandLine[i] == '\\')
                {
                    end_pos = i;
                    break;
                }
            }
            if (end_pos >= 0)
                m_LaunchDir = Environment.CommandLine.Substring(1, end_pos - 1);

            // export folder
            m_ExportFolder = m_TempFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\FM07_temp";

            // clear
            m_Year = 7;

        }

        /// <summary>
        /// Initialization of the environment, should be called right after the creation of the instance
        /// </summary>
        public static void Initialize08()
        {

            // main directory
            m_RootDir = RegistryInfo.GetInstallDir08();
            // InitializeFileNames writes default database paths, and the registry lookups below
            // then overwrite them. Swapping these two steps would bring back the defaults.
            InitializeFileNames();

            // bases
            m_FifaDbFileName = RegistryInfo.GetDbFilename08();
            m_LangDbFileName = RegistryInfo.GetLanguageFilename08();

            // user messages
			if(m_UserMessages == null)
				m_UserMessages = new UserMessage();

            // user options
			if(m_UserOptions == null)
				m_UserOptions = new UserOptions();

			// launch directory
			int end_pos = Environment.CommandLine.IndexOf(".exe");
			for(int i = end_pos ; i >= 0 ; i--)
			{
				if(Environment.CommandLine[i] == '\\')
				{
					end_pos = i;
					break;
				}
			}
			if(end_pos >= 0)
				m_LaunchDir = Environment.CommandLine.Substring(1, end_pos - 1);

            // export folder
            m_TempFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\FM08_temp";
            // The export folder is either the temp folder or the one the user chose. This reads
            // m_UserOptions, so the options object has to exist before this point, which the null
            // check above makes sure of.
            if (m_UserOptions.m_AutoExportFolder)
                m_ExportFolder = m_TempFolder;
            else
                m_ExportFolder = m_UserOptions.m_ExportFolder;
            if (!Directory.Exists(m_TempFolder))
                Directory.CreateDirectory(m_TempFolder);
            if (!Directory.Exists(m_ExportFolder))
                Directory.CreateDirectory(m_ExportFolder);

            // clear
            m_Year = 8;
        }

        /// <summary>
        /// Initialization of the environment, should be called right after the creation of the instance
        /// </summary>
        public static void Initialize09()
        {

            // main directory
            m_RootDir = RegistryInfo.GetInstallDir09();
            InitializeFileNames();

            // bases
            m_FifaDbFileName = RegistryInfo.GetDbFilename09();
            m_LangDbFileName = RegistryInfo.GetLanguageFilename09();

            // user messages
            if (m_UserMessages == null)
                m_UserMessages = new UserMessage();

            // user options
            if (m_UserOptions == null)
                m_UserOptions = new UserOptions();

            // launch directory
            int end_pos = Environment.CommandLine.IndexOf(".exe");
            for (int i = end_pos; i >= 0; i--)
            {
                if (Environment.CommandLine[i] == '\\')
                {
                    end_pos = i;
                    break;
                }
            }
            if (end_pos >= 0)
                m_LaunchDir = Environment.CommandLine.Substring(1, end_pos - 1);

            // export folder
            m_TempFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\FM09_temp";
            if (m_UserOptions.m_AutoExportFolder)
                m_ExportFolder = m_TempFolder;
            else
                m_ExportFolder = m_UserOptions.m_ExportFolder;
            if (!Directory.Exists(m_TempFolder))
                Directory.CreateDirectory(m_TempFolder);
            if (!Directory.Exists(m_ExportFolder))
                Directory.CreateDirectory(m_ExportFolder);

            // clear
            m_Year = 9;
        }

        /// <summary>
        /// Only the full or demo edition of version 10 is looked for, and the full edition is tried
        /// first. Returns false when neither is installed, and then nothing is initialized.
        /// </summary>
        public static bool Initialize()
        {
            if (RegistryInfo.IsFifa10Installed())
            {
                Initialize10();
                return true;
            }
            else if (RegistryInfo.IsFifa10DemoInstalled())
            {
                Initialize10Demo();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Initialization of the environment, should be called right after the creation of the instance
        /// </summary>
        public static void Initialize10Demo()
        {

            // main directory
            m_RootDir = RegistryInfo.GetInstallDir10Demo();
            InitializeFileNames();

            // bases
            m_FifaDbFileName = RegistryInfo.GetDbFilename10Demo();
            m_LangDbFileName = RegistryInfo.GetLanguageFilename10Demo();

            // user messages
            if (m_UserMessages == null)
                m_UserMessages = new UserMessage();

            // user options
            if (m_UserOptions == null)
                m_UserOptions = new UserOptions();

            // launch directory
            int end_pos = Environment.CommandLine.IndexOf(".exe");
            for (int i = end_pos; i >= 0; i--)
            {
                if (Environment.CommandLine[i] == '\\')
                {
                    end_pos = i;
                    break;
                }
            }
            if (end_pos >= 0)
                m_LaunchDir = Environment.CommandLine.Substring(1, end_pos - 1);

            // export folder
            m_TempFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\FM10_temp";
            if (m_UserOptions.m_AutoExportFolder)
                m_ExportFolder = m_TempFolder;
            else
                m_ExportFolder = m_UserOptions.m_ExportFolder;
            if (!Directory.Exists(m_TempFolder))
                Directory.CreateDirectory(m_TempFolder);
            if (!Directory.Exists(m_ExportFolder))
                Directory.CreateDirectory(m_ExportFolder);

            // clear
            m_Year = 10;
        }

        /// <summary>
        /// Initialization of the environment, should be called right after the creation of the instance
        /// </summary>
        public static void Initialize10()
        {
            // main directory
            m_RootDir = RegistryInfo.GetInstallDir10();
            InitializeFileNames();

            // bases
            m_FifaDbFileName = RegistryInfo.GetDbFilename10();
            m_LangDbFileName = RegistryInfo.GetLanguageFilename10();

            // user messages
            if (m_UserMessages == null)
                m_UserMessages = new UserMessage();

            // user options
            if (m_UserOptions == null)
                m_UserOptions = new UserOptions();

            // launch directory
            int end_pos = Environment.CommandLine.IndexOf(".exe");
            for (int i = end_pos; i >= 0; i--)
            {
                if (Environment.CommandLine[i] == '\\')
                {
                    end_pos = i;
                    break;
                }
            }
            if (end_pos >= 0)
                m_LaunchDir = Environment.CommandLine.Substring(1, end_pos - 1);

            // export folder
            m_TempFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\FM10_temp";
            if (m_UserOptions.m_AutoExportFolder)
                m_ExportFolder = m_TempFolder;
            else
                m_ExportFolder = m_UserOptions.m_ExportFolder;
            if (!Directory.Exists(m_TempFolder))
                Directory.CreateDirectory(m_TempFolder);
            if (!Directory.Exists(m_ExportFolder))
                Directory.CreateDirectory(m_ExportFolder);

            // clear
            m_Year = 10;
        }

        /// <summary>
        /// Initialization of the environment, should be called right after the creation of the instance
        /// </summary>
        public static void InitializeEuro08()
        {

            // main directory
            m_RootDir = RegistryInfo.GetInstallDirEuro08();
            InitializeFileNames();

            // bases
            m_FifaDbFileName = RegistryInfo.GetDbFilenameEuro08();
            m_LangDbFileName = RegistryInfo.GetLanguageFilenameEuro08();
            // Only this edition reads the fat file name from the registry. Every other edition
            // keeps the data\fifa.fat path built in InitializeFileNames.
            m_FatFileName = RegistryInfo.GetFatFilenameEuro08();

            // user messages
            if (m_UserMessages == null)
                m_UserMessages = new UserMessage();

            // user options
            if (m_UserOptions == null)
                m_UserOptions = new UserOptions();

            // launch directory
            int end_pos = Environment.CommandLine.IndexOf(".exe");
            for (int i = end_pos; i >= 0; i--)
            {
                if (Environment.CommandLine[i] == '\\')
                {
                    end_pos = i;
                    break;
                }
            }
            if (end_pos >= 0)
                m_LaunchDir = Environment.CommandLine.Substring(1, end_pos - 1);

            // export folder
            m_TempFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\FM08_temp";
            if (m_UserOptions.m_AutoExportFolder)
                m_ExportFolder = m_TempFolder;
            else
                m_ExportFolder = m_UserOptions.m_ExportFolder;
            if (!Directory.Exists(m_TempFolder))
                Directory.CreateDirectory(m_TempFolder);
            if (!Directory.Exists(m_ExportFolder))
                Directory.CreateDirectory(m_ExportFolder);

            // clear
            m_Year = 80;
        }

		/// <summary>
		/// Sets all dependant file names
		/// </summary>
		public static void InitializeFileNames()
		{
			m_FatFileName = m_RootDir + "\\data\\fifa.fat";
			m_FifaDbFileName = m_RootDir + "\\data\\cmn\\fifa.db";
			m_LangDbFileName = m_RootDir + "\\data\\cmn\\fe\\eng.db";
			m_AssetCmnBigFileName = m_RootDir + "\\data\\gui\\assetCmn.big";
			m_GuiBigFileName = m_RootDir + "\\data\\gui\\gui.big";
			m_AssetsABigFileName = m_RootDir + "\\data\\gui\\assetsA.big";
			m_AssetsBBigFileName = m_RootDir + "\\data\\gui\\assetsB.big";
			m_AssetsHBigFileName[0] = m_RootDir + "\\data\\gui\\assetsH0.big";
			m_AssetsHBigFileName[1] = m_RootDir + "\\data\\gui\\assetsH1.big";
			m_AssetsHBigFileName[2] = m_RootDir + "\\data\\gui\\assetsH2.big";
			m_AssetsHBigFileName[3] = m_RootDir + "\\data\\gui\\assetsH3.big";
			m_AssetsHBigFileName[4] = m_RootDir + "\\data\\gui\\assetsH4.big";
			// A root change resets the pending-save flags for the five head packages only. The
			// other packages keep their flags.
			for(int i=0; i<5; i++) 
				m_NeedToSaveAssetsH[i] = false;
            // The data folder is kept in a field but is not read anywhere in this class.
            m_DataDir = m_RootDir + "\\data";	
		}

		/// <summary>
		/// Close everything
		/// </summary>
		public static void Close()
		{

			// lists
			if (s_AdboardList != null) s_AdboardList.Clear();
			if (s_BallList != null) s_BallList.Clear();
			if (s_CareerFormationList != null) s_CareerFormationList.Clear();
			if (s_CareerKitList != null) s_CareerKitList.Clear();
			if (s_CareerPlayerList != null) s_CareerPlayerList.Clear();
			if (s_CareerTeamList != null) s_CareerTeamList.Clear();
			if (s_ClassificaList != null) s_ClassificaList.Clear();
			if (s_ColorList != null) s_ColorList.Clear();
			if (s_CountryList != null) s_CountryList.Clear();
			if (s_FixtureList != null) s_FixtureList.Clear();
			if (s_FormationList != null) s_FormationList.Clear();
			if (s_FreeAgentList != null) s_FreeAgentList.Clear();
			if (s_GrassList != null) s_GrassList.Clear();
			if (s_JerseyFontList != null) s_JerseyFontList.Clear();
			if (s_KitList != null) s_KitList.Clear();
			if (s_LeagueList != null) s_LeagueList.Clear();
			if (s_ManagerList != null) s_ManagerList.Clear();
			if (s_NetList != null) s_NetList.Clear();
			if (s_MowingPatternList != null) s_MowingPatternList.Clear();
			if (s_WeatherList != null) s_WeatherList.Clear();
			if (s_PlayerList != null) s_PlayerList.Clear();
			if (s_RefereeList != null) s_RefereeList.Clear();
			if (s_RewardList != null) s_RewardList.Clear();
			if (s_RoleList != null) s_RoleList.Clear();
			if (s_ShoesList != null) s_ShoesList.Clear();
			if (s_ShortsFontList != null) s_ShortsFontList.Clear();
			if (s_SponsorList != null) s_SponsorList.Clear();
			if (s_StadiumList != null) s_StadiumList.Clear();
			if (s_StandingList != null) s_StandingList.Clear();
			// Career lists are cleared, but the static references stay in place. A later load
			// replaces them, and until then callers see empty lists rather than null.
			if (s_StandingList != null) s_StandingList.Clear();
			if (s_TeamList != null) s_TeamList.Clear();
			if (s_TournamentList != null) s_TournamentList.Clear();

			// Only these handles are dropped. The tournament, my-teams and asset package handles
			// survive Close.
			m_FifaDb = null;
            m_CareerFile = null;
			m_FatFile = null;
			m_GuiBigFile = null;
			m_LangDb = null;

		}

		/// <summary>
		/// Opens and reads the fat file
		/// </summary>
		/// <returns>True if success</returns>
		public static bool OpenFat()
		{
			m_FatFile = null;
			if(!File.Exists(m_FatFileName))
			{
				m_UserMessages.ShowMessage(10002);
				return false;
			}
			else
			{
				m_FatFile = new FatFile(m_FatFileName);
				// A constructor never returns null, so this branch never runs. Failures inside
				// FatFile show up as exceptions instead.
				if(m_FatFile == null)
				{
					m_UserMessages.ShowMessage(10003);
					return false;
				}
			}
            // The user can pin one zdata archive as the target for new files. Otherwise the fat
            // file goes back to its own default choice.
            if (m_UserOptions.m_SpecificZdata)
                m_FatFile.SetDefaultZdata(m_UserOptions.m_ZdataNumber);
            else
                m_FatFile.ResetDefaultZdata();
			return (m_FatFile != null);
		}

        /// <summary>
        /// Opens and reads the fat file
        /// </summary>
        /// <returns>True if success</returns>
        public static bool OpenOrCreateFat()
        {
                // Unlike OpenFat there is no existence check here, so FatFile has to cope with a
                // path that does not exist.
                m_FatFile = new FatFile(m_FatFileName);
            if (m_UserOptions.m_SpecificZdata)
                m_FatFile.SetDefaultZdata(m_UserOptions.m_ZdataNumber);
            else
                m_FatFile.ResetDefaultZdata();
            return (m_FatFile != null);
        }

		/// <summary>
		/// Opens and reads the fifa.db database
		/// </summary>
		/// <returns>True if success</returns>
		public static bool OpenFifaDb()
		{
			m_FifaDb = null;
			if(m_FifaDbFileName != null && File.Exists(m_FifaDbFileName))
			{
				m_FifaDb = new DbFile(m_FifaDbFileName);
			}

			// If not found, tell the user
			if(m_FifaDb == null)
			{
				m_UserMessages.ShowMessage(10000);
				return false;
			}

            // init TI with db version
            if (m_Year == 7)
                TI.InitTIAsFIFA07(m_FifaDb);
            else if (m_Year == 8)
                TI.InitTIAsFIFA08(m_FifaDb);
            else if (m_Year == 80)
                TI.InitTIAsEURO08(m_FifaDb);
            else if (m_Year == 9)
                TI.InitTIAsFIFA09(m_FifaDb);
            else if (m_Year == 10)
                TI.InitTIAsFIFA10(m_FifaDb);

            return (m_FifaDb != null);
		}

		/// <summary>
		/// Opens and reads the language database
		/// </summary>
		/// <returns>True if success</returns>
		public static bool OpenLangDb()
		{
			m_LangDb = null;
			if(m_LangDbFileName != null && File.Exists(m_LangDbFileName))
			{
				m_LangDb = new DbFile(m_LangDbFileName);
			}

			// If found, set language properties
			if(m_LangDb != null)
			{
				// The language table is located through TI, so OpenFifaDb has to run first so that
				// the index map is set.
				m_Language = new Language(m_LangDb.Table[TI.lang]);
			}

			return (m_LangDb != null);
		}

		/// <summary>
		/// Opens and reads the gui bigs
		/// </summary>
		/// <returns>True if success</returns>
		public static bool OpenGui()
		{
			// Assets A
			if(!File.Exists(m_AssetsABigFileName)) 
			{
                m_UserMessages.ShowMessage(5000);
				return true;
			}
			m_AssetsABigFile = new FifaBigFile(m_AssetsABigFileName);

			// Assets B
			if(!File.Exists(m_AssetsBBigFileName)) 
			{
                m_UserMessages.ShowMessage(5000);
                return true;
			}
			m_AssetsBBigFile = new FifaBigFile(m_AssetsBBigFileName);

            // Assets H
            for (int i = 0; i < 5; i++)
            {
                if (!File.Exists(m_AssetsHBigFileName[i]))
                {
                    m_UserMessages.ShowMessage(5000);
                    return true;
                }
                m_AssetsHBigFile[i] = new FifaBigFile(m_AssetsHBigFileName[i]);
            }

            // Assets Cmn
            if (!File.Exists(m_AssetCmnBigFileName))
            {
                m_UserMessages.ShowMessage(5000);
                return true;
            }
            m_AssetCmnBigFile = new FifaBigFile(m_AssetCmnBigFileName);

            // Gui
            if (!File.Exists(m_GuiBigFileName))
            {
                m_UserMessages.ShowMessage(5000);
                return true;
            }
            m_GuiBigFile = new FifaBigFile(m_GuiBigFileName);

            return true;
        }

        /// <summary>
        /// Opens and reads the user career file
        /// </summary>
        /// <returns>True if success</returns>
        public static bool OpenCareerFile()
        {
            // Career-type files are parsed against both databases, so both have to be open. A
            // missing or unset file name leaves any earlier loaded file in place, and the method
            // returns true if one is still loaded.
            if (m_FifaDb == null) return false;
            if (m_LangDb == null) return false;
            if (m_CareerFileName != null && File.Exists(m_CareerFileName))
                m_CareerFile = new CareerFile(m_CareerFileName, m_FifaDb, m_LangDb);
            return (m_CareerFile != null);
        }

        /// <summary>
        /// Opens and reads the user custom tournament file
        /// </summary>
        /// <returns>True if success</returns>
        public static bool OpenTournamentFile()
        {
            if (m_FifaDb == null) return false;
            if (m_LangDb == null) return false;
            if (m_TournamentFileName != null && File.Exists(m_TournamentFileName))
                m_TournamentFile = new CareerFile(m_TournamentFileName, m_FifaDb, m_LangDb);
            return(m_TournamentFile != null);
        }

        /// <summary>
        /// Opens and reads the user career myteams file
        /// </summary>
        /// <returns>True if success</returns>
        public static bool OpenMyTeamsFile()
        {
            if (m_FifaDb == null) return false;
            if (m_LangDb == null) return false;
            if (m_MyTeamsFileName != null && File.Exists(m_MyTeamsFileName))
                m_MyTeamsFile = new CareerFile(m_MyTeamsFileName, m_FifaDb, m_LangDb);
            return (m_MyTeamsFile != null);
        }

		/// <summary>
		/// Saves the fifa database back to the file
		/// </summary>
		public static void SaveFifaDb()
		{
			if(m_UserOptions.m_SaveDatabase && m_FifaDb != null)
			{
				// The previous database is copied to ".bak", overwriting any older backup, before
				// the new one is written. If the save fails part way, the backup still holds the
				// last good copy.
				File.Copy(m_FifaDbFileName, m_FifaDbFileName+".bak", true);
                m_FifaDb.Save(m_FifaDbFileName);
			}
			else
			{
				m_UserMessages.ShowMessage(5037);
                return;
			}
		}

        /// <summary>
        /// Saves the user career file back to the file
        /// </summary>
        public static void SaveCareer()
        {
            if (m_CareerFile != null)
            {
                File.Copy(m_CareerFileName, m_CareerFileName + ".bak", true);
                m_CareerFile.Save(m_CareerFileName);
            }
        }

		/// <summary>
		/// Saves the language database back to the file
		/// </summary>
		public static void SaveLangDb()
		{
			if(m_UserOptions.m_SaveDatabase && m_LangDb != null)
			{
				File.Copy(m_LangDbFileName, m_LangDbFileName+".bak", true);
				// The edited strings held in Language are written into the table before the file
				// is saved. Otherwise edits would be lost.
				m_Language.Save(m_LangDb.Table[TI.lang]);
				m_LangDb.Save(m_LangDbFileName);
			}
			else
			{
				m_UserMessages.ShowMessage(5037);
                return;
			}
		}

		/// <summary>
		/// Saves the gui bigs back to the files
		/// </summary>
		public static void SaveGui()
		{
			// Only packages marked as changed are rewritten. All flags are cleared afterwards,
			// even for packages that were null and so were never saved.
			if(m_UserOptions.m_SaveGui)
			{
                // Assets C
                if (m_AssetCmnBigFile != null && m_NeedToSaveAssetCmn)
                    m_AssetCmnBigFile.Save();

                // Assets A
                if (m_AssetsABigFile != null && m_NeedToSaveAssetsA)
                    m_AssetsABigFile.Save();

				// Assets B
				if(m_AssetsBBigFile != null && m_NeedToSaveAssetsB)
					m_AssetsBBigFile.Save();

				// Assets H
                for (int i = 0; i < 5; i++)
                {
					if(m_AssetsHBigFile[i] != null && m_NeedToSaveAssetsH[i])
						m_AssetsHBigFile[i].Save();
				}

                // Gui
                if (m_GuiBigFile != null && m_NeedToSaveGui)
                    m_GuiBigFile.Save();

                m_NeedToSaveAssetsA = false;
				m_NeedToSaveAssetsB = false;
				for(int i=0; i<5; i++)
					m_NeedToSaveAssetsH[i] = false;
				m_NeedToSaveAssetCmn = false;
                m_NeedToSaveGui = false;
			}
			else
			{
				m_UserMessages.ShowMessage(5036);
                return;
			}
		}
		#endregion

		#region Export
		/// <summary>
		/// Looks for a file in the zdata, decompress it, and exports it to the temp dir
		/// </summary>
		/// <param name="tgaFileName">Tga to import, ex: "data/gui/custom_gfx/teamlogos/NCS681.tga"</param>
		/// <returns>True if success</returns>
		public static Bitmap GetTgaFromZdata(string tgaFileName)
		{
			// The file is unpacked to the temp folder under its full relative path, for example
			// TempFolder\data\gui\...\x.tga, and is then loaded from there. The return value of
			// the export is ignored, so a missing file fails in the Bitmap constructor.
			ExportFileFromZdata(tgaFileName, m_TempFolder); // export it as a tga
			string exportedTgaName = m_TempFolder + "\\" + tgaFileName;
			return new Bitmap(exportedTgaName); // load tga
		}

		/// <summary>
		/// Returns the selected bitmap from an fsh from the zdata
		/// </summary>
		/// <param name="fshFileName">Path and name of the fsh in the zdata</param>
		/// <param name="imageIndex">Index of the bitmap in the file, for flags it is the number</param>
		/// <returns>the bitmap, or null upon failure</returns>
		public static Bitmap GetBmpFromZdata(string fshFileName, int imageIndex)
		{
			// A loose file under the root folder takes priority over the archived copy. This
			// matches the save-in-folder option used by the import methods.
			if(m_FatFile == null) return null;

			Fsh fsh = null;
			string externalFileName = m_RootDir + "\\" + fshFileName;

			// find it in data/
			if(File.Exists(externalFileName))
			{
				fsh = new Fsh(externalFileName);
			}

			// if not found, look in the zdata
			else
			{
				FifaFile archivedFile = m_FatFile.GetArchivedFile(fshFileName);
				if(archivedFile != null)
				{
					// The archive copy is decompressed in place before it is read, so the archived
					// entry stays decompressed afterwards.
					if(archivedFile.IsCompressed) archivedFile.Decompress();
					BinaryReader reader = archivedFile.GetReader();
					fsh = new Fsh(reader);
					archivedFile.ReleaseReader(reader);
				}
			}

			if(fsh == null)
			{
				m_UserMessages.ShowMessage(1016, fshFileName, true);
				return null;
			}

			// Gets the bitmap
			return fsh.GetBitmap(imageIndex);
		}

		/// <summary>
		/// Returns the bitmaps from an fsh from the zdata
		/// </summary>
		/// <param name="fshFileName">Path and name of the fsh in the zdata</param>
		/// <returns>the bitmap, or null upon failure</returns>
		public static Bitmap[] GetBmpsFromZdata(string fshFileName)
		{
			if(m_FatFile == null) return null;

			Fsh fsh = null;
			string externalFileName = m_RootDir + "\\" + fshFileName;

			// find it in data/
			if(File.Exists(externalFileName))
			{
				fsh = new Fsh(externalFileName);
			}

			// if not found, look in the zdata
			else
			{
				FifaFile archivedFile = m_FatFile.GetArchivedFile(fshFileName);
				if(archivedFile != null)
				{
					if(archivedFile.IsCompressed) archivedFile.Decompress();
					BinaryReader reader = archivedFile.GetReader();
					fsh = new Fsh(reader);
					archivedFile.ReleaseReader(reader);
				}
			}

			if(fsh == null)
			{
                m_UserMessages.ShowMessage(1016, fshFileName, true);
				return null;
			}

			// Gets the bitmap
			return fsh.GetBitmaps();
		}

        /// <summary>
        /// Returns an fsh from the zdata
        /// </summary>
        /// <param name="fshFileName">Path and name of the fsh in the zdata</param>
        /// <returns>the fsh, or null upon failure</returns>
        public static Fsh GetFshFromZdata(string fshFileName)
        {
            if (m_FatFile == null) return null;

            Fsh fsh = null;
            string externalFileName = m_RootDir + "\\" + fshFileName;

            // find it in data/
            if (File.Exists(externalFileName))
            {
                fsh = new Fsh(externalFileName);
            }

            // if not found, look in the zdata
            else
            {
                FifaFile archivedFile = m_FatFile.GetArchivedFile(fshFileName);
                if (archivedFile != null)
                {
                    if (archivedFile.IsCompressed) archivedFile.Decompress();
                    BinaryReader reader = archivedFile.GetReader();
                    fsh = new Fsh(reader);
                    archivedFile.ReleaseReader(reader);
                }
            }

            if (fsh == null)
            {
                m_UserMessages.ShowMessage(1016, fshFileName, true);
                return null;
            }

            return fsh;
        }
        

        /// <summary>
        /// Gets a file either in zdata or outside
        /// </summary>
        /// <param name="fileName">full data relative path, for instance data/gui/assets/player_headmodels/person_head31.big</param>
        /// <returns>the given file</returns>
        public static FifaFile GetFileFromZdata(string fileName)
        {

            // if fat file is not loaded
            if (m_FatFile == null) return null;

            // first try to find it in the zdata
            FifaFile file = m_FatFile.GetArchivedFile(fileName);
            // The lookup order here is the reverse of the Fsh getters: the archive is tried first
            // and the loose file second.
            if (file != null) return file;

            // then try externally
            string rootPath = m_RootDir + "\\" + fileName;
            if(File.Exists(rootPath))
            {
                return new FifaFile(rootPath, false);
            }

            // if not found
            return null;
        }

		/// <summary>
		/// Looks for a file in the zdata, decompress it, and exports it to a specified folder
		/// </summary>
		/// <param name="fileName">name of the file in the zdata, i.e. 'data/gui/gui.fsh'"</param>
		/// <param name="path">path where to export it, i.e. 'exports'</param>
		/// <returns>True if success</returns>
		public static bool ExportFileFromZdata(string fileName, string path)
		{
			if(m_FatFile == null || fileName == null) return false;
			string externalFileName = m_RootDir + "\\" + fileName;
			// The target keeps the file's relative path under path. ExportFile in FatFile gets the
			// same base path, so both routes give the same layout.
			string newFileName = path + "\\" + fileName;
			if(File.Exists(externalFileName))
			{
				FifaFile.CreateFolderOf(newFileName);
				File.Copy(externalFileName,newFileName,true);
				return true;
			}
			else
			{
				bool exported = m_FatFile.ExportFile(fileName, path);
                if (!exported)
                {
                    // The leading space separates the file name from the message text.
                    m_UserMessages.ShowMessage(1028, " " + fileName, true);
                }
				return exported;
			}
		}

        /// <summary>
        /// Looks for a file in the zdata, asks the user where to export it, decompress it, and exports it
        /// </summary>
        /// <param name="fileName">name of the file in the zdata, i.e. 'data/gui/gui.fsh'"</param>
        /// <param name="path">path where to export it, i.e. 'exports'</param>
        /// <returns>True if the user didnt cancell the operation</returns>
        public static bool AskAndExportFromZdata(string fileName, ref string path)
        {
            if (m_FatFile == null)
            {
                m_UserMessages.ShowMessage(10002);
                return false;
            }
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.SelectedPath = path;
            fbd.Description = "Select the export folder";
            fbd.ShowNewFolderButton = true;
            if (fbd.ShowDialog() != DialogResult.OK)
            {
                fbd.Dispose();
                return false;
            }
			path = fbd.SelectedPath;
            fbd.Dispose();
            return ExportFileFromZdata(fileName, path);
        }
		#endregion

		#region Import
		/// <summary>
		/// Imports a given fsh into the zdata
		/// </summary>
		/// <param name="fsh">Fsh to import</param>
		/// <param name="archivedFileName">Path and name of the fsh in the zdata, ex: "data/gui/custom_gfx/teamlogos/NCS681.fsh"</param>
		/// <returns>True if success</returns>
		public static bool ImportFshIntoZdataAs(Fsh fsh, string archivedFileName)
		{
			if(!m_UserOptions.m_SaveZdata)
			{
                m_UserMessages.ShowMessage(5035);
				return false;
			}
			if(m_FatFile == null)
			{
                m_UserMessages.ShowMessage(10002);
				return false;
			}

            // The hash is set from the archived name before saving, so the saved fsh carries the
            // name it will have in the archive.
            fsh.Hash(archivedFileName);

			// export it to a file, changing fsh internal name to the archived name
			string exportedFshName = m_TempFolder + "\\" + Path.GetFileName(archivedFileName);
			fsh.Save(exportedFshName);

            if (m_UserOptions.m_SaveZdataInFolder)
            {
                // In folder mode the file lands at its archived relative path under the root
                // folder, where the Get methods look it up (rootDir\relativePath).
                string externalFileName = m_RootDir + "\\" + archivedFileName;
                FifaFile.CreateFolderOf(externalFileName);
                File.Copy(exportedFshName, externalFileName, true);
                return true;
            }
            else
			    return m_FatFile.ImportFileAs(exportedFshName, archivedFileName, true, true);
		}

		/// <summary>
		/// Imports a given tga into the zdata
		/// </summary>
		/// <param name="tga">Tga to import</param>
		/// <param name="archivedFileName">Path and name of the tga in the zdata, ex: "data/gui/custom_gfx/teamlogos/NCS681.tga"</param>
		/// <returns>True if success</returns>
		public static bool ImportTgaIntoZdataAs(Tga tga, string archivedFileName)
		{
			if(!m_UserOptions.m_SaveZdata)
			{
				m_UserMessages.ShowMessage(5035);
				return false;
			}
			if(m_FatFile == null)
			{
				m_UserMessages.ShowMessage(10002);
				return false;
			}

			// export it to a file
			string exportedTgaName = m_TempFolder + "\\" + Path.GetFileName(archivedFileName);
			tga.Save(exportedTgaName);

            if (m_UserOptions.m_SaveZdataInFolder)
            {
                string externalFileName = m_RootDir + "\\" + archivedFileName;
                FifaFile.CreateFolderOf(externalFileName);
                File.Copy(exportedTgaName, externalFileName, true);
                return true;
            }
            else
                return m_FatFile.ImportFileAs(exportedTgaName, archivedFileName, true, false);
		}

		/// <summary>
		/// Imports a given bitmap into the zdata WITH PRE-DEFINED DIMENSIONS AND NUMBER OF IMAGES
		/// </summary>
		/// <param name="templateFshName">Name of the fsh to export</param>
		/// <param name="id">customid of the image</param>
		/// <param name="bitmap">Bitmap with size and contents to import</param>
		/// <returns>True if success</returns>
		public static bool ImportBmpIntoZdata(string templateFshName, int id, Bitmap bitmap)
		{
			if(!m_UserOptions.m_SaveZdata)
			{
				m_UserMessages.ShowMessage(5035);
				return false;
			}
			if(m_FatFile == null)
			{
				m_UserMessages.ShowMessage(10002);
				return false;
			}
            Bitmap[] bitmaps = new Bitmap[1];
            bitmaps[0] = bitmap;
			return ImportBmpsIntoZdata(templateFshName, id, bitmaps);
		}

		/// <summary>
		/// Imports an array of bitmaps  into the zdata WITH PRE-DEFINED DIMENSIONS AND NUMBER OF IMAGES
		/// </summary>
		/// <param name="templateFshName">Name of the fsh to export</param>
		/// <param name="id">customid of the image</param>
		/// <param name="bitmaps">Bitmaps with size and contents to import</param>
		/// <returns>True if success</returns>
		public static bool ImportBmpsIntoZdata(string templateFshName, int id, Bitmap[] bitmaps)
		{
            if (templateFshName == null) return false;
			if(!m_UserOptions.m_SaveZdata)
			{
				m_UserMessages.ShowMessage(5035);
				return false;
			}
			if(m_FatFile == null)
			{
				m_UserMessages.ShowMessage(10002);
				return false;
			}

			// export bmps into the app folder, and return the full path of the fsh
			string exportedFshName = CreateFshFromTemplate(templateFshName, id, bitmaps);

			// if saving straight to data
            if (m_UserOptions.m_SaveZdataInFolder)
            {
                string externalFileName = m_RootDir + "\\" + Path.GetFileName(exportedFshName);
                File.Copy(exportedFshName, externalFileName, true);
                return true;
            }

			// in zdata, have to wipe the file first
			bool success;
			// A name that still contains "#" means the exported file is the template itself, so it
			// is kept and not deleted after the import.
			if(templateFshName.Contains("#"))
				success = m_FatFile.ImportFile(exportedFshName, true, true);
			else
				success = m_FatFile.ImportFile(exportedFshName, false, true);

			if(!success)
			{
				m_UserMessages.ShowMessage(10007);
			}
			return success;
		}

		/// <summary>
		/// Imports a file into the zdata
		/// </summary>
		/// <param name="fileName">Full path of the file to import</param>
		/// <param name="delete">If true, the file is deleted after building</param>
		/// <param name="isToCompress">if is to compress into the zdata file</param>
		/// <returns>True if succeed</returns>
		public static bool ImportFileIntoZdata(string fileName, bool delete, bool isToCompress)
		{
			// A file whose path still contains "#" is a template and must never be deleted. This
			// rule covers every exit below.
			delete = delete && fileName != null && !fileName.Contains("#");
			if(fileName == null)
			{
				m_UserMessages.ShowMessage(10010);
				return false;
			}
			if(!m_UserOptions.m_SaveZdata)
			{
				m_UserMessages.ShowMessage(5035);
				if(delete) File.Delete(fileName);
				return false;
			}
			if(m_FatFile == null)
			{
				m_UserMessages.ShowMessage(10002);
				if(delete) File.Delete(fileName);
				return false;
			}
			// A missing source file is not deleted, since there is nothing to delete.
			if(!File.Exists(fileName)) 
			{
				m_UserMessages.ShowMessage(10011);
				return false;
			}
            if (m_UserOptions.m_SaveZdataInFolder)
            {
                // if so, copy to the data dir
                string externalFileName = m_RootDir + "\\" + Path.GetFileName(fileName);
                File.Copy(fileName, externalFileName, true);
                if (delete) File.Delete(fileName);
                return true;
            }
            else
			    return m_FatFile.ImportFile(fileName, delete, isToCompress);
		}

		/// <summary>
		/// Imports a file into the zdata using a different archived name than original file name
		/// </summary>
		/// <param name="fileName">Full path of the file to import, for instance M:/fifa.db</param>
		/// <param name="archivedName">Path + name of the file in the zdata, for instance data/cmn/fifa.db</param>
		/// <param name="delete">If true, the file is deleted after building</param>
		/// <param name="isToCompress">if is to compress into the zdata file</param>
		/// <returns>True if succeed</returns>
		public static bool ImportFileIntoZdataAs(string fileName, string archivedName, bool delete, bool isToCompress)
		{
			delete = delete && fileName != null && !fileName.Contains("#");
			if(fileName == null)
			{
				m_UserMessages.ShowMessage(10010);
				return false;
			}
			if(!m_UserOptions.m_SaveZdata)
			{
				m_UserMessages.ShowMessage(5035);
				if(delete) File.Delete(fileName);
				return false;
			}
			if(m_FatFile == null)
			{
				m_UserMessages.ShowMessage(10002);
				if(delete) File.Delete(fileName);
				return false;
			}
			if(!File.Exists(fileName)) 
			{
				m_UserMessages.ShowMessage(10011);
				return false;
			}
            if (m_UserOptions.m_SaveZdataInFolder)
            {
                // if so, copy to the data dir
                string externalFileName = m_RootDir + "\\" + archivedName;
                FifaFile.CreateFolderOf(externalFileName);
                File.Copy(fileName, externalFileName, true);
                if (delete) File.Delete(fileName);
                return true;
            }
            else
			    return m_FatFile.ImportFileAs(fileName, archivedName, delete, isToCompress);
        }

        /// <summary>
        /// Deletes a file from the zdata or outside
        /// </summary>
        /// <param name="fileName">full data relative path, for instance data/gui/assets/player_headmodels/person_head31.big</param>
        public static bool DeleteFromZdata(string fileName)
        {
            if (fileName == null)
            {
                m_UserMessages.ShowMessage(10010);
                return false;
            }
            if (!m_UserOptions.m_SaveZdata)
            {
                m_UserMessages.ShowMessage(5035);
                return false;
            }
            if (m_FatFile == null)
            {
                m_UserMessages.ShowMessage(10002);
                return false;
            }

            string rootPath = m_RootDir + "\\" + fileName;
            // The loose file is checked first. If it exists, only that file is removed, and any
            // archived copy with the same name stays.
            if (File.Exists(rootPath))
            {
                File.Delete(rootPath);
                return true;
            }
            return m_FatFile.DeleteFile(fileName);
        }

        public static bool CloneIntoZdata(string srcFileName, string destFileName)
        {

            string root = m_TempFolder + "\\";
            if (!ExportFileFromZdata(srcFileName, m_TempFolder))
                return false;
            // ExportFileFromZdata writes to TempFolder\srcFileName, and destFileName is placed at
            // the same level.
            string exportedFileName = root + srcFileName;
            if (!File.Exists(exportedFileName))
                return false;
            string newFileName = root + destFileName;
            // Copy over an existing destination, otherwise move, so a leftover from an earlier
            // clone is replaced.
            if (File.Exists(newFileName))
                File.Copy(exportedFileName, newFileName, true);
            else
                File.Move(exportedFileName, newFileName);
            if (!ImportFileIntoZdata(newFileName, true, true))
                return false;
            // ImportFileIntoZdata may already have deleted this file. File.Delete does not fail on
            // a missing file.
            File.Delete(newFileName);

            return true;
        }
		#endregion

		#region On demand export/import
		/// <summary>
		/// Loads Templates\templateFshName, puts in the bitmaps, and saves it next to the template
		/// with "#" replaced by id. For example "flag_#.fsh" with id 12 gives "flag_12.fsh". With
		/// no "#" in the name, the template file itself is overwritten.
		/// </summary>
		public static string CreateFshFromTemplate(string templateFshName, int id, Bitmap[] bitmaps)
		{
			string path = m_LaunchDir + "\\Templates\\" + templateFshName;
			Fsh templateFsh = new Fsh(path);
			if (templateFsh == null)
			{
				m_UserMessages.ShowMessage(5025);
				return null;
			}
			templateFsh.ReplaceBitmaps(bitmaps);
			string archivedFileName = templateFshName.Replace("#", id.ToString());
			string exportedFileName = path.Replace("#", id.ToString());
			templateFsh.Hash(archivedFileName);
			templateFsh.Save(exportedFileName);
			return exportedFileName;
		}

		/// <summary>
		/// Creates an fsh with one picture from a template fsh
		/// </summary>
		/// <param name="templateFshName">Name of the template fsh</param>
		/// <param name="id">customID of the image</param>
		/// <param name="bitmap">Bitmap to put into the fsh</param>
		/// <returns>The full path of the new fsh</returns>
		public static string CreateFshFromTemplate(string templateFshName, int id, Bitmap bitmap)
		{
			Bitmap[] bitmaps = new Bitmap[1];
			bitmaps[0] = bitmap;
			return CreateFshFromTemplate(templateFshName, id, bitmaps);
		}

		/// <summary>
		/// Creates a big package with a fsh with one picture, using a template fsh, and gives it the ID from the count db
		/// </summary>
		/// <param name="templateBigName">Big to load as template, for instance 'flag_#.big'</param>
		/// <param name="id">customID of the image</param>
		/// <param name="bitmap">Bitmap with te size and contents to import</param>
		/// <returns>The name of the new big package</returns>
        public static string CreateBigFromTemplate(string templateBigName, int id, Bitmap bitmap)
        {

            // get the path of the template
            string path = m_LaunchDir + "\\Templates\\" + templateBigName;
            if (!File.Exists(path))
            {
                m_UserMessages.ShowMessage(5026);
                return null;
            }

            // copy the template into a new file with the right picture ID in the name
            // i.e. biggames/games36/flag_12.big

            string idFormat = null;
            // The picture id in the file name is padded to a width that depends on the template
            // prefix. For example id 42 gives j…00042 with "D5" and g_…000042 with "D6". Other
            // prefixes use plain ToString.
            if (templateBigName.StartsWith("j"))
                idFormat = "D5";
            else if (templateBigName.StartsWith("g_"))
                idFormat = "D6";

            string bigFileName = path.Replace("#", id.ToString(idFormat));
            // The template is copied to the numbered name so that the template itself is never
            // changed. With no "#", path and target are the same file, and the template itself is
            // edited in place.
            if (path != bigFileName) File.Copy(path, bigFileName, true);

            // open the big file and read its fsh
            FifaBigFile bigFile = new FifaBigFile(bigFileName);
            if(bigFile == null)
            {
                m_UserMessages.ShowMessage(5027);
                return null;
            }
            FifaFile fileFsh = bigFile.GetArchivedFile("*.fsh");
            if (fileFsh == null)
            {
                m_UserMessages.ShowMessage(5027);
                return null;
            }

            bool wasCompressed = false;
            if (fileFsh.IsCompressed)
            {
                fileFsh.Decompress();
                wasCompressed = true;
            }
            BinaryReader reader = fileFsh.GetReader();
            if(reader == null)
            {
                m_UserMessages.ShowMessage(5027);
                return null;
            }
            Fsh fsh = new Fsh(reader);
            fileFsh.ReleaseReader(reader);
            if (fsh == null)
            {
                m_UserMessages.ShowMessage(5027);
                return null;
            }

            // add new bitmap to fsh
            fsh.FshImages[0].ReplaceBitmap(bitmap);

            // write new fsh into the file
            BinaryWriter writer = fileFsh.GetWriter((int)fsh.FileSize, wasCompressed);
            if (writer == null)
            {
                m_UserMessages.ShowMessage(5027);
                return null;
            }

            fsh.Save(writer);
            fileFsh.ReleaseWriter(writer);

            // rename the fsh and save the big
            for (int i = 0; i < bigFile.NFiles; i++)
            {
                FifaFile file = bigFile.GetArchivedFile(i);
                string archivedName = file.Name.Replace("#",id.ToString(idFormat));
				file.Rename(archivedName);
            }
			bigFile.Save();
			return bigFileName;
        }

        public static string CreateBigFromTemplate(string templateBigName, int id, Fsh fsh)
        {

            // get the path of the template
            string path = m_LaunchDir + "\\Templates\\" + templateBigName;
            if (!File.Exists(path))
            {
                m_UserMessages.ShowMessage(5026);
                return null;
            }

            string idFormat = null;
            if (templateBigName.StartsWith("j"))
                idFormat = "D5";
            else if (templateBigName.StartsWith("g_"))
                idFormat = "D6";
            string bigFileName = path.Replace("#", id.ToString(idFormat));

            // This overload skips the copy when the name has no "#". In that case the template
            // itself is edited in place.
            if (path != bigFileName) File.Copy(path, bigFileName, true);

            // open the big file and read its fsh
            FifaBigFile bigFile = new FifaBigFile(bigFileName);
            if (bigFile == null)
            {
                m_UserMessages.ShowMessage(5027);
                return null;
            }
            FifaFile fileFsh = bigFile.GetArchivedFile("*.fsh");
            if (fileFsh == null)
            {
                m_UserMessages.ShowMessage(5027);
                return null;
            }

            bool wasCompressed = false;
            if (fileFsh.IsCompressed)
                wasCompressed = true;
            BinaryReader reader = fileFsh.GetReader();
            Fsh refFsh = new Fsh(reader);
            fileFsh.ReleaseReader(reader);

			// Image names are taken from the template, up to the shorter of the two image lists.
			// Extra images in either fsh keep their own names.
			for (int i = 0, n = (refFsh.ImageDir.Length < fsh.ImageDir.Length) ? refFsh.ImageDir.Length : fsh.ImageDir.Length; i < n; i++)
			{
				fsh.ImageDir[i].Name = refFsh.ImageDir[i].Name;
			}
			// write new fsh into the file
            BinaryWriter writer = fileFsh.GetWriter((int)fsh.FileSize, wasCompressed);
            if (writer == null)
            {
                m_UserMessages.ShowMessage(5027);
                return null;
            }

            fsh.Save(writer);
            fileFsh.ReleaseWriter(writer);

            // rename the fsh and save the big
            for (int i = 0; i < bigFile.NFiles; i++)
            {
                FifaFile file = bigFile.GetArchivedFile(i);
                string archivedName = file.Name.Replace("#",id.ToString(idFormat));
                file.Rename(archivedName);
            }
            bigFile.Save();

			return bigFileName;
        }

        public static string CreateTgaFromTemplate(string templateTgaName, int id, Bitmap bitmap)
        {

            // get the path of the template
            string path = m_LaunchDir + "\\Templates\\" + templateTgaName;
            Tga tgaFile = new Tga(path);
            if (tgaFile == null)
            {
                m_UserMessages.ShowMessage(5049);
                return null;
            }

            tgaFile.ReplaceBitmap(bitmap);

            string tgaFileName = path.Replace("#", id.ToString());
            tgaFile.Save(tgaFileName);

            return tgaFileName;
        }
		#endregion

        #region On demand export/import in GUI
        /// <summary>
        /// Looks for a big file either in gui, or outside, and add records for it
        /// </summary>
        /// <param name="bigFileName">path + file name of the big file, i.e. 'data/gui/clublogos/NCS/NCS681.big'</param>
        /// <returns>A FifaBigFile reference, or null if not found</returns>
        private static FifaBigFile GetBigFromGui(string bigFileName)
        {
            // if outside
            FifaBigFile bigFile = null;
            string externalFileName = m_RootDir + "\\" + bigFileName;
            if (File.Exists(externalFileName))
            {
                bigFile = new FifaBigFile(externalFileName);
            } // else look inside
            else
            {
                FifaBigFile bigsParent = null;
                // if the big file is an asset
                if (bigFileName.Contains("assetCmn"))
                {
                    bigsParent = m_AssetCmnBigFile;
                }
                else if(bigFileName.Contains("assets"))
				{
					if(bigFileName.Contains("kits"))
					{
						bigsParent = m_AssetsBBigFile;
					}
					else if(bigFileName.Contains("heads"))
					{
						for(int i=0; i<5; i++)
						{
							// The head entry is looked for in each head package in turn, skipping a
							// package that was never opened.
							if(m_AssetsHBigFile[i] != null && m_AssetsHBigFile[i].GetArchivedFile(bigFileName) != null)
							{
								bigsParent = m_AssetsHBigFile[i];
								break;
							}
						}
					}
					else
					{
						bigsParent = m_AssetsABigFile;
					}
				}
                // else its a gui
                else
                {
                    bigsParent = m_GuiBigFile;
                }
                if(bigsParent == null)
                {
                    m_UserMessages.ShowMessage(5058);
                    return null;
                }
                FifaFile archivedFile = bigsParent.GetArchivedFile(bigFileName);
                if (archivedFile != null)
                {
                    bigFile = new FifaBigFile(archivedFile);
                }
            }
            return bigFile;
        }

        /// <summary>
        /// Exports an fsh from a big file of the gui, asks the user where to export
        /// </summary>
        /// <param name="baseFileName">path + file name of the big file without extension, i.e. 'data/gui/clublogos/NCS/NCS681'</param>
        /// <returns>True if the user didnt cancell the operation</returns>
        public static bool AskAndExportFromGui(string baseFileName)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.SelectedPath = m_ExportFolder;
            fbd.Description = "Select the export folder";
            fbd.ShowNewFolderButton = true;
            if (fbd.ShowDialog() != DialogResult.OK)
            {
                fbd.Dispose();
                return false;
            }
            string path = fbd.SelectedPath;
            fbd.Dispose();

            string bigFileName = baseFileName + ".big";
            // The fsh inside a package is expected to share the package's base name, for example
            // NCS681.big holding NCS681.fsh.
            string fshFileName = Path.GetFileNameWithoutExtension(bigFileName) + ".fsh";
            FifaBigFile bigFile = GetBigFromGui(bigFileName);
            if (bigFile == null)
            {
                m_UserMessages.ShowMessage(10012);
                return false;
            }
            bigFile.ExportFile(fshFileName, path);
            return true;
        }

        /// <summary>
        /// Exports an fsh from a big file of the gui to a given path
        /// </summary>
        /// <param name="baseFileName">path + file name of the big file without extension, i.e. 'data/gui/clublogos/NCS/NCS681'</param>
        /// <param name="path">path where to export it, i.e. 'exports'</param>
        /// <returns>True if no problem happened</returns>
        public static bool ExportFromGui(string baseFileName, string path)
        {
            string bigFileName = baseFileName + ".big";
            string fshFileName = Path.GetFileNameWithoutExtension(bigFileName) + ".fsh";

            FifaBigFile bigFile = GetBigFromGui(bigFileName);
            if (bigFile == null)
            {
                return false;
            }

            bigFile.ExportFile(fshFileName, path);
            return true;
        }

        /// <summary>
        /// Gets a bitmap either in gui, or outside
        /// </summary>
        /// <param name="pictureBigFileName">path +file name of the big file, i.e. 'data/gui/clublogos/NCS/NCS681.big'</param>
        /// <returns>the selected bitmap from the given file</returns>
        public static Bitmap GetBmpFromGui(string pictureBigFileName)
        {
            return GetBmpFromGui(pictureBigFileName, 0);
        }

        /// <summary>
        /// Gets a bitmap either in gui, or outside
        /// </summary>
        /// <param name="pictureBigFileName">path +file name of the big file, i.e. 'data/gui/clublogos/NCS/NCS681.big'</param>
        /// <param name="pictureIndex">which picture in the file to get</param>
        /// <returns>the selected bitmap from the given file</returns>
        public static Bitmap GetBmpFromGui(string pictureBigFileName, int pictureIndex)
        {
            Bitmap bmp = null;
            Fsh fsh = GetFshFromGui(pictureBigFileName);
            if(fsh != null)
                bmp = fsh.FshImages[pictureIndex].Bitmap;
            return bmp;
        }

        /// <summary>
        /// Gets a bitmap either in gui, or outside
        /// </summary>
        /// <param name="pictureBigFileName">path +file name of the big file, i.e. 'data/gui/clublogos/NCS/NCS681.big'</param>
        /// <returns>the selected bitmap array from the given file</returns>
        public static Bitmap[] GetBmpsFromGui(string pictureBigFileName)
        {
            Bitmap[] bmp = null;
            Fsh fsh = GetFshFromGui(pictureBigFileName);
            if (fsh != null)
                bmp = fsh.GetBitmaps();
            
            return bmp;
        }

        /// <summary>
        /// Gets a fsh either in gui, or outside
        /// </summary>
        /// <param name="pictureBigFileName">path +file name of the big file, i.e. 'data/gui/clublogos/NCS/NCS681.big'</param>
        /// <returns>the selected fsh from the given file</returns>
        public static Fsh GetFshFromGui(string pictureBigFileName)
        {

            FifaBigFile bigFile = GetBigFromGui(pictureBigFileName);
            if (bigFile == null)
            {
                return null;
            }
            string fshFileName = Path.GetFileNameWithoutExtension(pictureBigFileName) + ".fsh";
            FifaFile fileFsh = bigFile.GetArchivedFile(fshFileName);
            if (fileFsh == null)
            {
                 m_UserMessages.ShowMessage(5030);
                return null;
            }
            BinaryReader reader = fileFsh.GetReader();
            Fsh fsh = new Fsh(reader);
            fileFsh.ReleaseReader(reader);
            return fsh;
        }

        /// <summary>
        /// Creates a big from a template with the given bitmap and imports it into the gui
        /// </summary>
        /// <returns>True if no problem arose</returns>
        public static bool ImportBmpIntoGui(string templateName, int id, Bitmap bitmap, string importPath)
        {
            if (!m_UserOptions.m_SaveGui)
            {
                m_UserMessages.ShowMessage(5036);
                return false;
            }

            // create and get new big file name
            string newBigFileName = CreateBigFromTemplate(templateName + ".big", id, bitmap);
            if (newBigFileName == null)
            {
                return false;
            }

            // if going straight to data
            if (m_UserOptions.m_SaveGuiInFolder)
            {
                string externalRoot = m_RootDir + "\\" + importPath;
                // importPath is joined without a separator, so it has to end with a slash.
                string externalFile = externalRoot + Path.GetFileName(newBigFileName);
                if (!Directory.Exists(externalRoot))
                    Directory.CreateDirectory(externalRoot);
                File.Copy(newBigFileName, externalFile, true);
            }
            else
            {
                // rename and save into one of the BIGs
                FifaBigFile bigsParent;
                // if the big file is an asset
                if (importPath.Contains("assetCmn"))
                {
                    bigsParent = m_AssetCmnBigFile;
                    m_NeedToSaveAssetCmn = true;
                }
                else if (importPath.Contains("assets"))
				{
                    if (importPath.Contains("kits"))
                    {
                        bigsParent = m_AssetsBBigFile;
                        m_NeedToSaveAssetsB = true;
                    }
                    else if (importPath.Contains("heads"))
                    {
						// New head packages always go into the fifth head package, whichever one
						// holds the existing heads.
						bigsParent = m_AssetsHBigFile[4];
						m_NeedToSaveAssetsH[4] = true;
                    }
                    else
                    {
                        bigsParent = m_AssetsABigFile;
                        m_NeedToSaveAssetsA = true;
                    }
				}
                // else its a gui
                else
                {
                    bigsParent = m_GuiBigFile;
                    m_NeedToSaveGui = true;
                }
                if (bigsParent == null)
                {
                    m_UserMessages.ShowMessage(5058);
                    return false;
                }
                string archivedName = importPath + Path.GetFileName(newBigFileName);
                bigsParent.ImportFileAs(newBigFileName, archivedName, true);
            }
			// Templates whose names have no "#" produce a file with the same name as the template,
			// which is kept; only a new numbered file is deleted.
			if(templateName.Contains("#") && !newBigFileName.Contains("#"))
				File.Delete(newBigFileName);

			return true;
        }

        /// <summary>
        /// Creates a big from a template with the given fsh and imports it into the gui
        /// </summary>
        /// <returns>True if no problem arose</returns>
        public static bool ImportFshIntoGui(string templateName, int id, Fsh fsh, string importPath)
        {
            if (!m_UserOptions.m_SaveGui)
            {
                m_UserMessages.ShowMessage(5036);
                return false;
            }

            // create and get new big file name
            string newBigFileName = CreateBigFromTemplate(templateName + ".big", id, fsh);
            if (newBigFileName == null)
            {
                return false;
            }

            // if going straight to data
            if (m_UserOptions.m_SaveGuiInFolder)
            {
                string externalRoot = m_RootDir + "\\" + importPath;
                string externalFile = externalRoot + Path.GetFileName(newBigFileName);
                if (!Directory.Exists(externalRoot))
                    Directory.CreateDirectory(externalRoot);
                File.Copy(newBigFileName, externalFile, true);
            }
            else
            {
                // rename and save into one of the BIGs
                FifaBigFile bigsParent;
                // if the big file is an asset
                if (importPath.IndexOf("assetCmn") >= 0)
                {
                    bigsParent = m_AssetCmnBigFile;
                    m_NeedToSaveAssetCmn = true;
                }
                else if (importPath.IndexOf("assets") >= 0)
                {
                    if (importPath.Contains("kits"))
                    {
                        bigsParent = m_AssetsBBigFile;
                        m_NeedToSaveAssetsB = true;
                    }
					else if (importPath.Contains("heads"))
					{
						bigsParent = m_AssetsHBigFile[4];
						m_NeedToSaveAssetsH[4] = true;
					}
					else
                    {
                        bigsParent = m_AssetsABigFile;
                        m_NeedToSaveAssetsA = true;
                    }
                }
                // else its a gui
                else
                {
                    bigsParent = m_GuiBigFile;
                    m_NeedToSaveGui = true;
                }
                if (bigsParent == null)
                {
                    m_UserMessages.ShowMessage(5058);
                    return false;
                }
                string archivedName = importPath + Path.GetFileName(newBigFileName);
                bigsParent.ImportFileAs(newBigFileName, archivedName, true);
            }
            // Deletes only when a new numbered file was made. A template with no "#" was edited in
            // place and is kept.
            if (templateName.Contains("#")
                && !newBigFileName.Contains("#"))
                File.Delete(newBigFileName);

            return true;
        }

        /// <summary>
        /// Deletes a given file from the GUI
        /// </summary>
        /// <param name="fileName">Path and name of the file in GUI</param>
        /// <returns>True if success</returns>
        public static bool DeleteFileFromGui(string fileName)
        {
            if (!m_UserOptions.m_SaveGui)
            {
                m_UserMessages.ShowMessage(5036);
                return false;
            }

            string externalFileName = m_RootDir + "\\" + fileName;
            if (File.Exists(externalFileName))
            {
                File.Delete(externalFileName);
                return true;
            }
            else
            {
                FifaBigFile bigsParent = null;
                // if the big file is an asset
                if (fileName.Contains("assetCmn"))
                {
                    m_NeedToSaveAssetCmn = true;
                    bigsParent = m_AssetCmnBigFile;
                }
                else if (fileName.Contains("assets"))
				{
                    if (fileName.Contains("kits"))
                    {
                        bigsParent = m_AssetsBBigFile;
                        m_NeedToSaveAssetsB = true;
                    }
					else if(fileName.Contains("heads"))
					{
						for(int i=0; i<5; i++)
						{
							// The loop does not stop early, so the last matching package wins.
							if(m_AssetsHBigFile[i] != null && m_AssetsHBigFile[i].GetArchivedFile(fileName) != null)
							{
								bigsParent = m_AssetsHBigFile[i];
								m_NeedToSaveAssetsH[i] = true;
							}
						}
					}
					else
                    {
                        bigsParent = m_AssetsABigFile;
                        m_NeedToSaveAssetsA = true;
                    }
				}
                // else its a gui
                else
                {
                    m_NeedToSaveGui = true;
                    bigsParent = m_GuiBigFile;
                }
                if (bigsParent == null)
                {
                    m_UserMessages.ShowMessage(5058);
                    return false;
                }
                bigsParent.Delete(fileName);
                return true;
            }
        }

        /// <summary>
        /// Clons a bitmap into any of the BIGs from the GUI. Handy to create basic gui for new teams / stadiums / flags. new picture must be in app templates folder, numbered with custom ids
        /// </summary>
        /// <param name="srcFileName">Name of the source picture, minus the extension, for instance data/gui/clublogos/NCS/NCS123</param>
        /// <param name="templateFileName">Name of the new picture, for instance team#</param>
        /// <param name="newId">Number of the new picture in the templates folder, also to generate a custom id and the name of the file</param>
        /// <returns>True if success</returns>
        public static bool CloneIntoGui(string srcFileName, string templateFileName, int newId, string importPath)
        {

            string root = m_TempFolder + "\\";
            if (!ExportFromGui(srcFileName, m_TempFolder))
                return false;
            string exportedFileName = root + Path.GetFileName(srcFileName) + ".fsh";
            if (!File.Exists(exportedFileName))
                return false;
            Fsh fsh = new Fsh(exportedFileName);
            if (fsh == null)
                return false;
            ImportFshIntoGui(templateFileName, newId, fsh, importPath);
            if (!exportedFileName.Contains("#"))
                File.Delete(exportedFileName);

            return true;
        }

        #endregion

        #region User I/O operations
        /// <summary>
        /// NEED NO FAT FILE
        /// Interactes with the user to save a bitmap into a bmp file
        /// </summary>
        /// <param name="bitmap">the bitmap to save</param>
        /// <returns>true if success</returns>
        public static bool AskAndSaveBitmap(Bitmap bitmap)
        {
            if (bitmap == null)
            {
                return false;
            }
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "bmp files (*.bmp)|*.bmp|png files (*.png)|*.png";
            sfd.InitialDirectory = m_ExportFolder;
			// Filter index 2 selects PNG as the default.
			sfd.FilterIndex = 2;
            sfd.Title = "Save picture as .bmp or .png";
            if (sfd.ShowDialog() != DialogResult.OK)
            {
                sfd.Dispose();
                return false;
            }

            string ext = Path.GetExtension(sfd.FileName);
            ImageFormat imgFormat;
            if (ext.ToLower() == ".bmp")
            {
                imgFormat = ImageFormat.Bmp;
                // BMP has no alpha channel, so pixels below alpha 192 are painted with the
                // top-left colour. This changes the caller's bitmap.
                Color bkg = bitmap.GetPixel(0, 0);
                for (int i = bitmap.Width - 1; i >= 0; i--)
                {
                    for (int j = bitmap.Height - 1; j >= 0; j--)
                    {
                        if (bitmap.GetPixel(i, j).A < 192)
                            bitmap.SetPixel(i, j, bkg);
                    }
                }
            }
            else if (ext.ToLower() == ".png")
            {
                imgFormat = ImageFormat.Png;
            }
            else
            {
                sfd.Dispose();
                m_UserMessages.ShowMessage(5034);
                return false;
            }
            bitmap.Save(sfd.FileName, imgFormat);
            sfd.Dispose();
            return true;
        }

		/// <summary>
		/// NEED NO FAT FILE
		/// Interactes with the user to check for the user's model file
		/// </summary>
		/// <returns>The path of the model or null</returns>
		public static string BrowseAndCheckModel(ref string path)
		{
			// ask to proceed
			DialogResult dr = m_UserMessages.ShowMessage(12);
			if (dr == DialogResult.No || dr == DialogResult.Cancel) return null;

			OpenFileDialog ofd = new OpenFileDialog();
			ofd.CheckFileExists = true;
			ofd.Multiselect = false;

			ofd.InitialDirectory = path;
			
			ofd.Filter = "3D model files (*.o)|*.o";
			ofd.FilterIndex = 1;
			ofd.Title = "Open 3D Model file";

			if (ofd.ShowDialog() != DialogResult.OK) {
				ofd.Dispose();
				return null; 
			}

			string fileName = ofd.FileName;
			path = Path.GetFullPath(fileName);
			ofd.Dispose();
			return fileName;
		}

        /// <summary>
        /// NEED NO FAT FILE
        /// Interactes with the user to check for the user's bitmap to import and returns it if it's valid
        /// </summary>
        /// <param name="width">Width the bitmap must have</param>
        /// <param name="height">Height the bitmap must have</param>
		/// <param name="sizeMultiplier">Tells if the bitmap may have a half bigger (1) or double (2) size</param>
        /// <returns>The imported bitmap or null</returns>
		public static Bitmap BrowseAndCheckBitmap(int width, int height, int sizeMultiplier, int transparentMode)
		{
			// ask to proceed
			DialogResult dr = m_UserMessages.ShowMessage(12);
			if(dr == DialogResult.No || dr == DialogResult.Cancel)
				return null;
			
			// check the bmp's size
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.CheckFileExists = true;
			ofd.Multiselect = false;
			ofd.InitialDirectory = m_ExportFolder;
			ofd.RestoreDirectory = true;
			ofd.Filter = "Image Files (*.bmp;*.png)|*.bmp;*.png";
			ofd.FilterIndex = 1;
			ofd.Title = "Open Image File";

			if(ofd.ShowDialog() != DialogResult.OK)
			{
				ofd.Dispose();
				return null; // User 'cancelled'
			}
			string fileName = ofd.FileName;
			ofd.Dispose();

			Bitmap bmp = new Bitmap(fileName);
			if(bmp == null)
			{
				m_UserMessages.ShowMessage(10006);
				return null;
			}

			if(bmp.Width != width || bmp.Height != height)
			{
				// Verifies if the picture can be imported with a multiplied size
				switch(sizeMultiplier)
				{
				case 1: // 1.5 couldnt be done by this method
					// Multiplier 1 allows 1.5 times the size using integer halving. For example
					// 85x85 becomes 127x127. Any other multiplier value only accepts the exact
					// size.
					width += width / 2;
					height += height / 2;
					break;
				case 2:
					width *= 2;
					height *= 2;
					break;
				}

				// And verify again
                
                    if (bmp.Width != width || bmp.Height != height)
                    {
                        bmp.Dispose();
                        m_UserMessages.ShowMessage(5015);
                        return null;
                    }
                
				
			}

			if(transparentMode != 0)
			{
                
				string ext = Path.GetExtension(fileName);
                    if (ext.ToLower() == ".bmp")
                    {        
					    // turn bkg into transparency if image is full opaque (unlike png)
					    Bitmap newBmp = new Bitmap(bmp.Width, bmp.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
					    Color bkg = bmp.GetPixel(0,0);
					    Color transparent = Color.FromArgb(0, 0, 0, 0);
					    for(int i=0; i<bmp.Width; i++)
					    {
						    for(int j=0; j<bmp.Height; j++)
						    {
							    Color clr = bmp.GetPixel(i,j);
							    // Every pixel equal to the top-left colour becomes fully
							    // transparent, including pixels inside the image that happen to
							    // match it. PNG files keep their own alpha.
							    if(clr == bkg)
								    newBmp.SetPixel(i, j, transparent);
							    else
								    newBmp.SetPixel(i, j, clr);
						    }
					    }
					    bmp.Dispose();
					    return newBmp;
                    }
                
			}
			
			return bmp;
		}

		/// <summary>
		/// NEED NO FAT FILE
		/// Interactes with the user to check for the user's auxiliary file to import
		/// </summary>
		/// <param name="auxPrefix">What comes first: 'out' for out.3dt.bdae or bmp for bmp-xx-f.nice.supertga.bdae </param>
		/// <param name="auxExtension">What comes last: 'bdae' for out.3dt.bdae or nice.supertga.bdae for bmp-xx-f.nice.supertga.bdae </param>
		/// <returns>Path of the imported file, or null</returns>
		public static string BrowseAndCheckAuxiliary(ref string path, string auxPrefix, string auxExtension)
		{
			// ask to proceed
			DialogResult dr = m_UserMessages.ShowMessage(12);
			if(dr == DialogResult.No || dr == DialogResult.Cancel)
				return null;

			OpenFileDialog ofd = new OpenFileDialog();
			ofd.CheckFileExists = true;
			ofd.Multiselect = false;
			ofd.InitialDirectory = path;
			// For example prefix "bmp" and extension "nice.supertga.bdae" give the pattern
			// "bmp-*.nice.supertga.bdae".
			ofd.Filter = auxPrefix + " files (" + auxPrefix + "-*." + auxExtension + ")|" + auxPrefix + "-*." + auxExtension;
			ofd.FilterIndex = 1;
			ofd.Title = "Open " + auxPrefix + " file";

			if(ofd.ShowDialog() != DialogResult.OK)
			{
				ofd.Dispose();
				return null; // User 'cancelled'
			}
			string fileName = ofd.FileName;
			path = Path.GetFullPath(fileName);
			ofd.Dispose();

			return fileName;

		}

		/// <summary>
		/// NEED NO FAT FILE
		/// Interactes with the user to choose an fsh file
		/// </summary>
		/// <returns>The file name</returns>
		public static string BrowseFshFileName()
		{
			// ask to proceed
			DialogResult dr = m_UserMessages.ShowMessage(12);
			if(dr == DialogResult.No || dr == DialogResult.Cancel)
				return null;

			OpenFileDialog ofd = new OpenFileDialog();
			ofd.CheckFileExists = true;
			ofd.Multiselect = false;
			ofd.InitialDirectory = m_ExportFolder;
			ofd.Filter = "fsh files (*.fsh)|*.fsh";
			ofd.FilterIndex = 1;
			ofd.Title = "Open fsh file";

			if(ofd.ShowDialog() != DialogResult.OK)
			{
				ofd.Dispose();
				return null; // User 'cancelled'
			}
			string fileName = ofd.FileName;
			ofd.Dispose();
			return fileName;
		}

		/// <summary>
		/// NEED NO FAT FILE
		/// Interactes with the user to check for the user's fsh file to import
		/// </summary>
		/// <returns>The imported Fsh or null</returns>
		public static Fsh BrowseFsh()
		{
			// ask to proceed
			DialogResult dr = m_UserMessages.ShowMessage(12);
			if(dr == DialogResult.No || dr == DialogResult.Cancel)
				return null;

			OpenFileDialog ofd = new OpenFileDialog();
			ofd.CheckFileExists = true;
			ofd.Multiselect = false;
			ofd.InitialDirectory = m_ExportFolder;
			ofd.Filter = "fsh files (*.fsh)|*.fsh";
			ofd.FilterIndex = 1;
			ofd.Title = "Open fsh file";

			if(ofd.ShowDialog() != DialogResult.OK)
			{
				ofd.Dispose();
				return null; // User 'cancelled'
			}
			string fileName = ofd.FileName;
			ofd.Dispose();
			Fsh fsh = new Fsh(fileName);
			if(fsh == null)
			{
				m_UserMessages.ShowMessage(5032);
			}
			return fsh;
		}
		#endregion

        /// <summary>
        /// Checks the version indications of the database to determine if the
        /// database was edited with CepUtility11, and so we should stop editing it
        /// </summary>
        /// <returns>True if database was edited by CepUtility</returns>
        public static bool IsCepDatabase(int version)
        {
            int int1, int2, int3, int4, int5, controlDigit;

            int parseInteger = version;
            // The last six decimal digits are split into five digits and a control digit. Larger
            // values spill into int1 and fail the first-digit test.
            int1 = parseInteger / 100000;
            parseInteger -= int1 * 100000;
            int2 = parseInteger / 10000;
            parseInteger -= int2 * 10000;
            int3 = parseInteger / 1000;
            parseInteger -= int3 * 1000;
            int4 = parseInteger / 100;
            parseInteger -= int4 * 100;
            int5 = parseInteger / 10;
            parseInteger -= int5 * 10;
            controlDigit = parseInteger;

            // the first digit is always 3
            if (int1 != 3)
                return false;

            int checkSum = int1 + int2 + int3 + int4 + int5;
            // A two-digit sum is folded into the sum of its digits. For example 3+1+2+4+5=15
            // becomes 1+5=6, so 312456 passes the check.
            if (checkSum > 9)
            {
                int1 = checkSum / 10;
                checkSum = checkSum - int1 * 10 + int1;
            }

            if (checkSum == controlDigit)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
		#region Loading lists
		/// <summary>
		/// Loads indicated lists of objects
		/// </summary>
		/// <param name="fifaObjects">Indications of the objects to load</param>
		public static void LoadLists(EFifaObjects fifaObjects)
		{
			// from FAT
			if( m_FatFile != null)
			{
				if((fifaObjects & EFifaObjects.FifaBall) != 0) s_BallList              =  new BallList             (m_FifaDb, m_FatFile);
				if((fifaObjects & EFifaObjects.FifaAdboard) != 0) s_AdboardList          =  new AdboardList          (m_FifaDb, m_FatFile);
				if((fifaObjects & EFifaObjects.FifaJerseyFont) != 0) s_JerseyFontList       =  new JerseyFontList       (m_FifaDb, m_FatFile);
				if((fifaObjects & EFifaObjects.FifaShortsFont) != 0) s_ShortsFontList       =  new ShortsFontList       (m_FifaDb, m_FatFile);
				if((fifaObjects & EFifaObjects.FifaShoes) != 0) s_ShoesList             =  new ShoesList            (m_FifaDb, m_FatFile);
				if((fifaObjects & EFifaObjects.FifaGrass) != 0) s_GrassList             =  new GrassList            (m_FifaDb, m_FatFile);
				if((fifaObjects & EFifaObjects.FifaNet) != 0) s_NetList               =  new NetList              (m_FifaDb, m_FatFile);
				if((fifaObjects & EFifaObjects.FifaMowingPattern) != 0) s_MowingPatternList     =  new MowingPatternList    (m_FifaDb, m_FatFile);
			}

			// from FifaDb
			if( m_FifaDb != null)
			{
				if((fifaObjects & EFifaObjects.FifaColor) != 0) s_ColorList             =  new ColorList            (m_FifaDb);
				if((fifaObjects & EFifaObjects.FifaRole) != 0) s_RoleList              =  new RoleList             (m_FifaDb);
				if((fifaObjects & EFifaObjects.FifaFormation) != 0) s_FormationList         =  new FormationList        (m_FifaDb);

				// Formations can only be linked to roles after both lists are loaded, so this step
				// has to come after them. The same holds for each Link call below.
				if(s_FormationList != null && s_RoleList != null)
					s_FormationList.LinkRoles(s_RoleList);

				if((fifaObjects & EFifaObjects.FifaCountry) != 0) s_CountryList           =  new CountryList          (m_FifaDb);
				if((fifaObjects & EFifaObjects.FifaKit) != 0) s_KitList               =  new KitList              (m_FifaDb);
				if((fifaObjects & EFifaObjects.FifaReward) != 0) s_RewardList            =  new RewardList           (m_FifaDb);
				if((fifaObjects & EFifaObjects.FifaReferee) != 0) s_RefereeList           =  new RefereeList          (m_FifaDb);

                if (s_RefereeList != null && s_KitList != null)
                    RefereeList.LinkRefereeKits(s_KitList);
				if(s_RefereeList != null && s_CountryList != null)
					s_RefereeList.LinkCountry(s_CountryList);

				if((fifaObjects & EFifaObjects.FifaLeague) != 0) s_LeagueList            =  new LeagueList           (m_FifaDb);

				if((fifaObjects & EFifaObjects.FifaTeam) != 0)
				{
					s_TeamList              = new TeamList(m_FifaDb);
					s_FreeAgentList         = new FreeAgentList();
					s_TeamList.LinkOpponent(s_TeamList);
				}

				if(s_KitList != null && s_TeamList != null)
					s_TeamList.LinkKits(s_KitList);
				if(s_LeagueList != null && s_TeamList != null)
					s_LeagueList.FillFromLeagueTeamLinks(m_FifaDb.Table[TI.leagueteamlinks]);
				if(s_LeagueList != null && s_CountryList != null)
					s_LeagueList.LinkCountry(s_CountryList);

				if((fifaObjects & EFifaObjects.FifaPlayer) != 0)
				{
					s_PlayerList = new PlayerList(m_FifaDb);
					// Shoes come from the fat section above. Without a fat file, players are left
					// unlinked to shoes.
					if (s_ShoesList != null)
						s_PlayerList.LinkShoes(s_ShoesList);
				}

				if (s_TeamList != null && s_PlayerList != null)
				{
					// The team-player links have to be read before LinkPlayer resolves them
					// against the player list.
					s_TeamList.FillFromTeamplayerlinks(m_FifaDb);
					s_TeamList.LinkPlayer(s_PlayerList);
				}
				if (s_TeamList != null && s_CountryList != null)
				{
					s_TeamList.FillFromInternationalIds(m_FifaDb);
					s_TeamList.FillFromTeamCountry(m_FifaDb);
					s_TeamList.LinkCountry(s_CountryList);
				}

                if (s_TeamList != null && s_BallList != null)
                    s_TeamList.LinkBall(s_BallList);

                if (s_TeamList != null && s_AdboardList != null)
                    s_TeamList.LinkAdboards(s_AdboardList);

				if(s_TeamList != null && s_FormationList != null)
					s_TeamList.LinkFormation(s_FormationList);

				if((fifaObjects & EFifaObjects.FifaWeather) != 0) s_WeatherList = new WeatherList(m_FifaDb);
						
				if((fifaObjects & EFifaObjects.FifaStadium) != 0) s_StadiumList = new StadiumList(m_FifaDb);
				if(s_TeamList != null && s_StadiumList != null)
				{
					s_TeamList.LinkStadiums(s_StadiumList);
					s_StadiumList.LinkTeam(s_TeamList);
				}
				if(s_WeatherList != null && s_StadiumList != null)
					s_StadiumList.LinkWeather(s_WeatherList);

				if((fifaObjects & EFifaObjects.FifaSponsor) != 0) s_SponsorList =  new SponsorList(m_FifaDb);

				if((fifaObjects & EFifaObjects.FifaTournament) != 0) s_TournamentList = new TournamentList(m_FifaDb);
				if(s_TournamentList != null && s_LeagueList != null)
					s_TournamentList.LinkLeague(s_LeagueList);
				if(s_TournamentList != null && s_CountryList != null)
					s_TournamentList.LinkCountry(s_CountryList);
				if(s_TournamentList != null && s_StadiumList != null)
					s_TournamentList.LinkStadium(s_StadiumList);
			}
		}

        /// <summary>
        /// Loads all lists except fixtures and careers
        /// </summary>
        public static void LoadLists()
        {
            EFifaObjects fifaObjects = EFifaObjects.FifaAdboard;
            fifaObjects |= EFifaObjects.FifaBall;
            fifaObjects |= EFifaObjects.FifaColor;
            fifaObjects |= EFifaObjects.FifaCountry;
            fifaObjects |= EFifaObjects.FifaFormation;
            fifaObjects |= EFifaObjects.FifaGrass;
            fifaObjects |= EFifaObjects.FifaJerseyFont;
            fifaObjects |= EFifaObjects.FifaKit;
            fifaObjects |= EFifaObjects.FifaLeague;
            fifaObjects |= EFifaObjects.FifaNet;
            fifaObjects |= EFifaObjects.FifaPlayer;
            fifaObjects |= EFifaObjects.FifaReferee;
            fifaObjects |= EFifaObjects.FifaRole;
            fifaObjects |= EFifaObjects.FifaShoes;
            fifaObjects |= EFifaObjects.FifaShortsFont;
            fifaObjects |= EFifaObjects.FifaSponsor;
            fifaObjects |= EFifaObjects.FifaStadium;
            fifaObjects |= EFifaObjects.FifaTeam;
            fifaObjects |= EFifaObjects.FifaTournament;
            fifaObjects |= EFifaObjects.FifaReward;
            fifaObjects |= EFifaObjects.FifaMowingPattern;
            fifaObjects |= EFifaObjects.FifaWeather;

            LoadLists(fifaObjects);
        }

		/// <summary>
		/// Saves all lists back to files
		/// </summary>
		public static void SaveLists()
		{

			if(s_RoleList != null)	s_RoleList.Save(m_FifaDb);
			if(s_FormationList != null) s_FormationList.Save(m_FifaDb);
			if(s_CountryList != null) s_CountryList.Save(m_FifaDb);
			if(s_KitList != null) s_KitList.Save(m_FifaDb);
			if(s_RewardList != null) s_RewardList.Save(m_FifaDb);
			if(s_RefereeList != null) s_RefereeList.Save(m_FifaDb);
			if(s_LeagueList != null) s_LeagueList.Save(m_FifaDb);
			if(s_TeamList != null) s_TeamList.Save(m_FifaDb);
			if(s_PlayerList != null) s_PlayerList.Save(m_FifaDb);
			if(s_StadiumList != null) s_StadiumList.Save(m_FifaDb);
			if(s_SponsorList != null) s_SponsorList.Save(m_FifaDb);
			if(s_TournamentList != null) s_TournamentList.Save(m_FifaDb);

            if (s_WeatherList != null) s_WeatherList.Save(m_FifaDb);
        }

		/// <summary>
		/// Saves indicated lists of objects
		/// </summary>
		/// <param name="fifaObjects">Indications of the objects to save</param>
		public static void SaveLists(EFifaObjects fifaObjects)
		{

			if(s_RoleList != null && (fifaObjects & EFifaObjects.FifaRole) != 0) s_RoleList.Save(m_FifaDb);
			if(s_FormationList != null && (fifaObjects & EFifaObjects.FifaFormation) != 0) s_FormationList.Save(m_FifaDb);
			if(s_CountryList != null && (fifaObjects & EFifaObjects.FifaCountry) != 0) s_CountryList.Save(m_FifaDb);
			if(s_KitList != null && (fifaObjects & EFifaObjects.FifaKit) != 0) s_KitList.Save(m_FifaDb);
			if(s_RewardList != null && (fifaObjects & EFifaObjects.FifaReward) != 0) s_RewardList.Save(m_FifaDb);
			if(s_RefereeList != null && (fifaObjects & EFifaObjects.FifaReferee) != 0) s_RefereeList.Save(m_FifaDb);
			if(s_LeagueList != null && (fifaObjects & EFifaObjects.FifaLeague) != 0) s_LeagueList.Save(m_FifaDb);
			if(s_TeamList != null && (fifaObjects & EFifaObjects.FifaTeam) != 0) s_TeamList.Save(m_FifaDb);
			if(s_PlayerList != null && (fifaObjects & EFifaObjects.FifaPlayer) != 0) s_PlayerList.Save(m_FifaDb);
			if(s_StadiumList != null && (fifaObjects & EFifaObjects.FifaStadium) != 0) s_StadiumList.Save(m_FifaDb);
			if(s_SponsorList != null && (fifaObjects & EFifaObjects.FifaSponsor) != 0) s_SponsorList.Save(m_FifaDb);
			if(s_TournamentList != null && (fifaObjects & EFifaObjects.FifaTournament) != 0) s_TournamentList.Save(m_FifaDb);
			if (s_WeatherList != null && (fifaObjects & EFifaObjects.FifaWeather) != 0) s_WeatherList.Save(m_FifaDb);
		}

		/// <summary>
		/// Saves all lists back to files with specific career versions
		/// </summary>
		public static void SaveCareerLists()
		{
			if(s_RoleList != null)			s_RoleList.Save(m_FifaDb);
			if(s_CareerFormationList != null)	s_CareerFormationList.Save(m_FifaDb, m_CareerFile);
			if(s_CountryList != null)		s_CountryList.Save(m_FifaDb);
			if(s_KitList != null)			s_KitList.Save(m_FifaDb);
			if(s_RefereeList != null)		s_RefereeList.Save(m_FifaDb);
			if(s_LeagueList != null)		s_LeagueList.Save(m_FifaDb, m_CareerFile);
			if(s_CareerTeamList != null)	s_CareerTeamList.Save(m_FifaDb, m_CareerFile);
			if(s_CareerPlayerList != null)	s_CareerPlayerList.Save(m_FifaDb, m_CareerFile);
			if(s_StadiumList != null)		s_StadiumList.Save(m_FifaDb);
			if(s_SponsorList != null)		s_SponsorList.Save(m_FifaDb);
			// In a career save the tournaments are written to the career file, not the database.
			if(s_TournamentList != null)	s_TournamentList.Save(m_CareerFile);

			if(s_ManagerList != null)		s_ManagerList.Save(m_CareerFile);
			if(s_FixtureList != null)		s_FixtureList.Save(m_CareerFile);
			if(s_StandingList != null)		s_StandingList.Save(m_CareerFile);

		}

		/// <summary>
		/// Finds files that are referenced into the db, but miss from the zdata
		/// </summary>
		/// <returns>A list of strings describing the missed files</returns>
		public static ArrayList FindMissedFiles()
		{
			ArrayList missedFiles = new ArrayList();
			// The list is created before the null checks, but those checks return null, not an
			// empty list.
			if(s_TeamList == null) return null;
			if(m_FatFile == null) return null;

			// Team Basic gui
			foreach(Team team in s_TeamList)
			{
				string fileName = team.GameLogoFileName();
				if(!m_FatFile.IsArchivedFilePresent(fileName))
					missedFiles.Add("Logo of " + team.m_Name + "\r\n");
				if(!team.m_genericbanner)
				{
					fileName = team.FlagsFileName();
					if(!m_FatFile.IsArchivedFilePresent(fileName))
						missedFiles.Add("Flags file of " + team.m_Name + "\r\n");
				}

				// for each kit
				foreach(Kit kit in team.m_KitList)
				{
					fileName = kit.KitTextureFileName();
					if(!m_FatFile.IsArchivedFilePresent(fileName))
						missedFiles.Add("Kit type #" + kit.m_kittype + " of " + team.m_Name + "\r\n");

				}
			}
			if(s_TeamList != null && s_BallList != null)
			{
				ArrayList ballsMissed = s_BallList.FindMissedFiles(s_TeamList);
				missedFiles.AddRange(ballsMissed);
			}
			if(s_TeamList != null && s_AdboardList != null)
			{
				ArrayList advertisingsMissed = s_AdboardList.FindMissedFiles(s_TeamList);
				missedFiles.AddRange(advertisingsMissed);
			}
			if(s_TeamList != null && s_JerseyFontList != null)
			{
				ArrayList jerseyFontsMissed = s_JerseyFontList.FindMissedFiles(s_TeamList);
				missedFiles.AddRange(jerseyFontsMissed);
			}
            if (s_TeamList != null && s_ShortsFontList != null)
            {
                ArrayList numberFontsDbMissed = s_ShortsFontList.FindMissedFiles(s_TeamList);
                missedFiles.AddRange(numberFontsDbMissed);
            }
			if(s_StadiumList != null && s_NetList != null)
			{
				ArrayList netsMissed = s_NetList.FindMissedFiles(s_StadiumList);
				missedFiles.AddRange(netsMissed);
			}
			if(s_StadiumList != null && s_MowingPatternList != null)
			{
				ArrayList mowingsMissed = s_MowingPatternList.FindMissedFiles(s_StadiumList);
				missedFiles.AddRange(mowingsMissed);
			}
			if(s_PlayerList != null && s_ShoesList != null)
			{
				ArrayList shoestypesMissed = s_ShoesList.FindMissedFiles(s_PlayerList);
				missedFiles.AddRange(shoestypesMissed);
			}
			if(s_PlayerList != null)
			{
				ArrayList facesMissed = s_PlayerList.FindMissedFiles();
				missedFiles.AddRange(facesMissed);
			}

			// The final summary line counts only the entries added above it. For example 3 missing
			// entries add the line "3 missed files found.".
			if(missedFiles.Count == 0)
				missedFiles.Add("No missed files found.");
			else
				missedFiles.Add(missedFiles.Count.ToString() + " missed files found.");
			return missedFiles;
		}

		/// <summary>
		/// Loads indicated lists of career objects
		/// </summary>
		/// <param name="fifaObjects">Indications of the objects to load</param>
		public static void LoadCareerLists(EFifaObjects fifaObjects)
		{
			// from FAT
			if( m_FatFile != null)
			{
				if((fifaObjects & EFifaObjects.FifaBall) != 0) s_BallList              =  new BallList             (m_FifaDb, m_FatFile);
				if((fifaObjects & EFifaObjects.FifaAdboard) != 0) s_AdboardList          =  new AdboardList          (m_FifaDb, m_FatFile);
				if((fifaObjects & EFifaObjects.FifaJerseyFont) != 0) s_JerseyFontList       =  new JerseyFontList       (m_FifaDb, m_FatFile);
				if((fifaObjects & EFifaObjects.FifaShortsFont) != 0) s_ShortsFontList       =  new ShortsFontList       (m_FifaDb, m_FatFile);
				if((fifaObjects & EFifaObjects.FifaShoes) != 0) s_ShoesList             =  new ShoesList            (m_FifaDb, m_FatFile);
				if((fifaObjects & EFifaObjects.FifaGrass) != 0) s_GrassList             =  new GrassList            (m_FifaDb, m_FatFile);
				if((fifaObjects & EFifaObjects.FifaNet) != 0) s_NetList               =  new NetList              (m_FifaDb, m_FatFile);
				if((fifaObjects & EFifaObjects.FifaMowingPattern) != 0) s_MowingPatternList     =  new MowingPatternList    (m_FifaDb, m_FatFile);
			}

			// from career file
			if( m_CareerFile != null)
			{
				if((fifaObjects & EFifaObjects.FifaColor) != 0) s_ColorList             =  new ColorList            (m_FifaDb);
				if((fifaObjects & EFifaObjects.FifaRole) != 0) s_RoleList              =  new RoleList             (m_FifaDb);

				if((fifaObjects & EFifaObjects.FifaFormation) != 0)
				{
					s_CareerFormationList = new CareerFormationList(m_CareerFile);
					// Each career list also takes the shared slot, so code that reads Formations,
					// Kits, Teams or Players sees the career data.
					s_FormationList         = s_CareerFormationList;
				}

				if(s_FormationList != null && s_RoleList != null)
					s_FormationList.LinkRoles(s_RoleList);

				if((fifaObjects & EFifaObjects.FifaCountry) != 0) s_CountryList           =  new CountryList          (m_FifaDb);

				if((fifaObjects & EFifaObjects.FifaKit) != 0)
				{
					s_CareerKitList = new CareerKitList(m_CareerFile);
					s_KitList               = s_CareerKitList;
				}

				if((fifaObjects & EFifaObjects.FifaReferee) != 0) s_RefereeList           =  new RefereeList          (m_FifaDb);

                if (s_RefereeList != null && s_KitList != null)
                    RefereeList.LinkRefereeKits(s_KitList);

				if(s_RefereeList != null && s_CountryList != null)
					s_RefereeList.LinkCountry(s_CountryList);

				if((fifaObjects & EFifaObjects.FifaLeague) != 0) s_LeagueList            =  new LeagueList           (m_FifaDb);

				if((fifaObjects & EFifaObjects.FifaTeam) != 0)
				{
					s_CareerTeamList        = new CareerTeamList(m_CareerFile);
					s_TeamList              = s_CareerTeamList;
					s_FreeAgentList           = new FreeAgentList();
					s_CareerTeamList.LinkOpponent(s_CareerTeamList);
				}

				if(s_KitList != null && s_TeamList != null)
					s_TeamList.LinkKits(s_KitList);
				if(s_LeagueList != null && s_TeamList != null)
					s_LeagueList.FillFromLeagueTeamLinks(m_CareerFile.CareerTables[CTI.leagueteamlinks]);
				if(s_LeagueList != null && s_CountryList != null)
					s_LeagueList.LinkCountry(s_CountryList);

				if((fifaObjects & EFifaObjects.FifaPlayer) != 0)
				{
					s_CareerPlayerList = new CareerPlayerList(m_CareerFile);
					s_PlayerList          = s_CareerPlayerList;
				}

				if(s_TeamList != null && s_PlayerList != null)
				{
					s_CareerTeamList.FillFromTeamplayerlinks(m_CareerFile.CareerTables[CTI.teamplayerlinks]);
					s_CareerTeamList.LinkPlayer(s_CareerPlayerList);
				}
				if(s_CareerTeamList != null && s_CountryList != null)
				{
					// Team country and international ids still come from the main database, so
					// m_FifaDb has to be open even when loading a career.
					s_CareerTeamList.FillFromInternationalIds(m_FifaDb); // Careers doesn't have int ids, but this makes access more comfortable with a shared link
					s_CareerTeamList.FillFromTeamCountry(m_FifaDb);
					s_CareerTeamList.FillFromCareerTeamPrestige(m_CareerFile);
					s_CareerTeamList.LinkCountry(s_CountryList);
				}

                if (s_TeamList != null && s_BallList != null)
                    s_TeamList.LinkBall(s_BallList);

                if (s_TeamList != null && s_AdboardList != null)
                    s_TeamList.LinkAdboards(s_AdboardList);

				if(s_TeamList != null && s_FormationList != null)
					s_TeamList.LinkFormation(s_FormationList);

				if((fifaObjects & EFifaObjects.FifaWeather) != 0) s_WeatherList = new WeatherList(m_FifaDb);

				if((fifaObjects & EFifaObjects.FifaStadium) != 0) s_StadiumList = new StadiumList(m_FifaDb);
				if(s_TeamList != null && s_StadiumList != null)
				{
					s_TeamList.LinkStadiums(s_StadiumList);
					s_StadiumList.LinkTeam(s_TeamList);
				}
				if(s_WeatherList != null && s_StadiumList != null)
					s_StadiumList.LinkWeather(s_WeatherList);

				if((fifaObjects & EFifaObjects.FifaSponsor) != 0) s_SponsorList =  new SponsorList(m_FifaDb);

				if((fifaObjects & EFifaObjects.FifaTournament) != 0) s_TournamentList = new TournamentList(m_CareerFile);

				if((fifaObjects & EFifaObjects.FifaFixtures) != 0)
				{
					s_FixtureList                  = new FixtureList(m_CareerFile);
					// The first and last game dates are kept in static fields of Fixture, so they
					// reflect only the last loaded fixture list.
					Fixture.s_LastGameDate         = s_FixtureList.GetLastDate();
					Fixture.s_FirstGameDate        = s_FixtureList.GetFirstDate();
                    s_StandingList                 = new StandingList(m_CareerFile);
                    s_ClassificaList               = new ClassificaList(s_StandingList);
				}

				if(s_TournamentList != null && s_LeagueList != null)
					s_TournamentList.LinkLeague(s_LeagueList);
				if(s_TournamentList != null && s_CountryList != null)
					s_TournamentList.LinkCountry(s_CountryList);
				if(s_TournamentList != null && s_StadiumList != null)
					s_TournamentList.LinkStadium(s_StadiumList);
				if(s_TeamList != null && s_FixtureList != null && s_TournamentList != null)
					{s_FixtureList.LinkTeams(s_TeamList, s_TournamentList); s_ClassificaList.LinkTournament(s_TournamentList); s_StandingList.LinkTeam(s_TeamList);}

				if((fifaObjects & EFifaObjects.FifaManager) != 0) s_ManagerList = new ManagerList(m_CareerFile);
				if(s_ManagerList != null && s_FixtureList != null)
				{
					// Only the first manager decides today's game number. Indexing an empty list
					// here would throw.
					Manager manager = (Manager)s_ManagerList[0];
					if(manager != null)
						Fixture.TodayGameNumber = manager.m_last_game_number;
				}
                if (s_ManagerList != null)
                    s_ManagerList.Link(s_TeamList, s_CountryList, s_TournamentList, s_SponsorList);
			}
		}
		#endregion

		/// <summary>
		/// Shows options to the user
		/// </summary>
		public static void ShowOptions()
		{
			if(m_UserOptions.ShowOptions() == DialogResult.OK)
			{
				if(m_UserOptions.m_AutoExportFolder)
					m_ExportFolder = m_TempFolder;
				else 
					m_ExportFolder = m_UserOptions.m_ExportFolder;
			}
		}
	}
}
