using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;



namespace FifaLibrary11 {
	//--------------------------------------- AdBoard --------------------------------------
	public class AdboardList : IdArrayList {
		public AdboardList() : base(typeof(Adboard)) { ; }
		///<summary> Create a AdBoardList from fifa directory </summary>
		public AdboardList(DbFile fifaDb, FatFile fatFile) : base(typeof(Adboard)) { Load(fifaDb, fatFile); }
		///<summary> add an Adboard in the AdBoardList </summary>
		public void Load(DbFile fifaDb, FatFile fatFile) {
			TableDescriptor t = fifaDb.Table[TI.teams].TableDescriptor;
			// Adboard ids span the limits of column 2 of the teams table. Only ids with a file in
			// the archive are listed.
			MinId = t.MinValues[2]; MaxId = t.MaxValues[2]; Clear();
			for (int i = MinId; i <= MaxId; i++) {
				string fifaFileName = Adboard.AdboardFileName(i);
				if (fatFile.IsArchivedFilePresent(fifaFileName)) {
					Adboard b = new Adboard(i);
					Add(b);
				}
			}
		}
		///<summary> Find the Missed Filenames in the Zdatabase </summary>
		public ArrayList FindMissedFiles(TeamList teamList) {
			ArrayList al = new ArrayList();
			for (int i = MinId; i <= MaxId; i++) {
				// Same rule as for balls: one line per missing id, naming only the first team that
				// uses it.
				if (SearchId(i) == null) {
					// search the missed id reported in teamList
					foreach (Team t in teamList) {
						if (t.m_adboardid == i) {
							al.Add("Adboards #" + i + " used by team " + t.m_Name + "\r\n");
							break;
						}
					}
				}
			}
			return (al);
		}
	}

	//--------------------------------------- JerseyFont --------------------------------------
	public class JerseyFontList : IdArrayList {
		public JerseyFontList() : base(typeof(JerseyFont)) { ; }
		///<summary> Create a JerseyFontList from fifa directory (scan the fat for t70 file) </summary>
		public JerseyFontList(DbFile fifaDb, FatFile fatFile) : base(typeof(JerseyFont)) { Load(fifaDb, fatFile); }
		///<summary> add a JerseyFont in the JerseyFontList </summary>
		public void Load(DbFile fifaDb, FatFile fatFile) {
			TableDescriptor t = fifaDb.Table[TI.teamkits].TableDescriptor;
			// Jersey font ids span the limits of column 11 of the teamkits table.
			MinId = t.MinValues[11]; MaxId = t.MaxValues[11]; Clear();
			for (int i = MinId; i <= MaxId; i++) {
				string fifaFileName = JerseyFont.JerseyFontFileName(i);
				if (fatFile.IsArchivedFilePresent(fifaFileName)) {
					JerseyFont s = new JerseyFont(i);
					Add(s);
				}
			}
		}

		///<summary> Find the Missed Filenames in the Zdatabase </summary>
		public ArrayList FindMissedFiles(TeamList teamList) {
			ArrayList al = new ArrayList();
			for (int i = MinId; i <= MaxId; i++) {
				// The found flag ends both loops, so a missing id is reported once even when
				// several kits of several teams use it.
				if (SearchId(i) == null) {
					// search the missed id reported in kit for all teams
					bool found = false;
					foreach (Team t in teamList) {
						foreach (Kit kit in t.m_KitList) {
							if (kit.m_jerseynumbercolorid == i) {
								al.Add("Jersey Font #" + i + " used by team " + t.m_Name + "\r\n");
								found = true;
								break;
							}
						}
						if (found) break;
					}

				}
			}
			return (al);
		}
	}

	///<summary> Manage Everything about a Jersey Font </summary
	public class JerseyFont : IdObject {
		public JerseyFont(int jerseyFontId) : base(jerseyFontId) { ; }

		public override IdObject Clone(int newId) {
			JerseyFont j = (JerseyFont)base.Clone(newId); if (j == null) return null;
			// and now clone all the 3D stuff
			FifaEnvironment.CloneIntoZdata(JerseyFontFileName(Id), JerseyFontFileName(newId));
			return j;
		}

