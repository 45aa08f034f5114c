using System.Collections;

namespace FifaLibrary11
{
    /// <summary>
    /// The finalstadiums table: the stadium of the final of each tournament, by asset id.
    /// </summary>
    public class FinalStadiums
    {
        private Hashtable m_StadiumByAsset = new Hashtable();

        public FinalStadiums()
        {
        }

        public void FillFromFinalstadiums(Table finalstadiumTable)
        {
            m_StadiumByAsset.Clear();
            if (finalstadiumTable == null || finalstadiumTable.Records == null)
                return;
            for (int i = 0; i < finalstadiumTable.NRecords; i++)
            {
                Record r = finalstadiumTable.Records[i];
                m_StadiumByAsset[r.KeyField[0]] = r.GetAndCheckIntField(0);
            }
        }

        /// <summary>The final stadium id of the asset, or 0 when none.</summary>
        public int GetFinalStadium(int assetId)
        {
            object stadiumId = m_StadiumByAsset[assetId];
            return (stadiumId != null) ? (int)stadiumId : 0;
        }
    }
}
