using System.Collections.Generic;

namespace FifaLibrary11
{
    /// <summary>
    /// The strings of the language database, by string id. A team string has the id
    /// 1000000000 + type * 10000000 + teamId, a tournament string 1500000000 + type * 10000000 +
    /// assetId; sponsor names and descriptions use their own string ids. A missing string is null.
    /// </summary>
    public class Language
    {
        public enum ETeamStringType
        {
            Full = 0,
            Short = 1,
            Medium = 2,
            Abbreviation = 3
        }

        public enum ETournamentStringType
        {
            Short = 0,
            Long = 1,
            Country = 2
        }

        private const int c_TeamStringBase = 1000000000;
        private const int c_TournamentStringBase = 1500000000;
        private const int c_StringTypeStep = 10000000;

        private SortedDictionary<int, string> m_Strings = new SortedDictionary<int, string>();

        /// <summary>Reads the language table: KeyField[0] is the string id, StringField[0] the text.</summary>
        public Language(Table langTable)
        {
            foreach (Record r in langTable.Records)
                m_Strings[r.KeyField[0]] = r.StringField[0];
        }

        #region Strings
        public string GetString(int id)
        {
            string s;
            return m_Strings.TryGetValue(id, out s) ? s : null;
        }

        private void SetString(int id, string s)
        {
            m_Strings[id] = s;
        }

        private void RemoveString(int id)
        {
            m_Strings.Remove(id);
        }
        #endregion

        #region Team strings
        public string GetTeamString(int teamId, int type)
        {
            return GetString(c_TeamStringBase + type * c_StringTypeStep + teamId);
        }

        public string GetTeamString(int teamId, ETeamStringType type)
        {
            return GetTeamString(teamId, (int)type);
        }

        public void SetTeamString(int teamId, int type, string s)
        {
            SetString(c_TeamStringBase + type * c_StringTypeStep + teamId, s);
        }

        public void RemoveTeamString(int teamId, int type)
        {
            RemoveString(c_TeamStringBase + type * c_StringTypeStep + teamId);
        }
        #endregion

        #region Tournament strings
        public string GetTournamentString(int assetId, ETournamentStringType type)
        {
            return GetString(c_TournamentStringBase + (int)type * c_StringTypeStep + assetId);
        }

        public void SetTournamentString(int assetId, ETournamentStringType type, string s)
        {
            SetString(c_TournamentStringBase + (int)type * c_StringTypeStep + assetId, s);
        }

        public void RemoveTournamentString(int assetId, ETournamentStringType type)
        {
            RemoveString(c_TournamentStringBase + (int)type * c_StringTypeStep + assetId);
        }
        #endregion

        #region Sponsor strings
        public string GetSponsorName(int id)
        {
            return GetString(id);
        }

        public string GetSponsorDescription(int id)
        {
            return GetString(id);
        }

        public void SetSponsorName(int id, string s)
        {
            SetString(id, s);
        }

        public void SetSponsorDescription(int id, string s)
        {
            SetString(id, s);
        }
        #endregion

        /// <summary>Writes every string back into the language table, in id order, resizing it.</summary>
        public void Save(Table langTable)
        {
            langTable.ResizeRecords(m_Strings.Count);
            int i = 0;
            foreach (KeyValuePair<int, string> pair in m_Strings)
            {
                Record r = langTable.Records[i++];
                r.KeyField[0] = pair.Key;
                r.StringField[0] = pair.Value;
            }
        }
    }
}
