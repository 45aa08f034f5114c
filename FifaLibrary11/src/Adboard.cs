namespace FifaLibrary11
{
    ///<summary> An adboard texture in zdata </summary>
    public class Adboard : IdObject
    {
        public Adboard(int id) : base(id) { ; }

        ///<summary> Get the file name of an adboard texture given its Id </summary>
        public static string AdboardFileName(int id)
        {
            // Id 7 maps to t23__7.fsh.
            return "t23__" + id.ToString() + ".fsh";
        }
    }
}
