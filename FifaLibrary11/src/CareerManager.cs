/*
 * Loads, links and saves career-mode data kept in table records: managers (with the
 * player-manager's expectations and sponsor), cup history entries, field position roles, per-team
 * playing roles and formations. The list classes read records in table order into objects, and the
 * Save methods write the objects back by position into the same tables, so a list's order must
 * match the record order it was loaded from. ManagerList and CareerFormationList read from a
 * CareerFile, and RoleList and CareerFormationList also read tables of FifaEnvironment.FifaDb.
 * ManagerList.Link should run after the team, country, tournament and sponsor lists it resolves
 * against have been built.
 */
using System;
using System.Collections;
using System.Drawing;

namespace FifaLibrary11
{
	#region ManagerList
	/// <summary>
	/// Summary description for ManagerList.
	/// </summary>
	public class ManagerList : IdArrayList
	{
		#region Constructor
		public ManagerList() : base (typeof(Manager))
		{
		}

		public ManagerList(Type type) : base(type)
		{
		}

		public ManagerList(CareerFile careerFile) : base(typeof(Manager))
		{
			Load(careerFile);
		}
		#endregion
		
		#region Additional functions
		/// <summary>
		/// Fills the list with managers of ids 0 to 7 from the team_manager table. If a manager
		/// with id 0 exists, every expectation record and then every sponsor record is fed into
		/// that same manager.
		/// </summary>
		public void Load(CareerFile careerFile)
		{		
			CareerTable table = careerFile.CareerTables[CTI.team_manager];
			int minId = 0; // Play as Manager is 0
			int maxId = 7;
			Load (table, minId, maxId);
			// load expectations and sponsor if Player as Manager
			Manager manager = (Manager) SearchId(0);
			if (manager!=null)
			{
                table = careerFile.CareerTables[CTI.career_expectations];
                for (int i = 0; i < table.NRecords; i++)
                {
                    Record record = table.Records[i];
                    // The expectation strings are rebuilt right after each record, so they always
                    // reflect the record just applied.
                    manager.FillFromExpectations(record);
                    manager.FillExpectationStrings();
                }

				table = careerFile.CareerTables[CTI.career_sponsor_info];
				for (int i=0; i<table.NRecords; i++)
				{
					Record record = table.Records[i];
					manager.FillFromSponsorInfo(record);
				}
			}						
		}
		
		/// <summary>
		/// Loading stops at the first record whose integer field 5 is zero or negative, and later
		/// records are never read. For example, field 5 values 3, 0, 7 give a single manager.
		/// </summary>
		public void Load (Table t, int minId, int maxId)
		{
			MinId = minId;
			MaxId = maxId;
			// Clearing first means a repeated Load replaces the list instead of appending
			// duplicates.
			Clear();
			for (int i=0; i<t.NRecords; i++)
			{
				if (t.Records[i].IntField[5]<=0)
				{
					break;
				}
				Manager manager = new Manager(t.Records[i]);
				Add(manager);
			}
		}
		
		/// <summary>
		/// Managers are written by position: the n-th manager in the list goes to the n-th
		/// team_manager record. The list must not hold more managers than that table has records.
		/// </summary>
		public void Save(CareerFile careerFile)
		{
			// save managers
			int i=0;
			CareerTable managerTable = careerFile.CareerTables[CTI.team_manager];
			foreach (Manager m in this)
			{
				Record r = managerTable.Records[i++];
				m.SaveManager(r);
				// Only manager 0 writes expectations and sponsor data, always into record 0 of
				// each table. A table with no records is skipped.
				if (m.Id==0) // Player as manager
				{
					// expectations
					if (careerFile.CareerTables[CTI.career_expectations].NRecords>0)
					{
						r = careerFile.CareerTables[CTI.career_expectations].Records[0];
						m.SaveExpectations (r);
					}
					// sponsor
					if (careerFile.CareerTables[CTI.career_sponsor_info].NRecords>0)
					{
						r = careerFile.CareerTables[CTI.career_sponsor_info].Records[0];
						m.SaveSponsor(r);
					}
				}
			}						
		}

