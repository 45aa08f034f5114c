using System.Drawing.Imaging;
using System.Collections;

namespace FifaLibrary11 {
	//------------------------------------ MowingPattern ------------------
	public class MowingPatternList : IdArrayList {
		// Assume the check is done in the external calling function
		public MowingPatternList() : base(typeof(MowingPattern)) { ; }
		///<summary> Create a MowingPatternList from fifa directory </summary> 
		public MowingPatternList(DbFile fifaDb, FatFile fatFile) : base(typeof(MowingPattern)) { Load(fifaDb, fatFile); }
		///<summary> add a MowingPattern in the MowingPatternList given the fifa directory </summary> 
		public void Load(DbFile fifaDb, FatFile fatFile) {
			TableDescriptor t = fifaDb.Table[TI.stadiums].TableDescriptor;
			// Mowing pattern ids span column 8 of the stadiums table. Capacity reserves four slots
			// per id, although this Load adds at most one per id.
			MinId = t.MinValues[8]; MaxId = t.MaxValues[8]; Capacity = (MaxId - MinId + 1) * 4;
			Clear();
			for (int i = MinId; i <= MaxId; i++) {
				string fifaFileName = MowingPattern.MowingPatternFileName(i);
				if (fatFile.IsArchivedFilePresent(fifaFileName)) {
					MowingPattern n = new MowingPattern(i);
					Add(n);
				}
			}
		}
		///<summary> Find the Missed Filenames in the Zdatabase </summary>
		public ArrayList FindMissedFiles(StadiumList stadiumList) {
			ArrayList al = new ArrayList();
			for (int i = MinId; i <= MaxId; i++) {
				if (SearchId(i) == null) {
					// search the missed id reported in stadiumList
					foreach (Stadium s in stadiumList) {
						// Only the first stadium using a missing id is named, and only ids within
						// MinId..MaxId are checked.
						if (s.m_mowpattern == i) {
							al.Add("Mowing Pattern #" + i + " used by stadium " + s.m_name + "\r\n");
							break;
						}
					}
				}
			}
			return (al);
		}
	}
}//namespace FifaLibrary11
