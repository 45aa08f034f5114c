/*
 * Holds one row of the teamkits table and reaches the kit's image files. A kit id packs team and
 * type as teamid*10 + kittype, so kittype must stay in 0..9. Each constructor sets Id that way,
 * then either fills defaults through InitNewKit or copies a record through LoadFromTeamkit, whose
 * field indices SaveKit mirrors. The texture is a zdata Fsh named from type and team, where
 * GetKitTexture reads image 0 and GetArmBand image 1. The mini kit is a gui big file, and fonts
 * are reached through the color ids.
 */
using System.Drawing;

namespace FifaLibrary11
{
    public class Kit : IdObject
    {
        public int m_teamid;
        public int m_kittype;	                //KITTYPE;
        public bool m_wetkit;                   //WETKIT; 
        public int m_wrinkle;
        public int m_collargeometry;
        public int m_nameplacement;             //NAMEPLACEMENT;
        public int m_namecolor;                 //NAMECOLOR;
        public bool m_numberplacementback;      //NUMBERPLACEMENTBACK;
        public bool m_numberplacementfront;     //NUMBERPLACEMENTFRONT;
        public int m_jerseycolor1;              //JERSEYCOLOR1;
        public int m_jerseycolor2;              //JERSEYCOLOR2;
        public int m_jerseycolor3;              //JERSEYCOLOR3;
        public int m_shortnumberplacement;      //SHORTNUMBERPLACEMENT;
        public int m_shortnumbercolor;          //SHORTNUMBERCOLOR;
        public int m_jerseynumbercolorid;
        public int m_shortsnumbercolorid;
        public int m_shortsnumberhotspotid;
        public int m_kitclashavrhsv_h;
        public int m_kitclashavrhsv_s;
        public int m_kitclashavrhsv_v;
        /// <summary>
        /// Loaded on first use, then shared by all kits and by both GetShadowedTexture overloads.
        /// </summary>
        static Bitmap s_Shadow = null;

        public Kit(int teamid, int kittype)
        {
            m_teamid = teamid;
            m_kittype = kittype;
            this.Id = teamid*10 + kittype;
            InitNewKit();
        }

        public Kit(int kitid)
        {
            m_teamid = kitid/10;
            // Splits the packed id: 12345 gives team 1234 and type 5.
            m_kittype = kitid - m_teamid * 10;
            this.Id = kitid;
            InitNewKit();
        }
        public Kit(Record r)
        {
            m_teamid = r.KeyField[0];
            m_kittype = r.KeyField[1];
            this.Id = m_teamid * 10 + m_kittype;
            LoadFromTeamkit(r);
        }

        /// <summary>
        /// Types 0 through 6 get a suffix; any other type shows only the team id.
        /// </summary>
        public override string ToString()
        {
            string suffix = "";
            switch (m_kittype)
            {
                case 0: suffix = " Home"; break;
                case 1: suffix = " Away"; break;
                case 2: suffix = " GK"; break;
                case 3: suffix = " Third"; break;
                case 4: suffix = " n.4"; break;
                case 5: suffix = " n.5"; break;
                case 6: suffix = " Training"; break;
            }
            return m_teamid.ToString() + suffix;
        }

        public static int KitId(int teamid, int kittype)
        {
            return teamid * 10 + kittype;
        }

        /// <summary>
        /// Defaults for a kit with no table row; team, type and Id stay as the constructor set
        /// them. The kit-clash and short-number-color fields are set neither here nor in
        /// LoadFromTeamkit, so they stay 0.
        /// </summary>
        public void InitNewKit()
        {
            m_wetkit = false;
            m_wrinkle = 0;
            m_collargeometry = 0;
            m_nameplacement = 2;
            m_namecolor = 1;
            m_numberplacementback = true;
            m_numberplacementfront = false;
            m_jerseycolor1 = 1;             
            m_jerseycolor2 = 1;
            m_jerseycolor3 = 1;
            m_shortnumberplacement = 0;     
            m_jerseynumbercolorid = 1;
            m_shortsnumbercolorid = 1;
            m_shortsnumberhotspotid = 1;
        }

        public void LoadFromTeamkit(Record r)
        {
            // Integer fields 0, 5 and 6 are flags: any nonzero value reads as true, and SaveKit
            // writes them back as 1 or 0.
            m_wetkit = (r.IntField[0] != 0);	                //bool
            m_wrinkle               = r.IntField[1];
            m_collargeometry        = r.IntField[2];
            m_nameplacement         = r.IntField[3];	        //int			
            m_namecolor	            = r.IntField[4];	        //int			
            m_numberplacementback   = (r.IntField[5]!=0);       //int			
            m_numberplacementfront  = (r.IntField[6] != 0);     //int			
            m_jerseycolor1	        = r.IntField[7];	        //int			
            m_jerseycolor2  	    = r.IntField[8];	        //int			
            m_jerseycolor3	        = r.IntField[9];	        //int			
            m_shortnumberplacement  = r.IntField[10];           //int
            m_jerseynumbercolorid   = r.IntField[11];
            m_shortsnumbercolorid   = r.IntField[12];
            m_shortsnumberhotspotid = r.IntField[13];
        }

