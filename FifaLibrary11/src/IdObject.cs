namespace FifaLibrary11
{
    /// <summary>
    /// Base of the objects that a list keeps by their numeric Id.
    /// </summary>
    public class IdObject
    {
        private int m_Id;

        public int Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        public IdObject()
        {
            m_Id = 0;
        }

        public IdObject(int id)
        {
            m_Id = id;
        }

        /// <summary>A member-wise copy that takes newId as its Id.</summary>
        public virtual IdObject Clone(int newId)
        {
            IdObject clone = (IdObject)this.MemberwiseClone();
            clone.m_Id = newId;
            return clone;
        }

        /// <summary>Deletes the files of the object; the base has none and returns false.</summary>
        public virtual bool Delete()
        {
            return false;
        }
    }
}
