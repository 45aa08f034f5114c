using System.Collections;

namespace FifaLibrary11
{
    /// <summary>
    /// The samples of a commentary .dat file, in file order.
    /// </summary>
    public class SoundCollection : ArrayList
    {
        public SoundCollection()
        {
        }
    }
}
