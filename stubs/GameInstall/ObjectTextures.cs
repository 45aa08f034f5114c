// Stands in for the game's adboard, goal net and mowing pattern textures in zdata: one of each
// (id 1), written with the Pictures fsh writer and handed to the Archives writer. Ids 2 are used by
// the stand-in fifa.db (team 2's adboard, stadium 2's net and mowing pattern) but deliberately
// left out, so that the missed-files check has something to report.
namespace GameInstall
{
    public static class ObjectTextures
    {
        public const int Id = 1;

        public static void Write(string root)
        {
            // file names as the library builds them: t23__<id> adboard, t27__<id> net, t86__<id> mowing pattern
            Archives.AddZdataFile("t23__" + Id + ".fsh", Pictures.MakeFsh(Pictures.Argb(255, 200, 200, 200)), true);
            Archives.AddZdataFile("t27__" + Id + ".fsh", Pictures.MakeFsh(Pictures.Argb(128, 255, 255, 255)), false);
            Archives.AddZdataFile("t86__" + Id + ".fsh", Pictures.MakeFsh(Pictures.Argb(255, 0, 160, 0)), true);
        }
    }
}
