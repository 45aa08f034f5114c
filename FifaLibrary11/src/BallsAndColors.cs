using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using System.IO;

namespace FifaLibrary11 {
	///<summary> Manage An ID + a Color </summary> 
	public class IdColor : IdObject {
		private Color m_Color;
		///<summary> a Color for the ID </summary> 
		public Color Color	{ set { m_Color = value; } get { return m_Color; } }
		///<summary> Create a new IdColor from a Record </summary> 
		public IdColor(Record r) : base(r.KeyField[0]) { Load(r); }
		///<summary> Load an IdColor from a Record </summary> 
		public void Load(Record rec) {
			int red = rec.IntField[0];
			int blue = rec.IntField[1];
			int green = rec.IntField[2];
			// The three-int overload builds an opaque color with alpha 255. Field 0 becomes red,
			// field 2 green and field 1 blue. Each field must lie in
			// 0..255, or FromArgb throws ArgumentException.
			m_Color = Color.FromArgb(red, green, blue);
		}
	}
	///<summary>  A List of IdColor </summary> 
	public class ColorList : IdArrayList {
		///<summary> Create a new List of IdColor </summary> 
		public ColorList(DbFile fifaDbFile) : base(typeof(IdColor)) { Load(fifaDbFile); }
		///<summary> Fill the List of IdColor </summary> 
		public void Load(DbFile fifaDbFile) {
			// it match the table coloridtorgb in the db100 database
			Table t = FifaEnvironment.FifaDb.Table[TI.coloridtorgb];
			Load(t);
		}
		public void Load(Table t) {
			// The id range is fixed at 1..64 whatever the table holds. Capacity only presizes the
			// list for the record count.
			MinId = 1; MaxId = 64;
			Capacity = t.NRecords;
			for (int i = 0; i < t.NRecords; i++) {
				IdColor c = new IdColor(t.Records[i]);
				Add(c);
			}
		}
		///<summary> Built a Palette to use for Fsh load </summary> 
		public Color[] Palette() {
			// Palette slots follow list order, so slot i is the i-th loaded record, not the color
			// whose id is i.
			Color[] pal = new Color[Count];
			for (int i = 0; i < Count; i++) pal[i] = ((IdColor)this[i]).Color;
			return pal;
		}
	}
	///<summary> Two Class to managed ball </summary> 
	public class BallList : IdArrayList {
		// Assume the check is done in the external calling function
		public BallList() : base(typeof(Ball)) { ; }
		///<summary> Create a BallList from fifa directory (scan the fat for t99 file)</summary> 
		public BallList(DbFile fifaDb, FatFile fatFile) : base(typeof(Ball)) { Load(fifaDb, fatFile); }
		///<summary> add a Ball in the BallList given the fifa directory </summary> 
		public void Load(DbFile fifaDb, FatFile fatFile) {
			TableDescriptor t = fifaDb.Table[TI.teams].TableDescriptor;
			// Valid ball ids come from the limits of column 1 of the teams table. Clear drops any
			// earlier load, so reloading does not duplicate entries.
			MinId = t.MinValues[1]; MaxId = t.MaxValues[1]; Clear();
			for (int i = MinId; i <= MaxId; i++) {
				string fifaFileName = Ball.BallTextureFileName(i);
				// Only the texture marks a ball as present; the near and far model files are not
				// checked here.
				if (fatFile.IsArchivedFilePresent(fifaFileName)) {
					Ball b = new Ball(i);
					InsertId(b);
				}
			}
		}
		///<summary> Find the Missed Filenames in the Zdatabase </summary> 
		public ArrayList FindMissedFiles(TeamList teamList) {
			ArrayList al = new ArrayList();
			for (int i = MinId; i <= MaxId; i++) {
				// Each missing id is reported once, naming only the first team found using it. Ids
				// that no team uses are not reported, and neither are team ids outside
				// MinId..MaxId.
				if (SearchId(i) == null) {
					// search the missed id reported in teamList
					foreach (Team t in teamList) {
						if (t.m_balltype == i) {
							al.Add("Ball #" + i + " used by team " + t.m_Name + "\r\n");
							break;
						}
					}
				}
			}
			return (al);
		}
	}
	///<summary> Manage Everything about a Fifa Ball </summary
	public class Ball : IdObject {
		// From the Ball Database, the ball.b part not corrected mlet set in BallSubFolder
		public string m_DatabaseName;
		public string m_LanguageName;
		public int m_Stringid;
		public Ball(int ballId) : base(ballId) { ; }
		///<summary> Display the Id prefixed by Ball n.</summary>
		public override string ToString() {
			string sBallId = FifaUtil.PadBlanks(Id.ToString(), 3);
			return "Ball n. " + sBallId;
		}
		///<summary> Get a TextureFileName given an Ball Id </summary>
		public static string BallTextureFileName(int ballId) {
			// Ball 7 maps to t99__7.fsh, its near model to m222__7.o and its far model to
			// m316__7.o.
			return "t99__" + ballId.ToString() + ".fsh";
		}
		///<summary> Get a TextureFileName for this Ball </summary>
		public string BallTextureFileName() { return BallTextureFileName(Id); }
		///<summary> Get a Near ModelFileName given an Ball Id </summary>
		public static string BallNearModelFileName(int ballId) {
			return "m222__" + ballId.ToString() + ".o";
		}
		///<summary> Get a Near ModelFileName for this Ball </summary>
		public string BallNearModelFileName() { return BallNearModelFileName(Id); }
		///<summary> Get a Far ModelFileName given an Ball Id </summary>
		public static string BallFarModelFileName(int ballId) {
			return "m316__" + ballId.ToString() + ".o";
		}
		///<summary> Get a Far ModelFileName for this Ball </summary>
		public string BallFarModelFileName() { return BallFarModelFileName(Id); }