        public void SaveKit(Record r)
        {
	        // Writes the same field layout that LoadFromTeamkit reads, plus both key fields, so a
	        // load followed by a save round-trips the row.
	        r.KeyField[0]= m_teamid;
	        r.KeyField[1]= m_kittype ;
	        r.IntField[0]= m_wetkit ? 1: 0;
	        r.IntField[1]= m_wrinkle ;
	        r.IntField[2]= m_collargeometry ;
	        r.IntField[3]= m_nameplacement ;
	        r.IntField[4]= m_namecolor ;
	        r.IntField[5]= m_numberplacementback ? 1: 0 ;
	        r.IntField[6]= m_numberplacementfront ? 1: 0 ;
	        r.IntField[7]= m_jerseycolor1 ;
	        r.IntField[8]= m_jerseycolor2 ;
	        r.IntField[9]= m_jerseycolor3 ;
	        r.IntField[10]=m_shortnumberplacement ;
            r.IntField[11] = m_jerseynumbercolorid;
            r.IntField[12] = m_shortsnumbercolorid;
            r.IntField[13] = m_shortsnumberhotspotid;
        }
        public string MiniKitBaseFileName()
        {
            // The team id is padded to five digits: team 42, type 1 gives
            // data/gui/assets/kits/j1_00042. Callers append .big.
            return "data/gui/assets/kits/j"+m_kittype.ToString()+"_"+m_teamid.ToString("D5");
        }

        public string SpecialMiniKitBaseFileName()
        {
            return "data/gui/assets/kits/j" + m_kittype.ToString() + "_" + m_teamid.ToString("D5");
        }

        public static string MiniKitBaseFileName(int teamid, int kittype)
        {
            return "data/gui/assets/kits/j" + kittype.ToString() + "_" + teamid.ToString("D5");
        }


        public Bitmap GetMiniKit()
        {
            string name = this.MiniKitBaseFileName() + ".big";
            return FifaEnvironment.GetBmpFromGui(name);
        }

        public bool SetMiniKit(Bitmap bitmap)
        {
            // Passes the same j<type>_ prefix that MiniKitBaseFileName builds, with '#' in place
            // of the team id and the team id passed separately.
            string prefix = "j" + m_kittype.ToString() + "_#";
            return FifaEnvironment.ImportBmpIntoGui(prefix, m_teamid, bitmap, "data/gui/assets/kits/");
        }
        public bool SetMiniKit(Fsh fsh)
        {
            string prefix = "j" + m_kittype.ToString() + "_#";
            return FifaEnvironment.ImportFshIntoGui(prefix, m_teamid, fsh, "data/gui/assets/kits/");
        }
        public bool DeleteMiniKit()
        {
            string name = this.MiniKitBaseFileName()+".big";
            return FifaEnvironment.DeleteFileFromGui(name);
        }

        public Bitmap GetKitTexture()
        {
            // For team 42, type 1, the file is t75__1_0_42.fsh. GetArmBand reads image 1 of this
            // same file.
            string name = "t75__" + m_kittype.ToString() + "_0_" + m_teamid.ToString() + ".fsh";
            return FifaEnvironment.GetBmpFromZdata(name, 0);
        }

        public Bitmap GetArmBand()
        {
            string name = "t75__" + m_kittype.ToString() + "_0_" + m_teamid.ToString() + ".fsh";
            return FifaEnvironment.GetBmpFromZdata(name, 1);
        }

        public Bitmap[] GetKitAndArmBand()
        {
            string name = "t75__" + m_kittype.ToString() + "_0_" + m_teamid.ToString() + ".fsh";
            Fsh fsh = FifaEnvironment.GetFshFromZdata(name);
            // Returns every image of the package, so array positions match the indices
            // GetKitTexture and GetArmBand use.
            return fsh.GetBitmaps();
        }

        public Fsh GetFsh()
        {
            string name = "t75__" + m_kittype.ToString() + "_0_" + m_teamid.ToString() + ".fsh";
            return FifaEnvironment.GetFshFromZdata(name);
        }

        public static string KitTextureFileName(int teamid, int kittype)
        {
            return	("t75__" + kittype.ToString() + "_0_" + teamid.ToString()+".fsh");
        }
        public string KitTextureFileName()
        {
            return ("t75__" + m_kittype.ToString() + "_0_" + m_teamid.ToString() + ".fsh");
        }

