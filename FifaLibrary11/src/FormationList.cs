using System;

namespace FifaLibrary11
{
    public class FormationList : IdArrayList
    {
        public FormationList(Type type) : base(type) { }

        public FormationList(DbFile fifaDbFile) : base(typeof(Formation))
        {
            Load(fifaDbFile);
        }

        public void Load(DbFile fifaDbFile)
        {
            // Formation ids span the limits of column 0 (the formation) of the teamwrite table.
            TableDescriptor td = fifaDbFile.Table[TI.teamwrite].TableDescriptor;
            MinId = td.MinValues[0];
            MaxId = td.MaxValues[0];
            Clear();
            Table t = fifaDbFile.Table[TI.formations];
            for (int i = 0; i < t.NRecords; i++)
                InsertId(new Formation(t.Records[i]));
        }

        public void LinkRoles(RoleList roleList)
        {
            foreach (Formation formation in this)
                formation.LinkRoles(roleList);
        }

        /// <summary>The table is resized to the list and written in list order.</summary>
        public void Save(DbFile fifaDbFile)
        {
            Table t = fifaDbFile.Table[TI.formations];
            t.ResizeRecords(Count);
            int i = 0;
            foreach (Formation formation in this)
                formation.Save(t.Records[i++]);
        }
    }
}
