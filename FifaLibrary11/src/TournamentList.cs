/*
 * Builds and saves the tournament tree (tournament, turn, group, squad) that the game database
 * keeps in its rtsg, team_lookup and finalstadiums tables, and writes tournament names back to the
 * language data. Loading walks the rtsg table to create a tournament, turn and group per key
 * change, then attaches squads from team_lookup to their group. Saving flattens the same tree
 * back, always in the list's order, so the record order matches what a later load expects. The
 * Search methods, id changes and deletion walk the same nested arrays, using each level's m_N
 * count rather than its array length.
 */
using System;

namespace FifaLibrary11
{
public class TournamentList : IdArrayList
{

	public TournamentList () : base (typeof(Tournament))
	{
		
	}
	public TournamentList (DbFile fifaDbFile) : base (typeof(Tournament))
	{
		Load (fifaDbFile);
	}
	public TournamentList (CareerFile careerFile) : base (typeof(Tournament))
	{
		Load (careerFile);
	}
	/// <summary>
	/// Resets the valid id range to 1..4095 and empties the list before reading, so a second Load
	/// never appends to old data.
	/// </summary>
	public void Load (DbFile fifaDbFile)
	{
		MinId = 1;
		MaxId = 4095;
		Clear ();
		ReadFromTables (fifaDbFile);
	}
	public void Load (CareerFile careerFile)
	{
		//First load normally, then load again for the new career data
		//This works because the loading can be done by simply appending data
		//The second load will contain modifications on some rtsg nodes, but these
		//will only be the newly added nodes, so they will overwrite nothing.
		
		MinId = 1;
		MaxId = 4095;
		Clear ();
		
		// The base database's rtsg rows are read first as regular tournaments; the career copy's
		// rows follow and are flagged friendly.
		Table rt = careerFile.FifaDbFile.Table[TI.rtsg];
		LoadFromRtsg (rt, false);
		Table crt = careerFile.CareerTables[CTI.rtsg];
		LoadFromRtsg (crt, true);
		// Squads are attached only after both rtsg passes, because LoadFromLookup finds each
		// squad's group by search and needs every group to exist.
		Table tl = careerFile.CareerTables[CTI.team_lookup];
		LoadFromLookup (tl);
		// Final stadium ids are applied by asset id to tournaments already in the list; without
		// this step, career-loaded tournaments keep a stadium id of 0.
		Table fs = careerFile.FifaDbFile.Table[TI.finalstadiums];
		FillFromFinalstadiums (fs);
	}
	