        public static string SpecialKitTextureFileName(int teamid, int kittype, int kitVersion)
        {
            // Adds kitVersion to the type digit: type 0 with version 3 gives t75__3_0_<team>.fsh.
            // The instance overload takes no version and gives the same name as
            // KitTextureFileName().
            return ("t75__" + (kittype + kitVersion).ToString() + "_0_" + teamid.ToString() + ".fsh");
        }

        public string SpecialKitTextureFileName()
        {
            return ("t75__" + m_kittype.ToString() + "_0_" + m_teamid.ToString() + ".fsh");
        }

        public bool SetKitTexture(Bitmap bitmap)
        {
            string name = "t75__" + m_kittype.ToString() + "_0_" + m_teamid.ToString() + ".fsh";
            string path = FifaEnvironment.ExportFolder + "\\" + name;
            // When the file exists, only image 0 is replaced in an exported copy. This keeps the
            // package's other images, such as the one GetArmBand reads.
            if (FifaEnvironment.FatFile.IsArchivedFilePresent(name))
            {
                FifaEnvironment.ExportFileFromZdata(name, FifaEnvironment.ExportFolder);
                Fsh fsh = new Fsh(path);
                // An exported copy of size 0 is removed from zdata, and a fresh file is then built
                // from the bitmap below.
                if (fsh.FileSize != 0)
                {
                    fsh.ReplaceBitmap(bitmap, 0);
                    fsh.Save();
                    return FifaEnvironment.ImportFileIntoZdata(path, false, true);
                }
                else FifaEnvironment.DeleteFromZdata(name);
            }
            // Reached when the file was absent or has just been deleted. Builds a new file from
            // this bitmap alone, from a '#' pattern and the team id.
            name = "t75__" + m_kittype.ToString() + "_0_#.fsh";
            return FifaEnvironment.ImportBmpIntoZdata(name, m_teamid, bitmap);
        }

        public bool SetKitAndArmBand(Bitmap[] bitmaps)
        {
            string name = "t75__" + m_kittype.ToString() + "_0_#.fsh";
            // Writes all given images, in array order, as one package; this is the reverse of
            // GetKitAndArmBand.
            return FifaEnvironment.ImportBmpsIntoZdata(name, m_teamid, bitmaps);
        }

        public bool SetKitTexture(Fsh fsh)
        {
            string name = "t75__" + m_kittype.ToString() + "_0_" + m_teamid.ToString() + ".fsh";
            return FifaEnvironment.ImportFshIntoZdataAs(fsh, name);
        }
        public bool DeleteKitTexture()
        {
            return FifaEnvironment.DeleteFromZdata(this.KitTextureFileName());
        }

        public Bitmap GetJerseyFont()
        {
            // Font calls are keyed only by the color id, so every kit with the same id reaches the
            // same font. KitList.IsJerseyFontUsed and IsShortsFontUsed tell whether any kit uses
            // an id.
            return JerseyFont.GetJerseyFont(m_jerseynumbercolorid);
        }

        public bool SetJerseyFont(Bitmap bitmap)
        {
            return JerseyFont.SetJerseyFont(m_jerseynumbercolorid, bitmap);
        }

        public bool SetJerseyFont(Fsh fsh)
        {
            return JerseyFont.SetJerseyFont(m_jerseynumbercolorid, fsh);
        }

        public void DeleteJerseyFont()
        {
        }

        public Bitmap GetShortsFont()
        {
            return ShortsFont.GetShortsFont(m_shortsnumbercolorid);
        }

        public bool SetShortsFont(Bitmap bitmap)
        {
            return ShortsFont.SetShortsFont(m_shortsnumbercolorid, bitmap);
        }

        public bool SetShortsFont(Fsh fsh)
        {
            return ShortsFont.SetShortsFont(m_shortsnumbercolorid, fsh);
        }

        public static Bitmap GetShadowedTexture(Bitmap originalTexture)
        {
            if (s_Shadow == null)
            {
                // The shadow is loaded from Templates\KitShadow.png under the launch folder and
                // then cached. MultiplyBitmap combines the texture with it.
                string shadowfn = FifaEnvironment.LaunchDir + "\\Templates\\KitShadow.png";
                s_Shadow = new Bitmap(shadowfn);
            }
            if (s_Shadow == null) return originalTexture;
            return FshUtil.MultiplyBitmap(originalTexture, s_Shadow);
        }

        public static Bitmap GetShadowedTexture(Bitmap originalTexture, string shadowFileName)
        {
            // The given file is read only if no shadow is cached yet; otherwise the shadow cached
            // by either overload is reused.
            if (s_Shadow == null)
            {
                s_Shadow = new Bitmap(shadowFileName);
            }
            if (s_Shadow == null) return originalTexture;
            return FshUtil.MultiplyBitmap(originalTexture, s_Shadow);
        }
     }
}
