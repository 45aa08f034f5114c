/*
 * Keeps the Player objects of the players table, indexed by id. Loading first takes the allowed id
 * range from the limits of the captain column of teamwrite and then rebuilds the list from the
 * players records. Save rewrites that table in list order.
 */
using System;
using System.Collections;

namespace FifaLibrary11
{
    public class PlayerList : IdArrayList
    {
        public PlayerList(Type type) : base(type) { }

        public PlayerList(DbFile fifaDbFile) : base(typeof(Player)) { Load(fifaDbFile); }

        /// <summary>
        /// Player ids span the limits of the captain column (int 2) of teamwrite.
        /// </summary>
        public void Load(DbFile fifaDbFile)
        {
            // The id range is set before any record is inserted.
            TableDescriptor td = fifaDbFile.Table[TI.teamwrite].TableDescriptor;
            MinId = td.MinValues[2];
            MaxId = td.MaxValues[2];
            Load(fifaDbFile.Table[TI.players]);
        }

        public void Load(Table t)
        {
            // Clearing first lets Load run again without duplicating players.
            Clear();
            for (int i = 0; i < t.NRecords; i++)
                InsertId(new Player(t.Records[i]));
        }

        public void Save(DbFile fifaDbFile)
        {
            Table t = fifaDbFile.Table[TI.players];
            // The table is resized to the player count, and record i receives the i-th player in
            // enumeration order.
            t.ResizeRecords(Count);
            int i = 0;
            foreach (Player player in this)
                player.SavePlayer(t.Records[i++]);
        }

        public void LinkShoes(ShoesList shoesList)
        {
            foreach (Player player in this)
                player.LinkShoes(shoesList);
        }

        ///<summary> Find the players with a specific face whose face texture misses in the zdata </summary>
        public ArrayList FindMissedFiles()
        {
            ArrayList al = new ArrayList();
            // Without a loaded archive nothing can be checked, so an empty list is returned.
            if (FifaEnvironment.FatFile == null) return al;
            foreach (Player p in this)
            {
                // Only players flagged with a specific face are checked, and each entry ends with
                // a line break so the entries can be joined into one message.
                if (p.m_specificface && !FifaEnvironment.FatFile.IsArchivedFilePresent(p.FaceTextureFileName()))
                    al.Add("Face of player " + p.m_surname + "\r\n");
            }
            return al;
        }
    }
}
