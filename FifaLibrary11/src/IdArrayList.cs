using System;
using System.Collections;

namespace FifaLibrary11
{
    /// <summary>
    /// A list of IdObject kept sorted by Id, with ids allowed in MinId..MaxId.
    /// </summary>
    public class IdArrayList : ArrayList
    {
        private Type m_Type;
        private int m_MinId = 0;
        private int m_MaxId = int.MaxValue - 1;

        public int MinId
        {
            get { return m_MinId; }
            set { m_MinId = value; }
        }

        public int MaxId
        {
            get { return m_MaxId; }
            set { m_MaxId = value; }
        }

        public IdArrayList(Type type)
        {
            m_Type = type;
        }

        #region Search
        public IdObject SearchId(int id)
        {
            int index = IndexOfId(id);
            return index >= 0 ? (IdObject)this[index] : null;
        }

        public IdObject SearchId(IdObject obj)
        {
            if (obj == null)
                return null;
            return SearchId(obj.Id);
        }

        private int IndexOfId(int id)
        {
            for (int i = 0; i < Count; i++)
            {
                IdObject obj = this[i] as IdObject;
                if (obj != null && obj.Id == id)
                    return i;
            }
            return -1;
        }
        #endregion

        #region Insert, Remove
        /// <summary>Inserts obj before the first element with a greater Id.</summary>
        public void InsertId(IdObject obj)
        {
            if (IndexOfId(obj.Id) >= 0)
                return;
            int i = 0;
            while (i < Count && ((IdObject)this[i]).Id <= obj.Id)
                i++;
            Insert(i, obj);
        }

        public void RemoveId(IdObject obj)
        {
            int index = IndexOfId(obj.Id);
            if (index >= 0)
                RemoveAt(index);
        }
        #endregion

        #region New Id
        /// <summary>The lowest id in MinId..MaxId that no element has, or -1 when all are taken.</summary>
        public virtual int GetNewId()
        {
            // At most Count ids are taken, so a free one shows up within Count + 1 tries.
            for (long id = m_MinId; id <= m_MaxId && id <= (long)m_MinId + Count; id++)
            {
                if (IndexOfId((int)id) < 0)
                    return (int)id;
            }
            return -1;
        }

        /// <summary>Creates an element of the list's type with a new id and inserts it; null when no id is free.</summary>
        public IdObject CreateNewId()
        {
            int newId = GetNewId();
            if (newId < 0)
                return null;
            IdObject obj = (IdObject)Activator.CreateInstance(m_Type, new object[] { newId });
            InsertId(obj);
            return obj;
        }
        #endregion

        public virtual IdArrayList Filter(IdObject filter)
        {
            return this;
        }
    }
}
