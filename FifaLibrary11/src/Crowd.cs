/*
 * Maps a crowd variant, made of a quantity, a weather digit and a color digit, to a numeric id and
 * to an Fsh file name in the zdata archives, and reads or writes those files through
 * FifaEnvironment. The id packs the three parts as quantity*100 + weather*10 + color, so weather
 * and color must each stay in 0..9 to round-trip. The CrowdId property, SetCrowd(int, Fsh) and
 * ComputeCrowdId all use this same packing.
 */
namespace FifaLibrary11
{
    public class Crowd : IdObject
    {
        public enum ECrowdQuantity { Empty, Medium, Full };
        public ECrowdQuantity m_CrowdQuantity;
        public int m_CrowdColor;
        public int m_Weather;

        public int CrowdId
        {
            get { return ((int)m_CrowdQuantity) * 100 + m_Weather * 10 + m_CrowdColor; }
            // The setter unpacks by division: 132 gives quantity 1 (Medium), then remainder 32
            // gives weather 3 and color 2.
            set { 
                int v = value;
                m_CrowdQuantity = (ECrowdQuantity)(v / 100);
                v -= ((int)m_CrowdQuantity) * 100;
                m_Weather = v / 10;
                v -= m_Weather * 10;
                m_CrowdColor = v;
            }
        }

        public Crowd(int crowdId)
            : base(crowdId)
        {
            CrowdId = crowdId;
        }

        private static string CrowdPrefix(ECrowdQuantity crowdQuantity)
        {
            string s = null;
            switch (crowdQuantity)
            {
                case ECrowdQuantity.Empty : s = "t201__"; break;
                case ECrowdQuantity.Medium : s = "t202__"; break;
                case ECrowdQuantity.Full: s = "t247__"; break;
            }
            return s;
        }

        public static string CrowdFileName(ECrowdQuantity crowdQuantity, int weather, int color)
        {
            // Full crowds have one file per weather with no color part: Full with weather 2 gives
            // t247__2.fsh, while Medium with weather 3 and color 2 gives t202__3_2.fsh.
            if (crowdQuantity == ECrowdQuantity.Full)
                return CrowdPrefix(crowdQuantity) + weather.ToString() + ".fsh";
            else
                return CrowdPrefix(crowdQuantity) + weather.ToString() + "_" + color.ToString() + ".fsh";
        }
        public static Fsh GetCrowd(ECrowdQuantity crowdQuantity, int weather, int color)
        {
            string name = CrowdFileName(crowdQuantity, weather, color);
            return FifaEnvironment.GetFshFromZdata(name);
        }
        public static Fsh GetCrowdExample(ECrowdQuantity crowdQuantity, int color)
        {
            return GetCrowd(crowdQuantity, 0, color);
        }
        public static bool SetCrowd(ECrowdQuantity crowdQuantity, int weather, int color, Fsh fsh)
        {
            string name = CrowdFileName(crowdQuantity, weather, color);
            return FifaEnvironment.ImportFshIntoZdataAs(fsh, name);
        }
        public static bool SetMultipleCrowd(ECrowdQuantity crowdQuantity, int color, Fsh fsh)
        {
            bool ok=true;
            // Writes the same package for weathers 0 through 5. Because && short-circuits, no
            // later weather is written after the first failure, and the method returns false.
            for (int iw = 0; iw <= 5; iw++) ok = ok && SetCrowd(crowdQuantity, iw, color, fsh);
            return ok;
        }
        public static bool SetCrowd(int crowdId, Fsh fsh)
        {
            ECrowdQuantity crowdQuantity = (ECrowdQuantity)(crowdId / 100);
            crowdId -= ((int)crowdQuantity) * 100;
            int weather = crowdId / 10;
            crowdId -= weather * 10;
            int color = crowdId;
            return SetCrowd(crowdQuantity, weather, color, fsh);
        }

        public static int ComputeCrowdId(ECrowdQuantity crowdQuantity, int weather, int color)
        {
            return ((int )crowdQuantity) * 100 + weather * 10 + color;
        }

    }
}