		/// <summary>
		/// Resolves each manager's team and country references. Manager 0 additionally links its
		/// tournament and sponsor.
		/// </summary>
		public void Link(TeamList teamList, CountryList countryList, TournamentList tournamentList, SponsorList sponsorList)
		{
			foreach (Manager m in this)
			{
				if (m.Id==0)
				{
					// Player as Manager
					m.LinkTournament(tournamentList);
					m.LinkSponsor(sponsorList);
				}
				m.LinkTeam(teamList);
				m.LinkCountry(countryList);
			}
		}
		#endregion
	}
	#endregion
	#region CupHistory 
	/// <summary>
	/// Summary description for CupHistory.
	/// </summary>
	public class CupHistory
	{
		public int m_cup_id;
		public int m_season;

		public CupHistory()
		{
			m_cup_id = 0;
			m_season = 0;
		}

		/// <summary>
		/// Set the field values from the field values of a Record
		/// </summary>		
		public CupHistory(Record r)
		{
			// Key field 0 holds the cup id and key field 1 the season.
			m_cup_id = r.KeyField[0];
			m_season = r.KeyField[1];
		}
	}
	#endregion

	#region CupHistoryList
	/// <summary>
	/// Summary description for CupHistoryList.
	/// </summary>
	public class CupHistoryList : ArrayList
	{
		#region Constructor
		public CupHistoryList() : base ()
		{
			Clear();
		}

		/// <summary>
		/// Construct the list from a CupHistory Table
		/// </summary>
		/// <param name="cupHistoryTable"></param>
		public CupHistoryList(CareerTable cupHistoryTable) : base ()
		{
			Clear();
			// Every record becomes one CupHistory in table order, with no filtering or stop
			// condition.
			for (int i=0; i<cupHistoryTable.NRecords; i++)
			{
				Record r = cupHistoryTable.CareerRecords[i];
				CupHistory ch = new CupHistory(r);
				Add(ch);
			}
		}
		#endregion
	}
    #endregion    
	#region RoleList
	public class RoleList : IdArrayList
	{
		#region Constructor
		public RoleList() : base(typeof(Role))
		{
		}

		/// <summary>
		/// Constructor to get all roles from a FIFA database
		/// </summary>
		/// <param name="fifaDbFile"></param>
		public RoleList(DbFile fifaDbFile) : base(typeof(Role))
		{
			Load (fifaDbFile);
		}

		/// <summary>
		/// Constructor from a Table of Bounding Boxes in a database reference file
		/// </summary>
		/// <param name="boundingBoxTable"></param>
		public RoleList(Table boundingBoxTable) : base(typeof(Role))
		{
			Load (boundingBoxTable);		
		}
		#endregion

		#region Additional functions
		public void Load (DbFile fifaDbFile)
		{
			// The table is taken from FifaEnvironment.FifaDb rather than from the passed file.
			Table boundingBoxTable = FifaEnvironment.FifaDb.Table[TI.fieldpositionboundingboxes];
			Load(boundingBoxTable);
		}

		/// <summary>
		/// Ids 0 to 32 are allowed. Unlike ManagerList.Load, every record is turned into a Role
		/// with no stop condition.
		/// </summary>
		public void Load (Table boundingBoxTable)
		{
			MinId = 0;
			MaxId = 32;
			Clear();
			for (int i=0; i<boundingBoxTable.NRecords; i++)
			{
				Record line = boundingBoxTable.Records[i];
				Role role = new Role(line);
				Add(role);
			}
		}

		public void Save (DbFile fifaDbFile)
		{
			Table boundingBoxTable = FifaEnvironment.FifaDb.Table[TI.fieldpositionboundingboxes];
			int i=0;
			// Roles are written by position into the records of the fieldpositionboundingboxes
			// table, so the list order must match the table order.
			foreach (Role r in this)
			{
				Record line = boundingBoxTable.Records[i++];
				r.Save(line);
			}
		}
		#endregion
	}
	#endregion
	#region PlayingRole
	/// <summary>
	/// Summary description for PlayingRole.
	/// (Reference to a Role + data specific to this Team)
	/// </summary>
	public class PlayingRole : IdObject
	{
		#region Variables
		Role m_Role;
		public int m_OffsetX;
		public int m_OffsetY;
		EPlayingDirection m_OffDirection0;
		EPlayingDirection m_OffDirection1;
		EPlayingDirection m_DefDirection0;
		EPlayingDirection m_DefDirection1;
		#endregion

