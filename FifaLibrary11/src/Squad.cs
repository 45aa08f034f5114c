/*
 * Holds one group slot: its Rtsg, the squad number read from it, a team id starting at -1, and
 * move and qualify slots starting as no slot (-1).
 */
namespace FifaLibrary11
{
    /// <summary>
    /// A team slot of a group (one team_lookup record).
    /// </summary>
    public class Squad
    {
        public Group m_Group;
        public Rtsg m_Rtsg;
        public int m_SquadId;
        public int m_TeamId = -1;
        public string m_MediumName = string.Empty;

        public Squad(Rtsg rtsg)
        {
            m_Rtsg = rtsg;
            // Copied once, so later changes to m_Rtsg.SquadId don't reach this field.
            m_SquadId = rtsg.SquadId;
        }

        public Rtsg MoveFromRtsg { get; } = new Rtsg(-1);

        public Rtsg MoveToRtsg { get; } = new Rtsg(-1);

        public Rtsg QualifyFromRtsg { get; } = new Rtsg(-1);
    }
}