	public TournamentList (Table teamLookupTable, Table rtsgTable, Table finalStadiumTable, Table langTable) : base (typeof(Tournament))
	{
		ReadFromTables(teamLookupTable, rtsgTable, finalStadiumTable, langTable);
	}
	/// <summary>
	/// Expects rows sorted so all groups of a tournament, and all groups of a turn, are
	/// consecutive: a new Tournament starts whenever the tournament id differs from the previous
	/// row, and a new Turn whenever the turn id differs. For example, keys decoding to (5,0,0),
	/// (5,0,1), (5,1,0) give one tournament with two turns holding two and one groups. Squads are
	/// not read here.
	/// </summary>
	public void LoadFromRtsg (Table rtsgTable, bool isFriendly)
	{
		int currentTurnId = -1;
		int currentTournamentId = -1;
		Tournament tour = null;
		Turn turn = null;
		Group group = null;
		for (int n = 0; n < rtsgTable.NRecords; n++) {
			Record record = rtsgTable.Records [n];
			// The packed key in KeyField[0] is split by Rtsg into tournament, turn and group ids,
			// and the same Rtsg is kept on the group for saving.
			Rtsg rtsg = new Rtsg(record.KeyField[0]);
			int tournamentId = rtsg.TournamentId;
			int turnId = rtsg.TurnId;
			int groupId = rtsg.GroupId;
			if (tournamentId != currentTournamentId) {
				currentTournamentId = tournamentId;
				tour = new Tournament(currentTournamentId);
				tour.m_IsFriendly = isFriendly;
				InsertId (tour);
                // Resetting the turn id makes the first row of each tournament always open a new
                // turn, even if its turn id equals the last one of the previous tournament.
                currentTurnId = -1;
				// Tournament-level fields are taken only from the first row of each tournament;
				// the same fields on its later rows are ignored.
				tour.m_AssetId = record.GetAndCheckIntField(0);
				tour.m_CountryId = record.GetAndCheckIntField(1);
				tour.m_IsLeague = record.GetAndCheckIntField(2) != 0;
				tour.m_QualifyFromThisYear = record.GetAndCheckIntField(17) != 0;
				tour.m_IsPlayoff = record.GetAndCheckIntField(18) != 0;
				tour.m_AppearsInTournament = record.GetAndCheckIntField(21) != 0;
				tour.m_AppearsInCareer = record.GetAndCheckIntField(22) != 0;
				tour.m_NYellows = record.GetAndCheckIntField(19);
				tour.m_NSubstitutes = record.GetAndCheckIntField(20);
				tour.m_ShortName = FifaEnvironment.Language.GetTournamentString(tour.m_AssetId, Language.ETournamentStringType.Short);
				tour.m_LongName = FifaEnvironment.Language.GetTournamentString(tour.m_AssetId, Language.ETournamentStringType.Long);
				// An empty or missing long name falls back to the short name.
				if (tour.m_LongName == null || tour.m_LongName == string.Empty) {
					tour.m_LongName = tour.m_ShortName;
				}
				tour.m_CountryName = FifaEnvironment.Language.GetTournamentString(tour.m_AssetId, Language.ETournamentStringType.Country);
			}
			if (turnId != currentTurnId) {
				turn = new Turn();
				currentTurnId = turnId;
				turn.m_Tournament = tour;
				tour.m_Turns[tour.m_NTurns] = turn;
				tour.m_NTurns += 1;
				turn.m_TurnId = currentTurnId;
				// Turn-level fields likewise come only from the first row of the turn.
				turn.m_Stage = record.GetAndCheckIntField(16);
				turn.m_NGames = record.GetAndCheckIntField(23);
				turn.m_StartNextYear = record.GetAndCheckIntField(3) != 0;
				turn.m_StartMonth = record.GetAndCheckIntField(4);
				turn.m_StartWeek = record.GetAndCheckIntField(5);
				turn.m_EndNextYear = record.GetAndCheckIntField(6) != 0;
				turn.m_EndMonth = record.GetAndCheckIntField(7);
				turn.m_EndWeek = record.GetAndCheckIntField(8);
				turn.m_Monday = record.GetAndCheckIntField(9);
				turn.m_Tuesday = record.GetAndCheckIntField(10);
				turn.m_Wednesday = record.GetAndCheckIntField(11);
				turn.m_Thursday = record.GetAndCheckIntField(12);
				turn.m_Friday = record.GetAndCheckIntField(13);
				turn.m_Saturday = record.GetAndCheckIntField(14);
				turn.m_Sunday = record.GetAndCheckIntField(15);
				turn.m_UseAwayGoalRule = record.GetAndCheckIntField(24) != 0;
			}
			// Every rtsg row produces exactly one group, so duplicate group ids in a turn become
			// separate groups.
			group = new Group();
			group.m_Turn = turn;
			turn.m_Groups[turn.m_NGroups] = group;
			turn.m_NGroups += 1;
			group.m_Rtsg = rtsg;
			group.m_GroupId = groupId;
		}
	}
	/// <summary>
	/// Unlike the merge in ReadFromTables, each row is placed by SearchGroup, so row order does not
	/// matter. Rows whose group is missing, or whose group already holds 64 squads, are dropped
	/// without notice.
	/// </summary>
	public void LoadFromLookup (Table teamLookupTable)
	{
		Group gr = null;
		Squad sq = null;
		for (int n = 0; n < teamLookupTable.Records.Length; n++) {
			Record record = teamLookupTable.Records [n];
			Rtsg rtsg = new Rtsg(record.KeyField[0]);
			int tournamentId = rtsg.TournamentId;
			int turnId = rtsg.TurnId;
			int groupId = rtsg.GroupId;
			int squadId = rtsg.SquadId;
			gr = SearchGroup (tournamentId, turnId, groupId);
			if (gr != null && gr.m_NSquads < 64) {
				sq = new Squad(rtsg);
				sq.m_Group = gr;
				gr.m_Squads[gr.m_NSquads] = sq;
				gr.m_NSquads += 1;
				sq.m_SquadId = squadId;
				sq.m_TeamId = record.GetAndCheckIntField(0);
				sq.MoveFromRtsg.RtsgId = record.GetAndCheckIntField(1);
				sq.MoveToRtsg.RtsgId = record.GetAndCheckIntField(2);
				sq.QualifyFromRtsg.RtsgId = record.GetAndCheckIntField(3);
				// A team id of -1 marks an empty slot and leaves the medium name unset.
				if (sq.m_TeamId != -1) {
					if (FifaEnvironment.Language != null) {
						sq.m_MediumName = FifaEnvironment.Language.GetTeamString(sq.m_TeamId, Language.ETeamStringType.Medium);
					} else {
						sq.m_MediumName = string.Empty;
					}
					
				}
			}
		}
	}
	
