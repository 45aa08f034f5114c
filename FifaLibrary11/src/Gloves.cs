/*
 * Gets and sets glove textures in the zdata archives by numeric id, either as image 0 of the file
 * or as a whole Fsh package.
 */
using System.Drawing;

namespace FifaLibrary11
{
    public class Gloves
    {
        public  static string GlovesFileName(int id)
        {
            return "t234__" + id + ".fsh";
        }

        public static Bitmap GetGloves(int id)
        {
            return FifaEnvironment.GetBmpFromZdata(Gloves.GlovesFileName(id), 0);
        }

        public static bool SetGloves(int id, Bitmap bitmap)
        {
            // The id is passed apart from the '#' pattern; GlovesFileName puts the id where '#'
            // sits.
            return FifaEnvironment.ImportBmpIntoZdata("t234__#.fsh", id, bitmap);
        }

        public static bool SetGloves(int id, Fsh fsh)
        {
            string name = GlovesFileName(id);
            return FifaEnvironment.ImportFshIntoZdataAs(fsh, name);
        }
    }
}