		///<summary> Display the Id prefixed by "JerseyFont n. " </summary>
		public override string ToString() {
			string s = FifaUtil.PadBlanks(Id.ToString(), 4);
			return "JerseyFont n. " + s;
		}

		///<summary> Get a TextureFileName for this JerseyFont </summary>
		public string JerseyFontFileName() { return JerseyFontFileName(Id); }
		///<summary> Get a TextureFileName given an kit Id </summary>
		public static string JerseyFontFileName(int id) {
			// Font 12 maps to t70__12.fsh.
			return "t70__" + id + ".fsh";
		}
		// -------------------------------------------------------------------------------------
		///<summary> Get a Texture from a JerseyFont Id </summary>
		public static Bitmap GetJerseyFont(int jerseyFontId) {
			string fileName = JerseyFontFileName(jerseyFontId);
			// search file in zdata, extract it, and load it
			return FifaEnvironment.GetBmpFromZdata(fileName, 0);
		}
		///<summary> Set a Texture from a JerseyFont Id </summary>
		public static bool SetJerseyFont(int jerseyFontId, Bitmap bitmap) {
			// The id is registered in FifaEnvironment.JerseyFonts before the import, and it stays
			// registered even if the import returns false.
			JerseyFont jerseyFont = new JerseyFont(jerseyFontId);
			FifaEnvironment.JerseyFonts.InsertId(jerseyFont);
			return FifaEnvironment.ImportBmpIntoZdata("t70__#.fsh", jerseyFontId, bitmap);
		}
		///<summary> Import a JerseyFont in zdata </summary>
		public static bool SetJerseyFont(int jerseyFontId, Fsh fsh) {
			JerseyFont jerseyFont = new JerseyFont(jerseyFontId);
			FifaEnvironment.JerseyFonts.InsertId(jerseyFont);
			string fileName = JerseyFontFileName(jerseyFontId);
			return FifaEnvironment.ImportFshIntoZdataAs(fsh, fileName);
		}
		///<summary> Get the Texture from this JerseyFont </summary>
		public Bitmap GetJerseyFont() { return GetJerseyFont(Id); }
		///<summary> Set the Texture for this JerseyFont </summary>
		public bool SetJerseyFont(Bitmap bitmap) { return FifaEnvironment.ImportBmpIntoZdata("t70__#.fsh", Id, bitmap); }
		///<summary> Set an Fsh as the JerseyFont for this kit </summary>
		public bool SetJerseyFont(Fsh fsh) { return FifaEnvironment.ImportFshIntoZdataAs(fsh, JerseyFontFileName(Id)); }
		///<summary> Delete a Jersey Font </summary>
		public override bool Delete() {
			// Only the archive file is deleted here; nothing is removed from
			// FifaEnvironment.JerseyFonts.
			string fileName = JerseyFontFileName();
			return FifaEnvironment.DeleteFromZdata(fileName);
		}
	}//-------------------------------------------------------

	//--------------------------------------- ShortsFont --------------------------------------
	public class ShortsFontList : IdArrayList {
		public ShortsFontList() : base(typeof(ShortsFont)) { ; }
		///<summary> Create a ShortsFontList from fifa directory (scan the fat for t80 file) </summary>
		public ShortsFontList(DbFile fifaDb, FatFile fatFile) : base(typeof(ShortsFont)) { Load(fifaDb, fatFile); }
		///<summary> add a ShortsFont in the ShortsFontList </summary>
		public void Load(DbFile fifaDb, FatFile fatFile) {
			TableDescriptor t = fifaDb.Table[TI.teamkits].TableDescriptor;
			// Shorts font ids span column 12 of the teamkits table. Capacity presizes one slot per
			// possible id.
			MinId = t.MinValues[12]; MaxId = t.MaxValues[12]; Capacity = MaxId - MinId + 1;
			Clear();
			for (int i = MinId; i <= MaxId; i++) {
				string fifaFileName = ShortsFont.ShortsFontFileName(i);
				if (fatFile.IsArchivedFilePresent(fifaFileName)) {
					ShortsFont s = new ShortsFont(i);
					Add(s);
				}
			}
		}
		///<summary> Find the Missed Filenames in the Zdatabase </summary>
		public ArrayList FindMissedFiles(TeamList teamList) {
			ArrayList al = new ArrayList();
			for (int i = MinId; i <= MaxId; i++) {
				// As for jersey fonts, the found flag limits each missing id to one line, naming
				// the first team whose kit uses it.
				if (SearchId(i) == null) {
					// search the missed id reported in kit for all teams
					bool found = false;
					foreach (Team t in teamList) {
						foreach (Kit kit in t.m_KitList) {
							if (kit.m_shortsnumbercolorid == i) {
								al.Add("Shorts Font #" + i + " used by team " + t.m_Name + "\r\n");
								found = true;
								break;
							}
						}
						if (found) break;
					}
				}
			}
			return (al);
		}

	}

