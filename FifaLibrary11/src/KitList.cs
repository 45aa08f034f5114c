/*
 * Keeps Kit or CareerKit objects as an id list and moves them between the teamkits table and
 * memory. KitList reads the team id range from the teams table, scales it by ten to get the kit id
 * range, and builds one Kit per row. CareerKitList loads the same rows as CareerKit objects, then
 * lets rows from the career file replace or add kits with matching ids. Save writes the list back
 * in list order.
 */
using System;
using System.Data.Odbc;

namespace FifaLibrary11
{
	public class KitList : IdArrayList 
	{
        public KitList() : base(typeof(Kit)) { }

        public KitList(Type type) : base(type)  {  }

        public KitList(DbFile fifaDbFile) : base(typeof(Kit)) { Load(fifaDbFile); }

        public void Load(DbFile fifaDbFile)
        {
            // Team ids bound kit ids: MinValues[0] of 100 and MaxValues[0] of 200 give a kit range
            // of 1000 to 2000.
            Table t = fifaDbFile.Table[TI.teams];
            int minTeamId = t.TableDescriptor.MinValues[0];
            int maxTeamId = t.TableDescriptor.MaxValues[0];
            t = fifaDbFile.Table[TI.teamkits];
            Load(t, minTeamId*10, maxTeamId*10);
        }

        public void Load(Table t, int minId, int maxId)
        {
            MinId = minId;
            MaxId = maxId;
            Clear();
            for (int i = 0; i < t.NRecords; i++)
            {
                Kit kit = new Kit(t.Records[i]);
                Add(kit);
            }
            // Teams 6004 through 6014 always get a type-5 kit, built with InitNewKit defaults when
            // the table has none.
            for (int teamid = 6004; teamid <= 6014; teamid++)
            {
                if (SearchId(teamid*10+5) == null)
                {
                    Kit kit = new Kit(teamid*10+5);
                    InsertId(kit);
                }
            }
        }

        public void Save(DbFile fifaDbFile)
        {
            Table t = fifaDbFile.Table[TI.teamkits];
            // Sizes the table to the list first, so each kit has a record slot at its list
            // position.
            t.ResizeRecords(Count);
            int i = 0;
            foreach (Kit k in this)
            {
                Record r = t.Records[i];
                k.SaveKit(r);
                i++;
            }
        }

        public bool IsJerseyFontUsed(int jerseyFontId)
        {
            foreach (Kit kit in this)
            {
                // Linear scan that returns true as soon as any kit uses the id.
                if (kit.m_jerseynumbercolorid == jerseyFontId) return true;
            }
            return false;
        }

        public bool IsShortsFontUsed(int shortsFontId)
        {
            foreach (Kit kit in this)
            {
                if (kit.m_shortsnumbercolorid == shortsFontId) return true;
            }
            return false;
        }

        public bool IsKitUsed(int teamId, int kitType)
        {
            int kitId = Kit.KitId(teamId, kitType);
            return (SearchId(kitId) != null);
        }

        public Kit GetKit(int teamId, int kitType)
        {
            int kitId = Kit.KitId(teamId, kitType);
            return (Kit) this.SearchId(kitId);
        }
	}
    #region CareerKit
    public class CareerKit: Kit
    {
        private bool m_IsInCareer;
        public bool IsInCareer
        {
            get { return m_IsInCareer; }
            set { m_IsInCareer = value; }
        }

        public CareerKit(Record r): base(r) {   }
    }
    
    public class CareerKitList: KitList
    {
        public CareerKitList(CareerFile careerFile): base(typeof(CareerKit)) { Load(careerFile); }

        public void Load(CareerFile careerFile)
        {
            //first copy the data from fifafile
            {
                Table t = careerFile.FifaDbFile.Table[TI.teams];
                int minTeamId = t.TableDescriptor.MinValues[0];
                int maxTeamId = t.TableDescriptor.MaxValues[0];
                t = careerFile.FifaDbFile.Table[TI.teamkits];
                Load(t, minTeamId*10, maxTeamId*10);
            }

            //then load from the career file
            if (careerFile.CareerTables[CTI.teamkits].CareerRecords != null)
            {
                // Each career row replaces the loaded kit with the same id, or is added if there
                // is none. IsInCareer marks the kits that came from the career file.
                foreach (CareerRecord careerRecord in careerFile.CareerTables[CTI.teamkits].CareerRecords)
                {
                    CareerKit careerKit = new CareerKit(careerRecord);
                    careerKit.IsInCareer = true;
                    // The cast holds because this class's own Load(Table, ...) hides the base one
                    // and fills the list with CareerKit objects. That overload also skips the
                    // type-5 defaults.
                    CareerKit oldKit = (CareerKit)this.SearchId(careerKit);
                    if (oldKit != null)
                    {
                        this.RemoveId(oldKit);
                    }
                    this.InsertId(careerKit);
                }
            }
        }

        public void Load(Table t, int minId, int maxId)
        {
            MinId = minId;
            MaxId = maxId;
            Clear();
            for (int i = 0; i < t.NRecords; i++)
            {
                CareerKit kit = new CareerKit(t.Records[i]);
                Add(kit);
            }
        }
    }
 #endregion
}
