/*
 * Reads and writes one record of a career table whose layout is shared with a base database table.
 * The database record with the same keys supplies the string text. Load and Save walk the key,
 * float, string and int fields in that order, then jump to the next record by the descriptor's
 * record size. String pointers with a non-zero high byte point into the career table's own string
 * area. Other pointers are checked against the matching database record, and m_RecoverableState
 * records whether a mismatch can be repaired by Recover, which copies that record's strings.
 */
using System.IO;

namespace FifaLibrary11
{
    public class CareerRecord : Record
    {
        private Table m_DbTable;
        private CareerTable m_CareerTable;
        /// <summary>
        /// Database record with the same keys, found in LoadStringFields; Recover and UpdateStrings
        /// copy from it.
        /// </summary>
        private Record m_AliasRecord;
        /// <summary>
        /// High-byte tag of the last local string pointer read; zero means Save writes the pointers
        /// back unchanged.
        /// </summary>
        private int m_LocalStringId;
        private RecoverableState m_RecoverableState = new RecoverableState(RecoverableState.Values.Correct);

        public Table DbTable
        {
            get { return m_DbTable; }
            set { m_DbTable = value; }
        }

        public CareerTable CareerTable
        {
            get { return m_CareerTable; }
            set { m_CareerTable = value; }
        }

        public int LocalStringId
        {
            get { return m_LocalStringId; }
        }

        public RecoverableState RecoverableState
        {
            get { return m_RecoverableState; }            
        }

        public CareerRecord(Table dbTable, CareerTable careerTable) : base(dbTable.TableDescriptor)
        {
            m_DbTable = dbTable;
            m_CareerTable = careerTable;
        }

        public bool Load(BinaryReader r)
        {
            bool result;
            long saveBasePos = r.BaseStream.Position;

            // The record's end is fixed before reading, so the stream lands on the next record
            // whatever the field readers consumed.
            saveBasePos += TableDescriptor.RecordSize;
            // Keys must be read first because LoadStringFields looks up the database record by
            // them.
            LoadKeyFields(r);
            LoadFloatFields(r);
            LoadStringFields(r);
            // The return value comes from LoadIntFields; string problems are reported through
            // RecoverableState.
            result = LoadIntFields(r);

            r.BaseStream.Position = saveBasePos;

            return result;
        }

        public int Save(BinaryWriter w, int stringOffset)
        {
            long saveBasePos = w.BaseStream.Position;

            saveBasePos += m_DbTable.TableDescriptor.RecordSize;
            SaveKeyFields(w);
            SaveFloatFields(w);
            if (m_DbTable.TableDescriptor.NStringFields > 0)
            {
                // No local tag: the pointers loaded earlier are written as they were.
                if (m_LocalStringId == 0)
                {
                    for (int i = 0; i < m_DbTable.TableDescriptor.NStringFields; i++)
                    {
                        w.Write(PtrToStringField[i]);
                    }
                }
                else
                {
                    for (int i = 0; i < m_DbTable.TableDescriptor.NStringFields; i++)
                    {
                        // The pointer is the tag plus the offset from the string base. With
                        // StringBasePointer 1000, stringOffset 1200 and tag 0x01000000, it becomes
                        // 0x010000C8. The value WriteString returns is used as the next string's
                        // offset.
                        PtrToStringField[i] = stringOffset - m_CareerTable.StringBasePointer + m_LocalStringId;
                        stringOffset = FifaUtil.WriteString(w, stringOffset, StringField[i]);
                    }
                    // All pointers are computed by the first loop, then written to the record in
                    // field order.
                    for (int i = 0; i < m_DbTable.TableDescriptor.NStringFields; i++)
                    {
                        w.Write(PtrToStringField[i]);           
                    }
                }                
            }            
            SaveIntFields(w);

            w.BaseStream.Position = saveBasePos; 

            // The caller passes this back as stringOffset for the next record.
            return stringOffset;
        }

        private bool LoadStringFields(BinaryReader r)
        {
            bool result = true;
            if (TableDescriptor.NStringFields > 0)
            {
                m_AliasRecord = m_DbTable.SearchByKeys(this);
                for (int i = 0; i < TableDescriptor.NStringFields; i++)
                {
                    PtrToStringField[i] = r.ReadInt32();
                    // The tag of any local field is kept in m_LocalStringId, and Save then stores
                    // every string field of the record locally.
                    int localStringId = (int)(PtrToStringField[i] & 0xff000000);

                    if (localStringId != 0)
                    {                      
                        m_LocalStringId = localStringId;
                        // The low 24 bits are an offset from the string base: 0x01000010 with base
                        // 5000 reads at 5016.
                        int stringPointer = (PtrToStringField[i] & 0x00ffffff) + m_CareerTable.StringBasePointer;
                        StringField[i] = FifaUtil.ReadString(r, stringPointer);                        
                    }
                    else 
                    {                      
                        if (m_AliasRecord != null)
                        {
                            // A pointer that differs from the reference record cannot be resolved,
                            // so the text is blanked and the record is marked fixable by copying
                            // the reference pointers; a later matching field keeps that mark.
                            if (PtrToStringField[i] != m_AliasRecord.PtrToStringField[i])
                            {
                                m_RecoverableState.value = RecoverableState.Values.Recoverable;
                                StringField[i] = string.Empty;
                            }
                            else
                            {
                                m_RecoverableState.CombineWith(RecoverableState.Values.Correct);
                                StringField[i] = m_AliasRecord.StringField[i];
                            }
                        }
                        else
                        {
                            // No database record has these keys, so the pointer cannot be checked
                            // and the text is left empty.
                            result = false;
                            m_RecoverableState.value = RecoverableState.Values.NotRecoverable;
                            StringField[i] = string.Empty;
                        }
                    }
                }
            }
            return result;
        }

        public void Recover()
        {            
            // Runs only when the state allows it; every string field then takes the database
            // record's pointer and text.
            if (m_RecoverableState.CanRecover())
            {
                for (int i = 0; i < TableDescriptor.NStringFields; i++)
                {
                    PtrToStringField[i] = m_AliasRecord.PtrToStringField[i];
                    StringField[i] = m_AliasRecord.StringField[i];
                }
                m_RecoverableState.value = RecoverableState.Values.Correct;
            }
        }

        public void UpdateStrings()
        {          
            // Copies unconditionally, so it expects m_AliasRecord to have been found by
            // LoadStringFields.
            for (int i = 0; i < TableDescriptor.NStringFields; i++)
            {
                PtrToStringField[i] = m_AliasRecord.PtrToStringField[i];
                StringField[i] = m_AliasRecord.StringField[i];
            }                  
        }
    }
}
