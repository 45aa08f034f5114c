/*
 * Models tournament schedule entries from the game database's tournament_schedule table.
 * Schedule.Load walks every record of that table through FifaEnvironment.FifaDb and wraps each in
 * a GameSchedule, whose fields map one-to-one onto the record's int fields. LeagueSchedule and
 * WeekSchedule hold fixed-size arrays of weeks and games.
 */
namespace FifaLibrary11
{
  class Schedule
  {
    public void Load(DbFile fifaDbFile)
    {
      Table t = FifaEnvironment.FifaDb.Table[TI.tournament_schedule];

      int i = 0;
      for (int j = 0; j < t.NRecords; j++)
      {
        GameSchedule g = new GameSchedule(t.Records[j]);
        int tournamentid = g.m_rtsg.TournamentId;
      }
    }
  }

  class LeagueSchedule
  {
    public int m_NWeeks;
    /// <summary>
    /// The array length is fixed at 46, independent of m_NWeeks.
    /// </summary>
    WeekSchedule[] Weeks = new WeekSchedule[46];

    public LeagueSchedule()
    {
    }
  }

  class WeekSchedule
  {
    public int m_NGames;
    /// <summary>
    /// The array length is fixed at 12, independent of m_NGames.
    /// </summary>
    GameSchedule[] Games = new GameSchedule[12];

    public WeekSchedule()
    {
    }
  }

  class GameSchedule : IdObject
  {
    public Rtsg m_rtsg;
    public int m_year;
    public int m_month;
    public int m_day;
    public int m_hometeam;
    public int m_awayteam;
    public int m_gamenum;
    public GameSchedule(int gameid) : base(gameid)
    {
      // An Rtsg with id -1 is the placeholder for a game not yet tied to a tournament group.
      m_rtsg = new Rtsg(-1);
      m_year = 2009;
      m_month = 1;
      m_day = 1;
      m_hometeam = 0;
      m_awayteam = 1;
      m_gamenum = 1;
    }
    public GameSchedule(Record r) : base(r.KeyField[0])
    {
      Load(r);
    }
    public void Load(Record r)
    {
      // Int field indices 0 to 6 here must match the ones Save writes.
      m_rtsg = new Rtsg(r.GetAndCheckIntField(0));
      m_year = r.GetAndCheckIntField(1);
      m_month = r.GetAndCheckIntField(2);
      m_day = r.GetAndCheckIntField(3);
      m_hometeam = r.GetAndCheckIntField(4);
      m_awayteam = r.GetAndCheckIntField(5);
      m_gamenum = r.GetAndCheckIntField(6);
    }
    public void Save(Record r)
    {
      // Id is written back to key field 0, the field the Record constructor passes to the base
      // class.
      r.KeyField[0] = Id;
      r.IntField[0] = m_rtsg.RtsgId;
      r.IntField[1] = m_year;
      r.IntField[2] = m_month;
      r.IntField[3] = m_day;
      r.IntField[4] = m_hometeam;
      r.IntField[5] = m_awayteam;
      r.IntField[6] = m_gamenum;
    }
  }
}
