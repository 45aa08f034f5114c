namespace FifaLibrary11
{
    /// <summary>
    /// Players without a team; it starts empty.
    /// </summary>
    public class FreeAgentList : IdArrayList
    {
        public FreeAgentList() : base(typeof(Player)) { }
    }
}