	///<summary> Manage Everything about a Shorts Font </summary>
	public class ShortsFont : IdObject {
		public ShortsFont(int shortsFontId) : base(shortsFontId) { ; }

		public override IdObject Clone(int newId) {
			ShortsFont s = (ShortsFont)base.Clone(newId); if (s == null) return null;
			// and now clone all the 3D stuff
			FifaEnvironment.CloneIntoZdata(ShortsFontFileName(Id), ShortsFontFileName(newId));
			return s;
		}
		///<summary> Display the Id prefixed by "ShortsFont n. " </summary>
		public override string ToString() {
			string s = FifaUtil.PadBlanks(Id.ToString(), 4);
			return "ShortsFont n. " + s;
		}
		///<summary> Get a TextureFileName given an kit Id </summary>
		public static string ShortsFontFileName(int id) {
			// Font 12 maps to t80__12.fsh.
			return "t80__" + id + ".fsh";
		}
		// -------------------------------------------------------------------------------------
		///<summary> Get a Texture from a ShortsFont Id </summary>
		public static Bitmap GetShortsFont(int shortsFontId) {
			string fileName = ShortsFontFileName(shortsFontId);
			// search file in zdata, extract it, and load it
			return FifaEnvironment.GetBmpFromZdata(fileName, 0);
		}
		///<summary> Set a Texture from a ShortsFont Id </summary>
		public static bool SetShortsFont(int shortsFontId, Bitmap bitmap) {
			// As for jersey fonts, the id is registered in FifaEnvironment.ShortsFonts before the
			// import, whatever the import returns.
			ShortsFont shortsFont = new ShortsFont(shortsFontId);
			FifaEnvironment.ShortsFonts.InsertId(shortsFont);
			return FifaEnvironment.ImportBmpIntoZdata("t80__#.fsh", shortsFontId, bitmap);
		}
		///<summary> Import a ShortsFont in zdata </summary>
		public static bool SetShortsFont(int shortsFontId, Fsh fsh) {
			ShortsFont shortsFont = new ShortsFont(shortsFontId);
			FifaEnvironment.ShortsFonts.InsertId(shortsFont);
			string fileName = ShortsFontFileName(shortsFontId);
			return FifaEnvironment.ImportFshIntoZdataAs(fsh, fileName);
		}
	}//-------------------------------------------------------
	// ------------------------------------------------Net -------------------
	public class NetList : IdArrayList {
		// Assume the check is done in the external calling function
		public NetList() : base(typeof(Net)) { ; }
		///<summary> Create a NetList from fifa directory </summary> 
		public NetList(DbFile fifaDb, FatFile fatFile) : base(typeof(Net)) { Load(fifaDb, fatFile); }
		///<summary> add a Net in the NetList given the fifa directory </summary> 
		public void Load(DbFile fifaDb, FatFile fatFile) {
			TableDescriptor t = fifaDb.Table[TI.stadiums].TableDescriptor;
			// Net ids span the limits of column 6 of the stadiums table.
			MinId = t.MinValues[6]; MaxId = t.MaxValues[6]; Clear();
			for (int i = MinId; i <= MaxId; i++) {
				string fifaFileName = Net.NetFileName(i);
				if (fatFile.IsArchivedFilePresent(fifaFileName)) {
					Net n = new Net(i);
					Add(n);
				}
			}
		}
		///<summary> Find the Missed Filenames in the Zdatabase </summary>
		public ArrayList FindMissedFiles(StadiumList stadiumList) {
			ArrayList al = new ArrayList();
			for (int i = MinId; i <= MaxId; i++) {
				if (SearchId(i) == null) {
					// search the missed id reported in stadium for all stadiums
					foreach (Stadium s in stadiumList) {
						// Nets are matched on the stadium's m_netcolor, and only the first stadium
						// using a missing id is named.
						if (s.m_netcolor == i) {
							al.Add("Net #" + i + " used by stadium " + s.m_name + "\r\n");
							break;
						}
					}
				}
			}
			return (al);
		}
	}
	// ------------------------------------------------Shoes -------------------
	public class ShoesList : IdArrayList {
		// Assume the check is done in the external calling function
		public ShoesList() : base(typeof(Shoes)) { ; }
		///<summary> Create a ShoesList from fifa directory (scan the fat for t20 file)</summary> 
		public ShoesList(DbFile fifaDb, FatFile fatFile) : base(typeof(Shoes)) { Load(fifaDb, fatFile); }
		///<summary> add a Shoes in the ShoesList given the fifa directory </summary> 
		public void Load(DbFile fifaDb, FatFile fatFile) {
			TableDescriptor t = fifaDb.Table[TI.players].TableDescriptor;
			// Shoe ids span the limits of column 22 of the players table. A negative id such as -5
			// gives t20__-5.fsh, the same file as the brand/color form for color 5.
			MinId = t.MinValues[22]; MaxId = t.MaxValues[22]; Clear();
			for (int i = MinId; i <= MaxId; i++) {
				string fifaFileName = Shoes.ShoesFileName(i);
				if (fatFile.IsArchivedFilePresent(fifaFileName)) {
					Shoes b = new Shoes(i);
					Add(b);
				}
			}
		}
		///<summary> Find the Missed Filenames in the Zdatabase </summary> 
		public ArrayList FindMissedFiles(PlayerList playerList) {
			ArrayList al = new ArrayList();
			for (int i = MinId; i <= MaxId; i++) {
				if (SearchId(i) == null) {
					// search the missed id reported in playerList
					foreach (Player p in playerList) {
						if (p.m_shoetypecode == i) {
							al.Add("Shoes #" + i + " used by player " + p.m_surname + "\r\n");
							break;
						}
					}
				}
			}
			return (al);
		}
	}
	///<summary> Manage Everything about a Fifa Shoes </summary
	public class Shoes : IdObject {
		public Shoes(int shoesId) : base(shoesId) { ; }

