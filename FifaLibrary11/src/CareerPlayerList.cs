using System;

namespace FifaLibrary11
{
    /// <summary>
    /// The players of a career (its players table), as CareerPlayers.
    /// </summary>
    public class CareerPlayerList : PlayerList
    {
        public CareerPlayerList(CareerFile careerFile) : base(typeof(CareerPlayer))
        {
            Load(careerFile);
        }

        /// <summary>Player ids span the limits of the captain column (int 2) of teamwrite, as in PlayerList.</summary>
        public void Load(CareerFile careerFile)
        {
            TableDescriptor td = careerFile.CareerTables[CTI.teamwrite].TableDescriptor;
            MinId = td.MinValues[2];
            MaxId = td.MaxValues[2];
            Table t = careerFile.CareerTables[CTI.players];
            Clear();
            for (int i = 0; i < t.NRecords; i++)
                InsertId(new CareerPlayer(t.Records[i]));
        }

        /// <summary>fifa.db keeps its own players: only the career's players table is written.</summary>
        public void Save(DbFile fifaDbFile, CareerFile careerFile)
        {
            Table t = careerFile.CareerTables[CTI.players];
            t.ResizeRecords(Count);
            int i = 0;
            foreach (CareerPlayer player in this)
                player.SaveCareerPlayer(t.Records[i++]);
        }
    }
}