		#region Constructor
		public Role Role
		{
			get {return m_Role;}
			// Setting the role also copies its id, so that Save writes the matching role id into
			// the record.
			set {m_Role = value; Id = m_Role.Id;}
		}

		public int OffsetX
		{
			get {return m_OffsetX;}
			set {m_OffsetX = value;}
		}

		public int OffsetY
		{
			get {return m_OffsetY;}
			set {m_OffsetY = value;}
		}

		public EPlayingDirection OffDirection0
		{
			get {return m_OffDirection0;}
			set {m_OffDirection0 = value;}
		}

		public EPlayingDirection OffDirection1
		{
			get {return m_OffDirection1;}
			set {m_OffDirection1 = value;}
		}

		public EPlayingDirection DefDirection0
		{
			get {return m_DefDirection0;}
			set {m_DefDirection0 = value;}
		}

		public EPlayingDirection DefDirection1
		{
			get {return m_DefDirection1;}
			set {m_DefDirection1 = value;}
		}

		/// <summary>
		/// Slot i of the record supplies the role id in integer field i. The remaining data is read
		/// by Load from slot-dependent offsets.
		/// </summary>
		public PlayingRole(Record r, int i) :  base(r.GetAndCheckIntField(i))
		{
			Load (r, i);
		}

		/// <summary>
		/// A new playing role starts at the centre of the role's area, with all four directions set
		/// to Standing.
		/// </summary>
		public PlayingRole(Role role) : base(role.Id)
		{		
			Point p = role.GetCenter();

			m_Role = role;
			m_OffsetX = p.X;
			m_OffsetY = p.Y;
			m_OffDirection0 = EPlayingDirection.Standing;
			m_OffDirection1 = EPlayingDirection.Standing;
			m_DefDirection0 = EPlayingDirection.Standing;
			m_DefDirection1 = EPlayingDirection.Standing;
		}

		public void LinkRole(RoleList roleList)
		{
			// Only the reference is replaced; offsets and directions stay as they were.
			m_Role = (Role) roleList.SearchId(Id);
		}
		#endregion

		#region Additional functions
		/// <summary>
		/// Record layout per slot i: the role id is in field i, the X and Y offsets are in fields
		/// 13+2i and 14+2i, and the four directions are in blocks starting at 35, 46, 57 and 68.
		/// For example, i=2 uses fields 2, 17, 18, 37, 48, 59 and 70. Offsets for slots 0 to 10
		/// occupy fields 13 to 34 and so end just before the first direction block.
		/// </summary>
		public void Load (Record r, int i)
		{
			m_OffsetX = r.GetAndCheckIntField (13+i*2);
			m_OffsetY = r.GetAndCheckIntField (14+i*2);
			m_OffDirection0 = (EPlayingDirection) r.GetAndCheckIntField(35+i); 
			m_OffDirection1 = (EPlayingDirection) r.GetAndCheckIntField(46+i); 
			m_DefDirection0 = (EPlayingDirection) r.GetAndCheckIntField(57+i); 
			m_DefDirection1 = (EPlayingDirection) r.GetAndCheckIntField(68+i); 
		}

		public void Save (Record r, int i)
		{
			r.IntField[i] = Id;
			r.IntField[13+i*2] = m_OffsetX;
			r.IntField[14+i*2] = m_OffsetY;
			r.IntField[35+i] = (int) m_OffDirection0;
			r.IntField[46+i] = (int) m_OffDirection1;
			r.IntField[57+i] = (int) m_DefDirection0;
			r.IntField[68+i] = (int) m_DefDirection1;
		}
		#endregion
	}
	#endregion
    
    #region CareerFormation
    public class CareerFormation : Formation
    {
        #region Variables
        bool m_IsInCareer;
        #endregion

