namespace FifaLibrary11
{
    ///<summary> A mowing pattern texture in zdata </summary>
    public class MowingPattern : IdObject
    {
        public MowingPattern(int id) : base(id) { ; }

        ///<summary> Get the file name of a mowing pattern texture given its Id </summary>
        public static string MowingPatternFileName(int id)
        {
            // Id 7 maps to t86__7.fsh.
            return "t86__" + id.ToString() + ".fsh";
        }
    }
}