		public override IdObject Clone(int newId) {
			Shoes s = (Shoes)base.Clone(newId); if (s == null) return null;
			// and now clone all the 3D stuff
			FifaEnvironment.CloneIntoZdata(ShoesFileName(Id), ShoesFileName(newId));
			return s;
		}
		///<summary> Display the Id prefixed by Shoes n.</summary>
		public override string ToString() {
			string sShoesId = FifaUtil.PadBlanks(Id.ToString(), 3);
			return "Shoes n. " + sShoesId;
		}
		///<summary> Get a ShoesFileName given an Shoes Id </summary>
		public static string ShoesFileName(int shoesBrand, int shoesColor) {
			// A brand above 0, or brand and color both 0, picks the brand file. Every other case
			// picks the color file with a minus sign. So (3,5) gives t20__3.fsh, (0,0) gives
			// t20__0.fsh, and both (0,5) and (-1,5) give t20__-5.fsh.
			if (shoesBrand > 0 || (shoesBrand == 0 && shoesColor == 0))
				return "t20__" + shoesBrand.ToString() + ".fsh";
			else
				return "t20__-" + shoesColor.ToString() + ".fsh";

		}
		///<summary> Get a ShoesFileName given a Shoes Id </summary>
		public static string ShoesFileName(int shoesid) {
			// A negative id already carries its minus sign: -5 gives t20__-5.fsh.
			return "t20__" + shoesid.ToString() + ".fsh";
		}
		

