/*
 * Holds one transfer record: price, destination and source team ids, rating, and loan and sold
 * flags. Load reads only raw ids; LinkTeams and LinkPlayers must run afterward to resolve them
 * into Team and Player objects.
 */
namespace FifaLibrary11 {
  class Transfer : IdObject {
    public Player m_Player;
    public float m_paid;
    public int m_toteamid;
    public Team m_ToTeam;
    public int m_fromteamid;
    public Team m_FromTeam;
    public int m_overall_rating;
    public bool m_is_loan;
    public bool m_sold;

    public Transfer(Record r) : base(r.KeyField[0]) {
      Load(r);
    }

    public void Load(Record r) {
      m_paid = r.FloatField[0];
      m_toteamid = r.IntField[0];
      m_fromteamid = r.IntField[1];
      m_overall_rating = r.IntField[2];
      // Any nonzero int field counts as true.
      m_is_loan = r.IntField[3] == 0 ? false : true;
      m_sold = r.IntField[4] == 0 ? false : true;
    }

    public void LinkTeams(TeamList teamList) {
      // Both team ids are resolved against the same list passed in.
      m_ToTeam = (Team)teamList.SearchId(m_toteamid);
      m_FromTeam = (Team)teamList.SearchId(m_fromteamid);
    }

    public void LinkPlayers(PlayerList playerList) {
      // The record key is the player id, so the player is looked up by the transfer's own Id.
      m_Player = (Player)playerList.SearchId(Id);
    }
  }
}
