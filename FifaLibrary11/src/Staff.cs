/*
 * Identifies a staff picture by type and index and reads, writes or deletes it as a big file under
 * data/gui/assets/staff/. StaffId packs the two as type*100 + index, so the index must stay in
 * 0..99. The constructor and the property setter unpack it, and every file name is the type prefix
 * followed by the index.
 */
using System.Drawing;

namespace FifaLibrary11
{
    public class Staff : IdObject
    {
        public enum EStaffType { Manager, StrikerCoach, MidfielderCoach, DefenceCoach, GoalkeeperCoach, Negotiator, Scout, FitnessCoach, StadiumManager };
        public EStaffType m_StaffType;
        public int m_StaffIndex;

        public int StaffId
        {
            get { return ((int)m_StaffType) * 100 + m_StaffIndex; }
            // The setter unpacks by division: 603 gives type 6 (Scout) and index 3.
            set { m_StaffType = (EStaffType)(value / 100); m_StaffIndex = value - ((int)m_StaffType) * 100; }
        }

        public Staff(int staffId) : base(staffId)
        {
            StaffId = staffId;
        }

        /// Restituisce il prefisso dello staff: manager = "m"
        /// Ordine: Manager, Striker Coach, Midfield Coach, Defence Coach, Gk Coach, Negotiator, Scout, Fitness, Stadium Manager
        private string GetStaffPrefix()
        {
            string s = null;
            switch (m_StaffType)
            {
                case EStaffType.Manager: s = "m"; break;
                case EStaffType.StrikerCoach: s = "sc"; break;
                case EStaffType.MidfielderCoach: s = "mc"; break;
                case EStaffType.DefenceCoach: s = "dc"; break;
                case EStaffType.GoalkeeperCoach: s = "gc"; break;
                case EStaffType.Negotiator: s = "fd"; break;
                case EStaffType.Scout: s = "ss"; break;
                case EStaffType.FitnessCoach: s = "fc"; break;
                case EStaffType.StadiumManager: s = "ms"; break;
            }
            // Type values outside the enum leave the prefix null.
            return s;
        }
        private string GetStaffBaseName()
        {
            // Scout with index 3 gives ss3, which GetStaffBigFileName turns into
            // data/gui/assets/staff/ss3.big.
            return GetStaffPrefix() + m_StaffIndex.ToString();

        }
        private string GetStaffBigFileName()
        {
            string name = GetStaffBaseName();
            return "data/gui/assets/staff/" + name + ".big";
        }

        public Bitmap GetStaffPicture()
        {
            string name = GetStaffBaseName();
            if (name == null) return null;
            string filename = "data/gui/assets/staff/" + name + ".big";
            return FifaEnvironment.GetBmpFromGui(filename);
        }
        public bool SetStaffPicture(Bitmap bitmap)
        {
            // Passes the prefix with '#' and the index separately; GetStaffBaseName puts the index
            // where '#' sits.
            return FifaEnvironment.ImportBmpIntoGui(GetStaffPrefix() + "#", m_StaffIndex, bitmap, "data/gui/assets/staff/");
        }
        public bool SetStaffPicture(Fsh fsh)
        {
            return FifaEnvironment.ImportFshIntoGui(GetStaffPrefix() + "#", m_StaffIndex, fsh, "data/gui/assets/staff/");
        }
        public bool DeleteStaffPicture()
        {
            // Deletes the same big file that GetStaffPicture reads.
            string name = GetStaffBigFileName();
            return FifaEnvironment.DeleteFileFromGui(name);
        }

    }
}