		///<summary> Get a Texture from a Shoes Brand/Color Id </summary>
		public static Bitmap GetShoes(int shoesBrand, int shoesColor) {
			string fileName = ShoesFileName(shoesBrand, shoesColor);
			return FifaEnvironment.GetBmpFromZdata(fileName, 0);
		}
		public static Bitmap GetShoes(int shoesid) {
			string fileName = ShoesFileName(shoesid);
			return FifaEnvironment.GetBmpFromZdata(fileName, 0);
		}
		///<summary> Set the Texture for a Shoes Id </summary>
		public static bool SetShoes(int shoesId, Bitmap bitmap) {
			return FifaEnvironment.ImportBmpIntoZdata("t20__#.fsh", shoesId, bitmap);
		}
		public static bool SetShoes(int shoesBrand, int shoesColor, Bitmap bitmap) {
			if (shoesBrand > 0 || (shoesBrand == 0 && shoesColor == 0)) {
				// The brand file goes through the single-id overload, which for brand 0 writes
				// t20__0.fsh.
				return SetShoes(shoesBrand, bitmap);
			} else {
				// In the color branch only a positive color is imported. A color of 0 or below
				// returns false without touching the archive.
				if (shoesColor > 0)
					return FifaEnvironment.ImportBmpIntoZdata("t20__-#.fsh", shoesColor, bitmap);
				return false;
			}
		}
		///<summary> Set the Texture for a Shoes Id </summary>
		public static bool SetShoes(int shoesId, Fsh fsh) {
			string fileName = ShoesFileName(shoesId);
			return FifaEnvironment.ImportFshIntoZdataAs(fsh, fileName);
		}
		public static bool SetShoes(int shoesId, int shoesColor, Fsh fsh) {
			// Unlike the bitmap overload, this one applies no check on the color; the name comes
			// straight from ShoesFileName(brand, color).
			string fileName = ShoesFileName(shoesId, shoesColor);
			return FifaEnvironment.ImportFshIntoZdataAs(fsh, fileName);
		}
		///<summary> Delete the Texture of this Shoes </summary>
		public bool DeleteShoes() {
			// do it only if Id is greater than zero
			if (Id <= 0) return false;
			// Only this instance method refuses ids of 0 or below. The static overloads delete
			// whatever name they are given.
			return DeleteShoes(Id);
		}
		///<summary> Delete the Texture of a Shoes id </summary>
		public static bool DeleteShoes(int shoesId) {
			string fileName = ShoesFileName(shoesId);
			return FifaEnvironment.DeleteFromZdata(fileName);
		}
		public static bool DeleteShoes(int shoesId, int shoesColor) {
			string fileName = ShoesFileName(shoesId, shoesColor);
			return FifaEnvironment.DeleteFromZdata(fileName);
		}
	}
	//-------------------------------------------------------------------
	///<summary> Many textures for Grass database: warning no link to tgrassz </summary>
	public class GrassList : IdArrayList {
		// Assume the check is done in the external calling function
		public GrassList() : base(typeof(Grass)) { ; }
		///<summary> Create a GrassList from fifa directory </summary>
		public GrassList(DbFile fifaDb, FatFile fatFile) : base(typeof(Grass)) { Load(fifaDb, fatFile); }
		///<summary> add a Grass in the GrassList given the fifa directory </summary>
		public void Load(DbFile fifaDb, FatFile fatFile) {
			TableDescriptor t = fifaDb.Table[TI.stadiums].TableDescriptor;
			// Grass ids pack four parts into decimal digits: surround*1000 + weather*100 +
			// condition*10 + snow.
			int minPitchSurround = t.MinValues[9]; int maxPitchSurround = t.MaxValues[9];
			MinId = 000;
			// Six weathers, four conditions and two snow states give 48 possible textures per
			// surround code.
			Capacity = (maxPitchSurround - minPitchSurround + 1) * 4 * 6 * 2;
			MaxId = (maxPitchSurround + 1) * 1000;
			Clear();
			for (int pitchSurroundCode = minPitchSurround; pitchSurroundCode <= maxPitchSurround; pitchSurroundCode++) {
				for (int weather = 0; weather <= 5; weather++) {
					for (int stadiumCondition = 0; stadiumCondition <= 3; stadiumCondition++) {
						for (int snow = 0; snow <= 1; snow++) {
							// Surround 2, weather 3, condition 1 and snow 0 give id 2310. The file
							// is t229__2_3_2_0.fsh, because the condition is inverted in the name.
							// This is the same formula as ComputeGrassId.
							int grassId = pitchSurroundCode * 1000 + weather * 100 + stadiumCondition * 10 + snow;
							string fifaFileName = Grass.GrassFileName(pitchSurroundCode, weather, stadiumCondition, snow);
							if (fatFile.IsArchivedFilePresent(fifaFileName)) {
								Grass gr = new Grass(grassId);
								Add(gr);
							}
						}
					}
				}
			}
		}
	}
	///<summary> Manage Everything about a Grass Texture </summary>
	public class Grass : IdObject {
		public Grass(int grassId) : base(grassId) { ; }