	/// <summary>
	/// Reads rtsg like LoadFromRtsg and attaches squads in the same pass as a merge join, so
	/// team_lookup must be sorted in the same tournament, turn, group order as rtsg. If langTable
	/// is given, names come from a Language built from it; otherwise from FifaEnvironment.Language.
	/// Tournaments are appended with Add, so the list keeps the rtsg row order.
	/// </summary>
	public void ReadFromTables (Table teamLookupTable, Table rtsgTable, Table finalStadiumTable, Table langTable)
	{
		int currentTurnId = -1;
		int currentTournamentId = -1;
		Tournament tour = null;
		Turn turn = null;
		Group gr = null;
		Squad sq = null;
		Language lang = null;
		if (langTable != null) {
			lang = new Language (langTable);
		}
		// Final stadium ids are looked up by asset id from a FinalStadiums built over the table
		// passed in.
		FinalStadiums fs = new FinalStadiums ();
		fs.FillFromFinalstadiums (finalStadiumTable);
	    // o is the cursor into team_lookup. It is declared outside both loops, so each group
	    // continues where the previous group stopped.
	    int n, o = 0;
		Clear ();
		for (n = 0; n < rtsgTable.NRecords; n++) {
			Record record = rtsgTable.Records [n];
			Rtsg rtsg = new Rtsg(record.KeyField[0]);
			int tournamentId = rtsg.TournamentId;
			int turnId = rtsg.TurnId;
			int groupId = rtsg.GroupId;
			if (tournamentId != currentTournamentId) {
				currentTournamentId = tournamentId;
				tour = new Tournament(currentTournamentId);
				Add (tour);
				currentTurnId = -1;
				tour.m_AssetId = record.GetAndCheckIntField(0);
				tour.m_CountryId = record.GetAndCheckIntField(1);
				tour.m_IsLeague = record.GetAndCheckIntField(2) != 0;
				tour.m_QualifyFromThisYear = record.GetAndCheckIntField(17) != 0;
				tour.m_IsPlayoff = record.GetAndCheckIntField(18) != 0;
				tour.m_AppearsInTournament = record.GetAndCheckIntField(21) != 0;
				tour.m_AppearsInCareer = record.GetAndCheckIntField(22) != 0;
				tour.m_NYellows = record.GetAndCheckIntField(19);
				tour.m_NSubstitutes = record.GetAndCheckIntField(20);
				tour.m_FinalStadiumId = fs.GetFinalStadium (tour.m_AssetId);
				// A stadium id of 0 means none, and then no stadium lookup is done.
				if (tour.m_FinalStadiumId != 0) {
					tour.m_FinalStadium = (Stadium)FifaEnvironment.Stadiums.SearchId (tour.m_FinalStadiumId);
				}
				if (lang == null) {
					tour.m_ShortName = FifaEnvironment.Language.GetTournamentString(tour.m_AssetId, Language.ETournamentStringType.Short);
					tour.m_LongName = FifaEnvironment.Language.GetTournamentString(tour.m_AssetId, Language.ETournamentStringType.Long);
					if (tour.m_LongName == null || tour.m_LongName == string.Empty) {
						tour.m_LongName = tour.m_ShortName;
					}
					tour.m_CountryName = FifaEnvironment.Language.GetTournamentString(tour.m_AssetId, Language.ETournamentStringType.Country);
				} else {
					tour.m_ShortName = lang.GetTournamentString(tour.m_AssetId, Language.ETournamentStringType.Short);
					tour.m_LongName = lang.GetTournamentString(tour.m_AssetId, Language.ETournamentStringType.Long);
					if (tour.m_LongName == null || tour.m_LongName == string.Empty) {
						tour.m_LongName = tour.m_ShortName;
					}
					tour.m_CountryName = lang.GetTournamentString(tour.m_AssetId, Language.ETournamentStringType.Country);
				}
			}
			if (turnId != currentTurnId) {
				turn = new Turn();
				currentTurnId = turnId;
				turn.m_Tournament = tour;
				tour.m_Turns[tour.m_NTurns] = turn;
				tour.m_NTurns += 1;
				turn.m_TurnId = currentTurnId;
				turn.m_Stage = record.GetAndCheckIntField(16);
				turn.m_NGames = record.GetAndCheckIntField(23);
				turn.m_StartNextYear = record.GetAndCheckIntField(3) != 0;
				turn.m_StartMonth = record.GetAndCheckIntField(4);
				turn.m_StartWeek = record.GetAndCheckIntField(5);
				turn.m_EndNextYear = record.GetAndCheckIntField(6) != 0;
				turn.m_EndMonth = record.GetAndCheckIntField(7);
				turn.m_EndWeek = record.GetAndCheckIntField(8);
				turn.m_Monday = record.GetAndCheckIntField(9);
				turn.m_Tuesday = record.GetAndCheckIntField(10);
				turn.m_Wednesday = record.GetAndCheckIntField(11);
				turn.m_Thursday = record.GetAndCheckIntField(12);
				turn.m_Friday = record.GetAndCheckIntField(13);
				turn.m_Saturday = record.GetAndCheckIntField(14);
				turn.m_Sunday = record.GetAndCheckIntField(15);
				turn.m_UseAwayGoalRule = record.GetAndCheckIntField(24) != 0;
			}
			gr = new Group();
			gr.m_Turn = turn;
			turn.m_Groups[turn.m_NGroups] = gr;
			turn.m_NGroups += 1;
			gr.m_Rtsg = rtsg;
			gr.m_GroupId = groupId;
			// Lookup rows with a tournament id below the current one match no group and are
			// skipped as o moves past them. The first row for a later tournament, or for another
			// turn or group of this tournament, stops the scan and stays at o for the next group.
			// For example, rows for groups (3,0,0),(3,0,0),(3,0,1) give the first group two squads
			// and stop at the third row.
			for (; o < teamLookupTable.Records.Length; o++) {
				Record lookupRecord = teamLookupTable.Records [o];
				Rtsg lookupRtsg = new Rtsg(lookupRecord.KeyField[0]);
				int lookupTournamentId = lookupRtsg.TournamentId;
				int lookupTurnId = lookupRtsg.TurnId;
				int lookupGroupId = lookupRtsg.GroupId;
				int squadId = lookupRtsg.SquadId;
				if (lookupTournamentId >= currentTournamentId) {
					if (lookupTournamentId > currentTournamentId || lookupTurnId != currentTurnId || lookupGroupId != groupId) {
						break;
					}
					// Rows beyond the 64th for one group still advance o but are discarded.
					if (gr.m_NSquads < 64) {
						sq = new Squad(lookupRtsg);
						sq.m_Group = gr;
						gr.m_Squads[gr.m_NSquads] = sq;
						gr.m_NSquads += 1;
						sq.m_SquadId = squadId;
						sq.m_TeamId = lookupRecord.GetAndCheckIntField(0);
						sq.MoveFromRtsg.RtsgId = lookupRecord.GetAndCheckIntField(1);
						sq.MoveToRtsg.RtsgId = lookupRecord.GetAndCheckIntField(2);
						sq.QualifyFromRtsg.RtsgId = lookupRecord.GetAndCheckIntField(3);
						if (sq.m_TeamId != -1) {
							if (FifaEnvironment.Language != null) {
								sq.m_MediumName = FifaEnvironment.Language.GetTeamString(sq.m_TeamId, Language.ETeamStringType.Medium);
							} else {
								sq.m_MediumName = string.Empty;
							}
							
						}
					}
				}
			}
		}
	}
    /// <summary>
    /// Reads the three tables from the database file without a separate language table, so names
    /// come from FifaEnvironment.Language; the final stadium table is then applied once more
    /// through FillFromFinalstadiums.
    /// </summary>
    private void ReadFromTables (DbFile fifaDbFile)
	{
		Table tl = fifaDbFile.Table [TI.team_lookup];
        Table rt = fifaDbFile.Table[TI.rtsg];
        Table fs = fifaDbFile.Table[TI.finalstadiums];
        ReadFromTables(tl, rt, fs, null);
        FillFromFinalstadiums(fs);
	}
    /// <summary>
    /// A missing table or record array leaves every tournament unchanged; rows whose asset id
    /// matches no tournament are ignored.
    /// </summary>
    public void FillFromFinalstadiums (Table finalstadiumTable)
	{
		if (finalstadiumTable == null) {
			return;
		}
		if (finalstadiumTable.Records == null) {
			return;
		}
		int n = finalstadiumTable.Records.Length;
		for (int i = 0; i < n; i++) {
			Record record = finalstadiumTable.Records [i];
			int assetid = record.KeyField [0];
			Tournament tour = SearchTournamentByAsset (assetid);
			if (tour != null) {
				tour.m_FinalStadiumId = record.GetAndCheckIntField (0);
			}
		}
	}
	/// <summary>
	/// Linear scan returning the first tournament with that asset id, or null.
	/// </summary>
	public Tournament SearchTournamentByAsset (int assetid)
	{
		foreach (Tournament tour in this) {
			if (tour.m_AssetId == assetid) {
				return tour;
			}
		}
		return null;
	}