		// -------------------------------------------------------------------------------------
		///<summary> Get a Texture from a Ball Id </summary>
		public static Bitmap GetBallTexture(int ballId) {
			string fileName = BallTextureFileName(ballId);
			return FifaEnvironment.GetBmpFromZdata(fileName, 0);
		}
		///<summary> Get the Texture from this ball </summary>
		public Bitmap GetBallTexture() { return GetBallTexture(Id); }
		///<summary> Set the Texture for a Ball Id </summary>
		public static bool SetBallTexture(int ballId, Bitmap bitmap) {
			// The name pattern matches BallTextureFileName with the id in place of '#'; keep the
			// two in step.
			return FifaEnvironment.ImportBmpIntoZdata("t99__#.fsh", ballId, bitmap);
		}
		///<summary> Set the Texture for this ball </summary>
		public bool SetBallTexture(Bitmap bitmap) { return SetBallTexture(Id, bitmap); }
		///<summary> Import a Texture a Ball Id </summary>
		public static bool SetBallTexture(int ballId, Fsh fsh) {
			string fileName = BallTextureFileName(ballId);
			return FifaEnvironment.ImportFshIntoZdataAs(fsh, fileName);
		}
		///<summary> Set the Texture for this ball </summary>
		public bool SetBallTexture(Fsh fsh) { return SetBallTexture(Id, fsh); }
		///<summary> Delete a Texture for this Ball </summary>
		public bool DeleteBallTexture() {
			string fileName = BallTextureFileName();
			return FifaEnvironment.DeleteFromZdata(fileName);
		}
		///<summary> Import a Near model for a Ball Id </summary>
		public static bool SetBallNearModel(int ballId, string srcFileName) {
			string fileName = BallNearModelFileName(ballId);
			return FifaEnvironment.ImportFileIntoZdataAs(srcFileName, fileName, false, true);
		}
		///<summary> Set a Near Modle for this ball </summary>
		public bool SetBallNearModel(string srcFileName) { return SetBallNearModel(Id, srcFileName); }
		///<summary> Delete a Near Model for this Ball </summary>
		public bool DeleteBallNearModel() {
			string fileName = BallNearModelFileName();
			return FifaEnvironment.DeleteFromZdata(fileName);
		}
		///<summary> Import a Far model for a Ball Id </summary>
		public static bool SetBallFarModel(int ballId, string srcFileName) {
			string fileName = BallFarModelFileName(ballId);
			return FifaEnvironment.ImportFileIntoZdataAs(srcFileName, fileName, false, true);
		}
		///<summary> Set a Far Model for this ball </summary>
		public bool SetBallFarModel(string srcFileName) { return SetBallFarModel(Id, srcFileName); }
		///<summary> Delete a Far Model for this Ball </summary>
		public bool DeleteBallFarModel() {
			string fileName = BallFarModelFileName();
			return FifaEnvironment.DeleteFromZdata(fileName);
		}
		///<summary> Delete this ball in zdata </summary>
		public void DeleteBall() {
			// The results are ignored, so each file is attempted even when another is missing. The
			// icon is left in place.
			DeleteBallTexture();
			DeleteBallFarModel();
			DeleteBallNearModel();
		}
		///<summary> Set the Ball Name </summary>
		public void SetBallName(string ballName) { m_DatabaseName = ballName; }
		///<summary> Get the Icon FileName used for this ball </summary>
		public string IconBaseFileName() { return "data/gui/assets/icons/ball/ball" + Id.ToString(); }
		///<summary> Get the Icon FileName used for this ball </summary>
		public static string IconBaseFileName(int ballid) { return "data/gui/assets/icons/ball/ball" + ballid.ToString(); }
		///<summary> Get the Icon associated to this ball </summary>
		public Bitmap GetIcon() {
			string iconFileName = this.IconBaseFileName() + ".big";
			return FifaEnvironment.GetBmpFromGui(iconFileName, 0);
		}
		///<summary> Set the Icon associated to this ball </summary>
		public bool SetIcon(Bitmap bitmap) {
			return FifaEnvironment.ImportBmpIntoGui("ball#", Id, bitmap, "data/gui/assets/icons/ball/");
		}
		///<summary> Set the Icon associated to this ball </summary>
		public bool SetIcon(Fsh fsh) {
			return FifaEnvironment.ImportFshIntoGui("ball#", Id, fsh, "data/gui/assets/icons/ball/");
		}
		public void DeleteIcon() {
			// This is the same name GetIcon builds from IconBaseFileName() plus ".big"; keep the
			// two in step.
			string iconFileName = "data/gui/assets/icons/ball/ball" + Id.ToString() + ".big";
			FifaEnvironment.DeleteFileFromGui(iconFileName);
		}
		///<summary> Clone this ball and create another Ball with the newId</summary>
		public override IdObject Clone(int newId) {
			// When the base clone fails, no file is copied. The copy results are ignored, and the
			// icon is not cloned.
			Ball b = (Ball)base.Clone(newId); if (b == null) return null;
			// and now clone all the 3D stuff
			FifaEnvironment.CloneIntoZdata(BallTextureFileName(Id), BallTextureFileName(newId));
			FifaEnvironment.CloneIntoZdata(BallNearModelFileName(Id), BallNearModelFileName(newId));
			FifaEnvironment.CloneIntoZdata(BallFarModelFileName(Id), BallFarModelFileName(newId));
			return b;
		}
		// ------------------  Handle 3D Models ---------------------------------------------------
		///<summary> Build the Near 3D model of this ball, saving the texture as png in the temp folder </summary>
		public bool CreateNear3D(string xFileName, Bitmap texture) {
			// For ball 7 the texture is written as TempFolder\t99__7.png.
			string textureFileName = FifaEnvironment.TempFolder + "\\" + BallTextureFileName();
			string pngName = Path.GetFileNameWithoutExtension(textureFileName) + ".png";
			textureFileName = Path.GetDirectoryName(textureFileName) + "\\" + pngName;
			// A null texture skips the save. Here the png is written before the model is looked
			// up, so it is saved even when the model is missing and false is returned.
			if (texture != null) texture.Save(textureFileName, ImageFormat.Png);
			FifaFile modelFile = FifaEnvironment.GetFileFromZdata(BallNearModelFileName());
			if (modelFile == null) return false;
			modelFile.Export(FifaEnvironment.TempFolder);
			string modelFileName = FifaEnvironment.TempFolder + "\\" + modelFile.Name;
			// Ball3D gets only the bare png name, so the png has to sit in the temp folder beside
			// the exported model.
			Ball3D ball3D = new Ball3D(modelFileName, pngName, xFileName);
			// This is true only when Ball3D produced a model.
			return ball3D.Model3D != null;
		}
		///<summary> Build the Far 3D model of this ball, saving the texture as png in the temp folder </summary>
		public bool CreateFar3D(string xFileName, Bitmap texture) {
			// Unlike CreateNear3D, a missing far model returns false before any png is written.
			FifaFile modelFile = FifaEnvironment.GetFileFromZdata(BallFarModelFileName());
			if (modelFile == null) return false;
			modelFile.Export(FifaEnvironment.TempFolder);
			string modelFileName = FifaEnvironment.TempFolder + "\\" + modelFile.Name;
			string textureFileName = FifaEnvironment.TempFolder + "\\" + BallTextureFileName();
			string pngName = Path.GetFileNameWithoutExtension(textureFileName) + ".png";
			textureFileName = Path.GetDirectoryName(textureFileName) + "\\" + pngName;
			if (texture != null) texture.Save(textureFileName, ImageFormat.Png);
			Ball3D ball3D = new Ball3D(modelFileName, pngName, xFileName);
			return ball3D.Model3D != null;
		}
	}
}