		public override IdObject Clone(int newId) {
			Grass g = (Grass)base.Clone(newId); if (g == null) return null;
			// and now clone all the 3D stuff
			FifaEnvironment.CloneIntoZdata(GrassFileName(Id), GrassFileName(newId));
			return g;
		}
		///<summary> Display the Id prefixed by Grass n.</summary>
		public override string ToString() {
			// The id is zero-padded to four digits, so 310 shows as Grass n. 0310.
			string sGrassId = Id.ToString("0000");
			return "Grass n. " + sGrassId;
		}
		///<summary> Get a GrassFileName given an Grass Id </summary>
		public static string GrassFileName(int pitchsurroundcode, int weather, int stadiumcondition, int snow) {
			// in file name is inverted 0 for good stadium, 3 for bad
			int stadiumconditionToName = 3 - stadiumcondition;
			return "t229__" + pitchsurroundcode.ToString() + "_" +
				weather.ToString() + "_" + stadiumconditionToName.ToString() + "_" +
				snow.ToString() + ".fsh";
		}
		///<summary> Get a GrassFileName given an Grass Id </summary>
		public static string GrassFileName(int grassId) {
			// Decoding assumes that weather, condition and snow each fit in one digit, as Load
			// produces them. Id 2310 splits into 2, 3, 1 and 0.
			int pitchsurroundcode = grassId / 1000;
			grassId -= pitchsurroundcode * 1000;
			int weather = grassId / 100;
			grassId -= weather * 100;
			int stadiumcondition = grassId / 10;
			grassId -= stadiumcondition * 10;
			int snow = grassId;
			return GrassFileName(pitchsurroundcode, weather, stadiumcondition, snow);
		}
		// -------------------------------------------------------------------------------------
		///<summary> Get a Texture from a Grass Id </summary>
		public static System.Drawing.Bitmap[] GetGrass(int pitchsurroundcode, int weather, int stadiumcondition, int snow) {
			string fileName = GrassFileName(pitchsurroundcode, weather, stadiumcondition, snow);
			return FifaEnvironment.GetBmpsFromZdata(fileName);
		}
		///<summary> Get a Texture File from a Grass Id </summary>
		public static Fsh GetGrassFsh(int pitchsurroundcode, int weather, int stadiumcondition, int snow) {
			string fileName = GrassFileName(pitchsurroundcode, weather, stadiumcondition, snow);
			return FifaEnvironment.GetFshFromZdata(fileName);
		}
		///<summary> Set the Texture for a Grass Id </summary>
		public static bool SetGrass(int pitchsurroundcode, int weather, int stadiumcondition, int snow, Fsh fsh) {
			string fileName = GrassFileName(pitchsurroundcode, weather, stadiumcondition, snow);
			return FifaEnvironment.ImportFshIntoZdataAs(fsh, fileName);
		}
		///<summary> Set the Texture for a Grass Id </summary>
		public static bool SetGrass(int grassId, Fsh fsh) {
			// This is the same decoding as GrassFileName(int); keep the two in step.
			int pitchsurroundcode = grassId / 1000;
			grassId -= pitchsurroundcode * 1000;
			int weather = grassId / 100;
			grassId -= weather * 100;
			int stadiumcondition = grassId / 10;
			grassId -= stadiumcondition * 10;
			int snow = grassId;
			return SetGrass(pitchsurroundcode, weather, stadiumcondition, snow, fsh);
		}
		///<summary> Compute the Grass Id from components </summary>
		public static int ComputeGrassId(int pitchsurroundcode, int weather, int stadiumcondition, int snow) {
			// This is the inverse of the decoding in GrassFileName(int): (2,3,1,0) gives 2310.
			return (pitchsurroundcode * 1000 + weather * 100 + stadiumcondition * 10 + snow);
		}
	}
}//namespace
