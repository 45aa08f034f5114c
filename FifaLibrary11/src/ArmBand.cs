/*
 * Reads and writes one fixed texture file in the zdata archives, either as a whole Fsh package or
 * as its first image (index 0) as a Bitmap; every method goes through FifaEnvironment with the
 * name from ArmBandFileName.
 */
using System.Drawing;

namespace FifaLibrary11
{
    public class ArmBand
    {
        public static string ArmBandFileName()
        {
            return "t84__0.fsh";
        }

        public static Fsh GetArmBand()
        {
            return FifaEnvironment.GetFshFromZdata(ArmBand.ArmBandFileName());
        }

        public static Bitmap GetBitmapArmBand()
        {
            return FifaEnvironment.GetBmpFromZdata(ArmBand.ArmBandFileName(), 0);
        }

        public static bool SetArmBand(Bitmap bitmap)
        {
            return FifaEnvironment.ImportBmpIntoZdata(ArmBand.ArmBandFileName(), 0, bitmap);
        }

        /// <summary>
        /// Replaces the whole package under the fixed name, not only image 0.
        /// </summary>
        public static bool SetArmBand(Fsh fsh)
        {
            string name = ArmBandFileName();
            return FifaEnvironment.ImportFshIntoZdataAs(fsh, name);
        }
    }
}
