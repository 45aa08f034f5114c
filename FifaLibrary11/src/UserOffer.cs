/*
 * Holds one offer for a player: bid, wage and bonus amounts, the bidding team id, offer terms and
 * status codes, and the club and player ratings of the bid. Load reads raw ids from the record;
 * LinkTeams then resolves the bidding team and LinkPlayers the player.
 */
namespace FifaLibrary11 {
  class UserOffer : IdObject {
    public Player m_Player;
    public float m_bid_value;
    public float m_wage_value;
    public float m_bonus;
    public int m_bidteamid;
    public Team m_BidTeam;
    public int m_offer_type;
    public bool m_double_time_offer;
    public int m_contract_length;
    public int m_bonus_type;
    public int m_bid_status;
    public int m_club_bid_rating;
    public int m_player_bid_rating;

    public UserOffer(Record r) : base(r.KeyField[0]) {
      Load(r);
    }

    public void Load(Record r) {
      // Float and int fields are numbered independently, so the bid value and the bidding team id
      // both sit at index 0 of their own kind.
      m_bid_value        = r.FloatField[0];
      m_wage_value       = r.FloatField[1];
      m_bonus            = r.FloatField[2];
      m_bidteamid        = r.IntField[0];
      m_offer_type       = r.IntField[1];
      // Any nonzero value counts as true.
      m_double_time_offer = r.IntField[2] == 0 ? false : true;
      m_contract_length  = r.IntField[3];
      m_bonus_type       = r.IntField[4];
      m_bid_status       = r.IntField[5];
      m_club_bid_rating  = r.IntField[6];
      m_player_bid_rating = r.IntField[7];
    }

    public void LinkTeams(TeamList teamList) {
      m_BidTeam = (Team)teamList.SearchId(m_bidteamid);
    }

    public void LinkPlayers(PlayerList playerList) {
      // The record key is the player id, so the player is found by the offer's own Id.
      m_Player = (Player)playerList.SearchId(Id);
    }
  }
}
