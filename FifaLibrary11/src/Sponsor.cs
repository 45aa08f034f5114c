/*
 * Represents career sponsors from the career_sponsors table, with names and descriptions kept in
 * the language data and logos in the GUI asset store. SponsorList.Load builds one Sponsor per
 * record; each reads six int fields and then pulls its texts from FifaEnvironment.Language. Save
 * resizes the table to the list and writes record fields and language strings back. New sponsors
 * take the first free string ids from the global sponsor list, and logo files are addressed by
 * asset id. CareerSponsor adds payouts, bonuses and condition values read from further float and
 * int fields.
 */
using System;
using System.Drawing;

namespace FifaLibrary11
{
  public class Sponsor : IdObject
  {
    public int m_assetid;
    public int m_nameid;
    public int m_descid;
    public int m_country;
    public int m_teamprestige_min;
    public int m_teamprestige_max;
    public string m_Name;        // language field
    public string m_Description; // language field
    public override string ToString()
    {
      return m_Name;
    }
    public string DatabaseString()
    {
      return ToString();
    }
    public Sponsor(int sponsorid)
    {
      Id = sponsorid;
      // Asset id defaults to one less than the sponsor id, so sponsor 5 uses logo file spnsr4.
      m_assetid = sponsorid - 1;

      // Without a global sponsor list the string ids keep their default of 0.
      if (FifaEnvironment.Sponsors != null)
      {
        // Ids come from scanning sponsors already in the list: 11000 to 11099 for names and 11100
        // to 11199 for descriptions, -1 once a range is full.
        m_nameid  = FifaEnvironment.Sponsors.GetNewNameId();
        m_descid  = FifaEnvironment.Sponsors.GetNewDescId();
      }
      m_Name = "Sponsor Name " + Id.ToString();
      m_Description = "Sponsor Description " + Id.ToString();
      m_country = 0;
      m_teamprestige_min = 0;
      m_teamprestige_max = 20;
    }
    /// <summary>
    /// The base call sets Id from the key before Load reads the remaining fields.
    /// </summary>
    public Sponsor(Record r) : base(r.KeyField[0])
    {
      Load(r);
    }
    public void Load(Record r)
    {
      m_assetid = r.GetAndCheckIntField(0);
      m_nameid = r.GetAndCheckIntField(1);
      m_descid = r.GetAndCheckIntField(2);
      m_country = r.GetAndCheckIntField(3);
      m_teamprestige_min = r.GetAndCheckIntField(4);
      m_teamprestige_max = r.GetAndCheckIntField(5);
      // Texts are looked up after the ids are read, since both lookups use m_nameid and m_descid.
      FillFromLanguage();
    }
    public void FillFromLanguage()
    {
      if (FifaEnvironment.Language != null)
      {
        m_Name = FifaEnvironment.Language.GetSponsorName(m_nameid);
        m_Description = FifaEnvironment.Language.GetSponsorDescription(m_descid);
      }
      else
      {
        // Without language data both texts become null, so ToString and DatabaseString return
        // null.
        m_Name = null;
        m_Description = null;
      }
    }
    public string LogoBaseFileName()
    {
      // Path without extension; for asset 12 it is data/gui/assets/sponsors/spnsr12, and GetLogo
      // appends .big.
      return "data/gui/assets/sponsors/spnsr" + m_assetid.ToString();
    }
    public static string LogoBaseFileName(int assetid)
    {
      return "data/gui/assets/sponsors/spnsr" + assetid.ToString();
    }
    public Bitmap GetLogo()
    {
      string fName = LogoBaseFileName() + ".big";
      return FifaEnvironment.GetBmpFromGui(fName);
    }
    public bool SetLogo(Bitmap bitmap)
    {
      // The spnsr# name pattern, asset id and folder are passed separately here, while GetLogo and
      // DeleteLogo build the full .big path themselves.
      return FifaEnvironment.ImportBmpIntoGui("spnsr#", m_assetid, bitmap, "data/gui/assets/sponsors/");
    }
    public bool DeleteLogo()
    {
      string fName = "data/gui/assets/sponsors/spnsr" + m_assetid.ToString() + ".big";
      return FifaEnvironment.DeleteFileFromGui(fName);
    }
    /// <summary>
    /// Writes the same indices Load reads; names and descriptions go out separately through
    /// SaveLanguage.
    /// </summary>
    public void SaveSponsor(Record r)
    {
      r.KeyField[0] = Id;
      r.IntField[0] = m_assetid;
      r.IntField[3] = m_country;
      r.IntField[2] = m_descid;
      r.IntField[1] = m_nameid;
      r.IntField[5] = m_teamprestige_max;
      r.IntField[4] = m_teamprestige_min;
    }
    public void SaveLanguage()
    {
      if (FifaEnvironment.Language != null)
      {
        FifaEnvironment.Language.SetSponsorName(m_nameid, m_Name);
        FifaEnvironment.Language.SetSponsorDescription(m_descid, m_Description);
      }
    }
  }

