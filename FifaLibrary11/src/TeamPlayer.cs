namespace FifaLibrary11
{
    /// <summary>
    /// A player in a team (one teamplayerlinks record). m_position below 32 is a playing role,
    /// 32 the bench, 33 the reserves.
    /// </summary>
    public class TeamPlayer
    {
        public Player m_Player;
        public int m_jerseynumber;
        public int m_position = 33;
        public int m_yearcontractvalidtil;
        public bool m_transferdone;

        public TeamPlayer(Player player)
        {
            m_Player = player;
        }

        public override string ToString()
        {
            return m_Player == null ? string.Empty : m_Player.ToString();
        }
    }
}