        #region Constructor
        /// <summary>
        /// Decides which table Save writes the formation to: the career file when true, otherwise
        /// the main database.
        /// </summary>
        public bool IsInCareer
        {
            get { return m_IsInCareer; }
            set { m_IsInCareer = value; }
        }

        public CareerFormation(Record r) : base (r)
        {
        }

        public CareerFormation(int formationid) : base(formationid)
        {
        }
        #endregion
    }
    #endregion
    #region CareerFormationList

	/// <summary>
	/// Summary description for CareerFormationList.
	/// Stores Formations including those which are only 
	/// available in PM Mode
	/// </summary>
	public class CareerFormationList : FormationList
    {
	    #region Constructor
	    public CareerFormationList(CareerFile careerFile) : base (typeof(CareerFormation))
	    {
		    Load(careerFile);
	    }
	    #endregion

	    #region Additional Functions
	    /// <summary>
	    /// Standard formations come from the main database with ids limited to 900-939. Career-file
	    /// formations are then merged in, replacing any standard formation that has the same id.
	    /// </summary>
	    public void Load(CareerFile careerFile)
	    {            
            Table teamwriteTable = FifaEnvironment.FifaDb.Table[TI.teamwrite];

		    int formationStart = 900;
		    int formationEnd = 939;

		    Table formationTable = FifaEnvironment.FifaDb.Table[TI.formations];
		    Load(formationTable, formationStart, formationEnd);

		    formationTable = careerFile.CareerTables[CTI.formations];
		    AdditionalLoad(formationTable);
	    }

	    /// <summary>
	    /// Load a list of formation objects from the table
	    /// </summary>
	    /// <param name="formationsTable"></param>
	    /// <param name="minId"></param>
	    /// <param name="maxId"></param>
	    private void Load(Table formationsTable, int minId, int maxId)
	    {
		    // Sets the allowed id range and empties the list before every record is added.
		    MinId = minId;
		    MaxId = maxId;
		    Clear();

		    for (int i=0; i<formationsTable.NRecords; i++)
		    {
				Record record = formationsTable.Records[i];
				CareerFormation formation = new CareerFormation(record);
				Add(formation);
		    }
	    }

	    private void AdditionalLoad (Table formationsTable)
	    {
		    for (int i=0; i<formationsTable.NRecords; i++)
		    {
				Record record = formationsTable.Records[i];
				CareerFormation formation = new CareerFormation(record);
				// The flag routes this formation to the career table on save.
				formation.IsInCareer = true;

				// A formation already in the list with the same id is removed, so each id appears
				// once and the career version wins.
				CareerFormation oldFormation = (CareerFormation) SearchId(formation);
				if (oldFormation!=null)
				{
			        RemoveId(oldFormation);
				}
			    InsertId(formation);
		    }
	    }

	    /// <summary>
	    /// The first pass counts the formations for each destination, and both tables are resized
	    /// to those counts before writing. For example, 30 standard and 3 career formations resize
	    /// the tables to 30 and 3 records. The second pass then fills each table in list order with
	    /// its own counter.
	    /// </summary>
	    public void Save(DbFile dbFile, CareerFile careerFile)
	    {
		    int nStandard = 0;
		    int nCareer = 0;
		    foreach (CareerFormation f in this)
		    {
			    if (f.IsInCareer)
			    {
				    nCareer++;
			    }
			    else
			    {
				    nStandard++;
			    }
		    }

		    Table standardFormationTable = dbFile.Table[TI.formations];
		    standardFormationTable.ResizeRecords (nStandard);
		    Table careerFormationTable = careerFile.CareerTables [CTI.formations];
		    careerFormationTable.ResizeRecords (nCareer);

            int standardIndex = 0;
            int careerIndex = 0;
		    foreach (CareerFormation f in this)
		    {
			    Record r;
			    if (f.IsInCareer)
			    {
				    r = careerFormationTable.Records[careerIndex++];
			    }
			    else
			    {
				    r = standardFormationTable.Records[standardIndex++];
			    }

			    // Each formation writes its own fields into the record chosen by its IsInCareer
			    // flag.
			    f.Save(r);
		    }
	    }
        #endregion
    }
    #endregion
}
