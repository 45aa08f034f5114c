using System.Drawing;

namespace FifaLibrary11
{
    /// <summary>
    /// One fieldpositionboundingboxes record: key 0 the role id, ints 0..3 the bounding box of the
    /// role on the pitch (left, top, right, bottom).
    /// </summary>
    public class Role : IdObject
    {
        public int m_left;
        public int m_top;
        public int m_right;
        public int m_bottom;

        public Role(Record r) : base(r.KeyField[0])
        {
            m_left = r.GetAndCheckIntField(0);
            m_top = r.GetAndCheckIntField(1);
            m_right = r.GetAndCheckIntField(2);
            m_bottom = r.GetAndCheckIntField(3);
        }

        public ERole RoleId
        {
            get { return (ERole)Id; }
        }

        public Point GetCenter()
        {
            return new Point((m_left + m_right) / 2, (m_top + m_bottom) / 2);
        }

        public void Save(Record r)
        {
            r.KeyField[0] = Id;
            r.IntField[0] = m_left;
            r.IntField[1] = m_top;
            r.IntField[2] = m_right;
            r.IntField[3] = m_bottom;
        }
    }
}