  public class SponsorList : IdArrayList
  {
    public SponsorList(Type type) : base(type) { }
    public SponsorList(DbFile fifaDbFile) : base(typeof(Sponsor))
    {
      Load(fifaDbFile);
    }
    public void Load(DbFile fifaDbFile)
    {
      // Ids run from one above the table's minimum key value to one above its maximum, capped at
      // 100; a maximum of 149 gives 150, cut to 100.
      int minId = fifaDbFile.Table[TI.career_sponsors].TableDescriptor.MinValues[0] + 1;
      int maxId = fifaDbFile.Table[TI.career_sponsors].TableDescriptor.MaxValues[0] + 1;
      if (maxId > 100)
      {
        maxId = 100;
      }        
      Table t = fifaDbFile.Table[TI.career_sponsors];
      Load(t, minId, maxId);
    }

    public void Load(Table t, int minId, int maxId)
    {
      MinId = minId;
      MaxId = maxId;
      // Clearing first makes a reload replace the list instead of appending to it.
      Clear();
      for (int j = 0; j < t.NRecords; j++)
      {
        Sponsor c = new Sponsor(t.Records[j]);
        Add(c);
      }
    }
    public void Save(DbFile fifaDbFile)
    {
      Table t = fifaDbFile.Table[TI.career_sponsors];
      // Resizing to Count leaves exactly one record per sponsor, filled in list order.
      t.ResizeRecords(Count);
      int i = 0;
      foreach (Sponsor s in this)
      {
        Record r = t.Records[i++];
        s.SaveSponsor(r);
        // Language strings are written per sponsor and only when language data is loaded.
        s.SaveLanguage();
      }
    }
    public int GetNewNameId()
    {
      int ret = -1;
      // The first id no sponsor uses wins: with 11000 and 11001 taken it returns 11002. Every
      // candidate rescans the whole list.
      for (int i = 11000; i < 11100; i++)
      {
        bool isFound = false;
        foreach (Sponsor s in this)
        {
          if (s.m_nameid == i)
          {
            isFound = true;
            break;
          }
        }
        if (!isFound)
        {
          ret = i;
          break;
        }
      }
      return ret;
    }
    public int GetNewDescId()
    {
      int ret = -1;
      // Same search as GetNewNameId, over the description range 11100 to 11199.
      for (int i = 11100; i < 11200; i++)
      {
        bool isFound = false;
        foreach (Sponsor s in this)
        {
          if (s.m_descid == i)
          {
            isFound = true;
            break;
          }
        }
        if (!isFound)
        {
          ret = i;
          break;
        }
      }
      return ret;
    }
    public Sponsor FitSponsor(string name, int id)
    {
      // Returns the first sponsor with the given id, or null when none matches.
      foreach (Sponsor s in this)
      {
        if (s.Id == id)
          return s;
      }
      return null;
    }
  }

  public class CareerSponsor : Sponsor
  {
    int m_sponsorid;
    float m_pergame;
    float m_winbonus;
    float m_loyaltybonus;
    float m_extrabonus;
    float m_leaguebonus;
    float m_domcupbonus;
    float m_eurobonus;
    float m_weeksbonuspayout;
    float m_weeksgamepayout;
    int m_loyaltycondition;
    int m_extracondition;
    int m_leaguecondition;
    int m_domcupcondition;
    int m_eurocondition;
    int m_loyaltymet;
    int m_extramet;
    int m_leaguemet;
    int m_domcupmet;
    int m_eurocupmet;
    int m_waschampion;
    int m_waspromoted;
    int m_isinecc;
    int m_isinefa;
    int m_prev_league_pos;

    /// <summary>
    /// Not read from the record; it stays false until set through IsInCareer.
    /// </summary>
    bool m_IsInCareer;
    public bool IsInCareer
    {
      get { return m_IsInCareer; }
      set { m_IsInCareer = value; }
    }

    public CareerSponsor(Record r)
      : base(r)
    {
      m_sponsorid = r.KeyField[0];
      m_pergame = r.FloatField[0];
      m_winbonus = r.FloatField[1];
      m_loyaltybonus = r.FloatField[2];
      m_extrabonus = r.FloatField[3];
      m_leaguebonus = r.FloatField[4];
      m_domcupbonus = r.FloatField[5];
      m_eurobonus = r.FloatField[6];
      m_weeksbonuspayout = r.FloatField[7];
      m_weeksgamepayout = r.FloatField[8];
      m_loyaltycondition = r.IntField[0];
      m_extracondition = r.IntField[1];
      m_leaguecondition = r.IntField[2];
      m_domcupcondition = r.IntField[3];
      m_eurocondition = r.IntField[4];
      m_loyaltymet = r.IntField[5];
      m_extramet = r.IntField[6];
      m_leaguemet = r.IntField[7];
      m_domcupmet = r.IntField[8];
      m_eurocupmet = r.IntField[9];
      m_waschampion = r.IntField[10];
      m_waspromoted = r.IntField[11];
      m_isinecc = r.IntField[12];
      m_isinefa = r.IntField[13];
      m_prev_league_pos = r.IntField[14];
    }
  }
}