	/// <summary>
	/// An RtsgId of -1 stands for no reference and returns null at once. Otherwise the search
	/// narrows by tournament, turn and group id, then compares the full Rtsg of each squad.
	/// </summary>
	public Squad SearchSquad (Rtsg rtsg)
	{
		if (rtsg.RtsgId == -1) {
			return null;
		}
		foreach (Tournament tour in this) {
			if (tour.Id == rtsg.TournamentId) {
				for (int i = 0; i < tour.m_NTurns; i++) {
					Turn turn = tour.m_Turns[i];
					if (turn.m_TurnId == rtsg.TurnId) {
						for (int j = 0; j < turn.m_NGroups; j++) {
							Group group = turn.m_Groups[j];
							if (group.m_GroupId == rtsg.GroupId) {
								for (int k = 0; k < group.m_NSquads; k++) {
									Squad squad = group.m_Squads[k];
									if (rtsg.IsEqual(squad.m_Rtsg)) {
										return squad;
									}
								}
							}
						}
					}
				}
			}
		}
		return null;
	}
	/// <summary>
	/// Finds a squad that takes teams from the given rtsg through MoveFromRtsg or QualifyFromRtsg.
	/// A squad whose own Rtsg equals the given one is passed over, so a slot is not reported as
	/// using itself.
	/// </summary>
	public Squad SearchUsedSquad (Rtsg rtsg)
	{
		if (rtsg.RtsgId == -1) {
			return null;
		}
		foreach (Tournament tour in this) {
			for (int i = 0; i < tour.m_NTurns; i++) {
				Turn turn = tour.m_Turns[i];
				for (int j = 0; j < turn.m_NGroups; j++) {
					Group group = turn.m_Groups[j];
					for (int k = 0; k < group.m_NSquads; k++) {
						Squad squad = group.m_Squads[k];
						if (!rtsg.IsEqual(squad.m_Rtsg)) {
							if (rtsg.IsEqual(squad.MoveFromRtsg)) {
								return squad;
							}
							if (rtsg.IsEqual(squad.QualifyFromRtsg)) {
								return squad;
							}
						}
					}
				}
			}
		}
		return null;
	}

