namespace FifaLibrary11
{
    ///<summary> A goal net texture in zdata </summary>
    public class Net : IdObject
    {
        public Net(int id) : base(id) { ; }

        ///<summary> Get the file name of a goal net texture given its Id </summary>
        public static string NetFileName(int id)
        {
            // Id 7 maps to t27__7.fsh.
            return "t27__" + id.ToString() + ".fsh";
        }
    }
}