	public Tournament SearchTournament (int tournamentid)
	{
		return SearchId (tournamentid) as Tournament;
	}
	/// <summary>
	/// Returns the first group matching all three ids, or null when the tournament, turn or group
	/// is absent.
	/// </summary>
	public Group SearchGroup (int tournamentid, int turnId, int groupId)
	{
		Tournament tour = SearchId (tournamentid) as Tournament;
		if (tour == null) {
			return null;
		}
		for (int i = 0; i < tour.m_NTurns; i++) {
			if (tour.m_Turns[i].m_TurnId == turnId) {
				for (int j = 0; j < tour.m_Turns[i].m_NGroups; j++) {
					if (tour.m_Turns[i].m_Groups[j].m_GroupId == groupId) {
						return tour.m_Turns[i].m_Groups[j];
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Writes rtsg, team_lookup and finalstadiums from the current tree, then pushes names into
	/// FifaEnvironment.Language.
	/// </summary>
	public void Save (DbFile fifaDbFile)
	{
		ProduceRtsgTable (fifaDbFile.Table[TI.rtsg]);
		ProduceTeamLookupTable (fifaDbFile.Table[TI.team_lookup]);
		ProduceFinalStadiumTable (fifaDbFile.Table[TI.finalstadiums]);
		ProduceLanguageTable ();
	}
	/// <summary>
	/// For career files only the career team_lookup table and the names are written back.
	/// </summary>
	public void Save (CareerFile careerFile)
	{
		ProduceTeamLookupTable (careerFile.CareerTables[CTI.team_lookup]);
		ProduceLanguageTable ();
	}

	/// <summary>
	/// Two passes: the first counts groups to size the table, and the second writes one record per
	/// group in list order. Tournament and turn values are repeated in every group record, matching
	/// how LoadFromRtsg reads them only from the first row of each tournament and turn.
	/// </summary>
	public void ProduceRtsgTable (Table rtsgTable)
	{
		int nrecords = 0;
		foreach (Tournament tournament in this) {
			for (int i = 0; i < tournament.m_NTurns; i++) {
				Turn turn = tournament.m_Turns[i];
				nrecords += turn.m_NGroups;
			}
		}
		rtsgTable.ResizeRecords (nrecords);
		int n = 0;
		foreach (Tournament tournament in this) {
			for (int i = 0; i < tournament.m_NTurns; i++) {
				Turn turn = tournament.m_Turns[i];
				for (int j = 0; j < turn.m_NGroups; j++) {
					Group group = turn.m_Groups[j];
					Record record = rtsgTable.Records[n];
					n++;
					record.KeyField[0] = group.m_Rtsg.RtsgId;
					record.IntField[0] = tournament.m_AssetId;
					record.IntField[1] = tournament.m_CountryId;
					record.IntField[2] = (tournament.m_IsLeague ? 1 : 0);
					record.IntField[3] = (turn.m_StartNextYear ? 1 : 0);
					record.IntField[4] = turn.m_StartMonth;
					record.IntField[5] = turn.m_StartWeek;
					record.IntField[6] = (turn.m_EndNextYear ? 1 : 0);
					record.IntField[7] = turn.m_EndMonth;
					record.IntField[8] = turn.m_EndWeek;
					record.IntField[9] = turn.m_Monday;
					record.IntField[10] = turn.m_Tuesday;
					record.IntField[11] = turn.m_Wednesday;
					record.IntField[12] = turn.m_Thursday;
					record.IntField[13] = turn.m_Friday;
					record.IntField[14] = turn.m_Saturday;
					record.IntField[15] = turn.m_Sunday;
					record.IntField[16] = turn.m_Stage;
					record.IntField[17] = (tournament.m_QualifyFromThisYear ? 1 : 0);
					record.IntField[18] = (tournament.m_IsPlayoff ? 1 : 0);
					record.IntField[21] = (tournament.m_AppearsInTournament ? 1 : 0);
					record.IntField[22] = (tournament.m_AppearsInCareer ? 1 : 0);
					record.IntField[23] = turn.m_NGames;
					record.IntField[19] = tournament.m_NYellows;
					record.IntField[20] = tournament.m_NSubstitutes;
					record.IntField[24] = (turn.m_UseAwayGoalRule ? 1 : 0);
				}
			}
		}
	}
	/// <summary>
	/// Only tournaments with a nonzero final stadium id get a record, keyed by asset id.
	/// </summary>
	public void ProduceFinalStadiumTable (Table finalStadiumTable)
	{
		int nrecords = 0;
		foreach (Tournament tournament in this) {
			if (tournament.m_FinalStadiumId != 0) {
				nrecords++;
			}
		}
		finalStadiumTable.ResizeRecords (nrecords);
		// The first field's allowed range is widened to at least 1..157 and is never narrowed.
		if (finalStadiumTable.TableDescriptor.MinValues [0] > 1) {
			finalStadiumTable.TableDescriptor.MinValues [0] = 1;
		}
		if (finalStadiumTable.TableDescriptor.MaxValues [0] < 157) {
			finalStadiumTable.TableDescriptor.MaxValues [0] = 157;
		}
		nrecords = 0;
		foreach (Tournament tournament in this) {
			if (tournament.m_FinalStadiumId != 0) {
				Record record = finalStadiumTable.Records [nrecords];
				record.KeyField [0] = tournament.m_AssetId;
				record.IntField [0] = tournament.m_FinalStadiumId;
				nrecords++;
			}
		}
	}
	/// <summary>
	/// Counts squads over the whole tree to size the table, then writes one record per squad in
	/// tree order, which is the order the merge in ReadFromTables needs.
	/// </summary>
	public void ProduceTeamLookupTable (Table teamLookupTable)
	{
		int nrecords = 0;
		foreach (Tournament tournament in this) {
			for (int j = 0; j < tournament.m_NTurns; j++) {
				Turn turn = tournament.m_Turns[j];
				for (int k = 0; k < turn.m_NGroups; k++) {
					Group group = turn.m_Groups[k];
					nrecords += group.m_NSquads;
				}
			}
		}
		teamLookupTable.ResizeRecords (nrecords);
		int n = 0;
		foreach (Tournament tournament in this) {
			for (int j = 0; j < tournament.m_NTurns; j++) {
				Turn turn = tournament.m_Turns[j];
				for (int k = 0; k < turn.m_NGroups; k++) {
					Group group = turn.m_Groups[k];
					for (int l = 0; l < group.m_NSquads; l++) {
						Squad squad = group.m_Squads[l];
						Record record = teamLookupTable.Records[n];
						n++;
						// A squad without an rtsg id shows message 5059, and the record is still
						// written with -1 as its key.
						if (squad.m_Rtsg.RtsgId == -1) {
							FifaEnvironment.UserMessages.ShowMessage (5059, "ProduceTeamLookupTable()", true);
						}
						record.KeyField [0] = squad.m_Rtsg.RtsgId;
						record.IntField [0] = squad.m_TeamId;
						record.IntField [1] = squad.MoveFromRtsg.RtsgId;
						record.IntField [2] = squad.MoveToRtsg.RtsgId;
						// A null QualifyFromRtsg is stored as -1, the same no-reference value that
						// SearchSquad checks for.
						if (squad.QualifyFromRtsg != null) {
							record.IntField [3] = squad.QualifyFromRtsg.RtsgId;
						} else {
							record.IntField [3] = -1;
						}
						// Fields 4 to 11 are not held by Squad and are always written as 0.
						record.IntField [4] = 0;
						record.IntField [5] = 0;
						record.IntField [6] = 0;
						record.IntField [7] = 0;
						record.IntField [8] = 0;
						record.IntField [9] = 0;
						record.IntField [10] = 0;
						record.IntField [11] = 0;
					}
				}
			}
		}
	}
	/// <summary>
	/// Rewrites only the team id of existing records and does not resize. It expects the career
	/// table to have at least one record per squad, in the same tree order, since records are taken
	/// by position.
	/// </summary>
	public void ProduceTeamLookupTable (CareerTable teamLookupTable)
	{
		int n = 0;
		foreach (Tournament tournament in this) {
			for (int j = 0; j < tournament.m_NTurns; j++) {
				Turn turn = tournament.m_Turns [j];
				for (int k = 0; k < turn.m_NGroups; k++) {
					Group group = turn.m_Groups [k];
					for (int l = 0; l < group.m_NSquads; l++) {
						Squad squad = group.m_Squads [l];
						Record record = teamLookupTable.Records [n];
						n++;
						record.IntField [0] = squad.m_TeamId;
					}
				}
			}
		}
	}
	/// <summary>
	/// Short and long names are always written. The country string is written only for tournaments
	/// that appear in tournament mode, preferring the linked Country's language name over the
	/// stored name, and is removed otherwise.
	/// </summary>
	public void ProduceLanguageTable ()
	{
		foreach (Tournament tournament in this) {
			FifaEnvironment.Language.SetTournamentString (tournament.m_AssetId, Language.ETournamentStringType.Short, tournament.m_ShortName);
			FifaEnvironment.Language.SetTournamentString (tournament.m_AssetId, Language.ETournamentStringType.Long, tournament.m_LongName);
			if (tournament.m_AppearsInTournament) {
				if (tournament.m_Country != null) {
					FifaEnvironment.Language.SetTournamentString (tournament.m_AssetId, Language.ETournamentStringType.Country, tournament.m_Country.m_LanguageName);
				} else {
					FifaEnvironment.Language.SetTournamentString (tournament.m_AssetId, Language.ETournamentStringType.Country, tournament.m_CountryName);
				}
			} else {
				FifaEnvironment.Language.RemoveTournamentString (tournament.m_AssetId, Language.ETournamentStringType.Country);
			}
		}
	}

	/// <summary>
	/// Returns true with no change when the ids are equal, and false when the new id is taken or
	/// IsDamned rejects it. Every group and squad rtsg in every tournament is rewritten, because
	/// squads elsewhere may move or qualify from this tournament.
	/// </summary>
	public bool ChangeTournamentId (int originalId, int newId)
	{
		if (originalId == newId) {
			return true;
		}
		if (SearchTournament (newId) != null) {
			return false;
		}
		if (IsDamned(newId)) {
			return false;
		}
		Tournament tournamentToBeMoved = null;
		foreach (Tournament tournament in this) {
			if (tournament.Id == originalId) {
				tournament.Id = newId;
				tournamentToBeMoved = tournament;
			}
			for (int j = 0; j < tournament.m_NTurns; j++) {
				Turn turn = tournament.m_Turns[j];
				for (int k = 0; k < turn.m_NGroups; k++) {
					Group group = turn.m_Groups[k];
					if (group.m_Rtsg.TournamentId == originalId) {
						group.m_Rtsg.TournamentId = newId;
					}
					for (int l = 0; l < group.m_NSquads; l++) {
						Squad squad = group.m_Squads[l];
						if (squad.m_Rtsg.TournamentId == originalId) {
							squad.m_Rtsg.TournamentId = newId;
						}
						if (squad.MoveFromRtsg.TournamentId == originalId) {
							squad.MoveFromRtsg.TournamentId = newId;
						}
						if (squad.MoveToRtsg.TournamentId == originalId) {
							squad.MoveToRtsg.TournamentId = newId;
						}
						if (squad.QualifyFromRtsg.TournamentId == originalId) {
							squad.QualifyFromRtsg.TournamentId = newId;
						}
					}
				}
			}
		}
		// Removing and reinserting through InsertId places the renamed tournament by its new id
		// instead of leaving it at its old position.
		if (tournamentToBeMoved != null) {
			Remove(tournamentToBeMoved);
			InsertId(tournamentToBeMoved);
		}
		return true;
	}

	/// <summary>
	/// Reads the global FifaEnvironment.Tournaments, not this list, and keeps leagues with a
	/// nonzero asset id that are not yet linked to a League.
	/// </summary>
	public TournamentList GetAvailableLeagues ()
	{
		TournamentList avl = new TournamentList();
		foreach (Tournament tournament in FifaEnvironment.Tournaments) {
			if (tournament.m_IsLeague && tournament.m_AssetId != 0 && tournament.m_League == null) {
				avl.Add(tournament);
			}
		}
		return avl;
	}
	/// <summary>
	/// True when the low four bits are all set, as for 15, 31 or 47; such ids are never handed out
	/// or accepted by ChangeTournamentId.
	/// </summary>
	public bool IsDamned (int tournamentId)
	{
		if ((tournamentId & 15) == 15) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Returns the lowest free id from 1 to 2046 that IsDamned does not reject, or -1 when none is
	/// left. For example, with ids 1 to 14 taken it skips 15 and returns 16.
	/// </summary>
	public override int GetNewId ()
	{
		int newId = -1;
		for (int id = 1; id < 2047; id++) {
			if(!IsDamned(id) && SearchTournament(id) == null) {
				newId = id;
				break;
			}
		}
		return newId;
	}
	/// <summary>
	/// GetNewId is called only to learn whether any id is free; the tournament itself comes from
	/// CreateNewId and is then set up by InitNewTournament.
	/// </summary>
	public Tournament AddNewTournament ()
	{
		int n = GetNewId ();
		if (n < 0) {
			return null;
		}
		Tournament tournament = (Tournament)CreateNewId();
		tournament.InitNewTournament();
		return tournament;
	}
	/// <summary>
	/// Deletion is refused, with message 5040 naming the first tournament found, when any squad of
	/// another tournament qualifies or moves from this one. Only MoveFromRtsg and QualifyFromRtsg
	/// are checked.
	/// </summary>
	public bool DeleteTournament (Tournament tournament)
	{
		foreach (Tournament otherTournament in this) {
			if (otherTournament != tournament) {
				for (int i = 0; i < otherTournament.m_NTurns; i++) {
					Turn turn = otherTournament.m_Turns[i];
					for (int j = 0; j < turn.m_NGroups; j++) {
						Group group = turn.m_Groups[j];
						for (int k = 0; k < group.m_NSquads; k++) {
							Squad squad = group.m_Squads[k];
							if (squad.QualifyFromRtsg.TournamentId == tournament.Id || squad.MoveFromRtsg.TournamentId == tournament.Id) {
								FifaEnvironment.UserMessages.ShowMessage(5040, otherTournament.Id);
								return false;
							}
						}
					}
				}
			}
		}
		Remove(tournament);
		return true;
	}
	/// <summary>
	/// The replacement takes the same index, so list order and the saved record order stay as they
	/// were.
	/// </summary>
	public void ReplaceTournament (Tournament toBeReplaced, Tournament replacing)
	{
		int n = this.IndexOf(toBeReplaced);
		this.RemoveAt(n);
		this.Insert(n, replacing);
	}
	/// <summary>
	/// Returns the first tournament whose Id equals id, or null.
	/// </summary>
	public Tournament FitTournament (string name, int id)
	{
		foreach (Tournament tournament in this) {
			if (tournament.Id == id) {
				return tournament;
			}
		}
		return null;
	}
		
	public void LinkLeague (LeagueList leagueList)
	{
		foreach (Tournament tournament in this) {
			tournament.LinkLeague(leagueList);
		}
	}
	public void LinkCountry (CountryList countryList)
	{
		foreach (Tournament tournament in this) {
			tournament.LinkCountry(countryList);
		}
	}
	public void LinkStadium (StadiumList stadiumList)
	{
		foreach (Tournament tournament in this) {
			tournament.LinkStadium(stadiumList);
		}
	}
	/// <summary>
	/// A null filter, or a filter that is not a Country, returns this list itself. A Country filter
	/// returns a new list of the tournaments linked to that same Country object, compared by
	/// reference.
	/// </summary>
	public override IdArrayList Filter (IdObject filter)
	{
		if (filter == null) {
			return this;
		}
		TournamentList tourList = new TournamentList ();
		if (filter.GetType().Name == typeof(Country).Name) {
			Country country = (Country)filter;
			for (int j = 0; j < this.Count; j++) {
				Tournament tour = (Tournament)this[j];
				if (tour.m_Country == country) {
					tourList.Add (tour);
				}
			}
			return tourList;
		}
		return this;
	}
}
}
