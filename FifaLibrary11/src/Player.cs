/*
 * Maps one players record to named fields and back, and rates the player from those fields. The
 * constructor runs Load, which clamps every int it reads into the table's limits, while SavePlayer
 * writes the same fields to the same slots without clamping. GetAttributes and SetAttributes move
 * the 22 skill values between the fields and a single array in record order, and the rating
 * methods work from that array or from the fields directly. LinkShoes resolves m_Shoes from
 * m_shoetypecode once a shoes list exists, and PlayFor/NotPlayFor keep the list of teams the
 * player belongs to.
 */
using System;
using System.Collections;

namespace FifaLibrary11
{
    /// <summary>
    /// One players record: key 0 the player id, strings 0..1 first name and surname, ints 0..21 the
    /// skill attributes (0..99), int 22 the shoe type, int 23 the flag of a specific face.
    /// </summary>
    public class Player : IdObject
    {
        #region Fields
        public string m_firstname;
        public string m_surname;
        // goalkeeping
        public int m_gkdiving;
        public int m_gkhandling;
        public int m_gkkicking;
        public int m_gkpositioning;
        public int m_gkreflexes;
        // defence
        public int m_marking;
        public int m_standingtackle;
        public int m_slidingtackle;
        public int m_headingaccuracy;
        // passing and ball skills
        public int m_shortpassing;
        public int m_longpassing;
        public int m_vision;
        public int m_crossing;
        public int m_ballcontrol;
        public int m_dribbling;
        // shooting
        public int m_finishing;
        public int m_shotpower;
        public int m_longshots;
        public int m_freekicks;
        // physique
        public int m_acceleration;
        public int m_sprintspeed;
        public int m_stamina;
        // zdata
        public int m_shoetypecode;
        public bool m_specificface;
        /// <summary>
        /// Filled only by LinkShoes from m_shoetypecode; it stays null until then, and a null list
        /// leaves it unchanged.
        /// </summary>
        public Shoes m_Shoes;
        // the teams the player plays for (a club, a national team)
        public ArrayList m_Teams = new ArrayList();
        #endregion

        /// <summary>
        /// The skill attributes are ints 0..21, so the shoe and face fields follow right after them
        /// and c_ShoeField equals c_NAttributes.
        /// </summary>
        private const int c_NAttributes = 22;
        private const int c_ShoeField = 22;
        private const int c_FaceField = 23;

        public Player(Record r) : base(r.KeyField[0])
        {
            Load(r);
        }

        public void Load(Record r)
        {
            m_firstname = r.StringField[0];
            m_surname = r.StringField[1];
            // Each value is clamped into the column's MinValues..MaxValues before it is kept, so
            // an out-of-range value on disk is corrected on load: a stored 120 in a column whose
            // maximum is 99 becomes 99.
            int[] a = new int[c_NAttributes];
            for (int i = 0; i < c_NAttributes; i++) a[i] = r.GetAndCheckIntField(i);
            SetAttributes(a);
            m_shoetypecode = r.GetAndCheckIntField(c_ShoeField);
            // Any nonzero value counts as a specific face; SavePlayer writes it back as exactly 1
            // or 0.
            m_specificface = (r.GetAndCheckIntField(c_FaceField) != 0);
        }

        public void SavePlayer(Record r)
        {
            r.KeyField[0] = Id;
            r.StringField[0] = m_firstname;
            r.StringField[1] = m_surname;
            int[] a = GetAttributes();
            // Values go back unclamped, so a field set outside the table's limits is written as is
            // and only clamped again on the next load.
            for (int i = 0; i < c_NAttributes; i++) r.IntField[i] = a[i];
            r.IntField[c_ShoeField] = m_shoetypecode;
            r.IntField[c_FaceField] = m_specificface ? 1 : 0;
        }

        /// <summary>The skill attributes in record order.</summary>
        private int[] GetAttributes()
        {
            // This order must match the indices in SetAttributes and the record's ints 0..21;
            // reordering one side alone would shift every attribute between load and save.
            return new int[] { m_gkdiving, m_gkhandling, m_gkkicking, m_gkpositioning, m_gkreflexes,
                m_marking, m_standingtackle, m_slidingtackle, m_headingaccuracy,
                m_shortpassing, m_longpassing, m_vision, m_crossing, m_ballcontrol, m_dribbling,
                m_finishing, m_shotpower, m_longshots, m_freekicks,
                m_acceleration, m_sprintspeed, m_stamina };
        }

        private void SetAttributes(int[] a)
        {
            m_gkdiving = a[0]; m_gkhandling = a[1]; m_gkkicking = a[2]; m_gkpositioning = a[3]; m_gkreflexes = a[4];
            m_marking = a[5]; m_standingtackle = a[6]; m_slidingtackle = a[7]; m_headingaccuracy = a[8];
            m_shortpassing = a[9]; m_longpassing = a[10]; m_vision = a[11]; m_crossing = a[12]; m_ballcontrol = a[13]; m_dribbling = a[14];
            m_finishing = a[15]; m_shotpower = a[16]; m_longshots = a[17]; m_freekicks = a[18];
            m_acceleration = a[19]; m_sprintspeed = a[20]; m_stamina = a[21];
        }

        public override string ToString()
        {
            // A null or empty first name gives the surname alone with no leading space, and a null
            // surname then gives an empty string.
            if (m_firstname == null || m_firstname == string.Empty) return m_surname ?? string.Empty;
            return m_firstname + " " + m_surname;
        }

        #region Teams
        public void PlayFor(Team team)
        {
            // Null is ignored and a team already in the list is not added twice, so each team
            // appears at most once.
            if (team != null && !m_Teams.Contains(team)) m_Teams.Add(team);
        }

        public void NotPlayFor(Team team)
        {
            m_Teams.Remove(team);
        }
        #endregion

        #region Rating
        /// <summary>The mean of the player's n highest skill attributes.</summary>
        public int ComputeMeanAttributes(int n)
        {
            // GetAttributes builds a new array, so sorting it ascending leaves the fields
            // untouched and the highest values end up at the end.
            int[] a = GetAttributes();
            Array.Sort(a);
            // n is capped at 22, and n of 0 or less returns 0 before the division by n.
            if (n > a.Length) n = a.Length;
            if (n <= 0) return 0;
            int sum = 0;
            // Sums the last n entries, the highest ones; with n = 3 and top values 90, 85, 80 the
            // sum is 255 and the result 85, with integer division truncating any remainder.
            for (int i = 0; i < n; i++) sum += a[a.Length - 1 - i];
            return sum / n;
        }

        /// <summary>How well the player plays in a role: the mean of the attributes that role needs.</summary>
        public int GetRolePerformance(ERole role)
        {
            // Every listed role averages five attributes with integer division: a goalkeeper with
            // 80, 70, 60, 75 and 90 scores 375 / 5 = 75.
            switch (role)
            {
                case ERole.Goalkeeper:
                    return (m_gkdiving + m_gkhandling + m_gkkicking + m_gkpositioning + m_gkreflexes) / 5;
                case ERole.Sweeper:
                case ERole.RightCentralBack:
                case ERole.CentralBack:
                case ERole.LeftCentralBack:
                    return (m_marking + m_standingtackle + m_slidingtackle + m_headingaccuracy + m_stamina) / 5;
                case ERole.RightWingBack:
                case ERole.RightBack:
                case ERole.LeftBack:
                case ERole.LeftWingBack:
                    return (m_marking + m_standingtackle + m_slidingtackle + m_crossing + m_sprintspeed) / 5;
                case ERole.RightDefensiveMidfielder:
                case ERole.CentralDefensiveMidfielder:
                case ERole.LeftDefensiveMidfielder:
                    return (m_marking + m_standingtackle + m_shortpassing + m_longpassing + m_stamina) / 5;
                case ERole.RightMidfielder:
                case ERole.LeftMidfielder:
                    return (m_crossing + m_dribbling + m_sprintspeed + m_shortpassing + m_stamina) / 5;
                case ERole.RightCentralMidfielder:
                case ERole.CentralMidfielder:
                case ERole.LeftCentralMidfielder:
                    return (m_shortpassing + m_longpassing + m_vision + m_ballcontrol + m_stamina) / 5;
                case ERole.RightAttackingMidfielder:
                case ERole.CentralAttackingMidfielder:
                case ERole.LeftAttackingMidfielder:
                    return (m_vision + m_shortpassing + m_dribbling + m_ballcontrol + m_longshots) / 5;
                case ERole.RightForward:
                case ERole.LeftForward:
                case ERole.RightWing:
                case ERole.LeftWing:
                    return (m_crossing + m_dribbling + m_sprintspeed + m_acceleration + m_finishing) / 5;
                case ERole.CentralForward:
                case ERole.RightStriker:
                case ERole.Striker:
                case ERole.LeftStriker:
                    return (m_finishing + m_shotpower + m_headingaccuracy + m_acceleration + m_ballcontrol) / 5;
                default:
                    // Any role not listed above is rated as the mean of all 22 attributes.
                    return ComputeMeanAttributes(c_NAttributes);
            }
        }

        /// <summary>The role among the first nRoles where the player performs best (the first one on a tie).</summary>
        public ERole ChooseRole(ERole[] roles, int nRoles)
        {
            // Starting below any score of 0 or more makes the first examined role win at once; the
            // strict > below keeps the earlier role on a tie, and roles[0] is returned when nRoles
            // is 0.
            ERole best = roles[0];
            int bestPerformance = -1;
            for (int i = 0; i < nRoles; i++)
            {
                int performance = GetRolePerformance(roles[i]);
                if (performance > bestPerformance)
                {
                    bestPerformance = performance;
                    best = roles[i];
                }
            }
            return best;
        }

        /// <summary>The performance in the player's best role.</summary>
        public int GetBestPerformance()
        {
            int best = 0;
            // Walks every ERole value numbered from Goalkeeper to LeftWing, so it depends on those
            // enum values being contiguous in that order; it returns 0 when no role scores above
            // 0.
            for (int role = (int)ERole.Goalkeeper; role <= (int)ERole.LeftWing; role++)
            {
                int performance = GetRolePerformance((ERole)role);
                if (performance > best) best = performance;
            }
            return best;
        }
        #endregion

        #region Zdata
        public void LinkShoes(ShoesList shoesList)
        {
            if (shoesList == null) return;
            // The shoe is looked up by m_shoetypecode; a null list leaves m_Shoes as it was.
            m_Shoes = (Shoes)shoesList.SearchId(m_shoetypecode);
        }

        /// <summary>The face texture of a player with a specific face, e.g. t21__1234_0_0.fsh.</summary>
        public static string FaceTextureFileName(int playerId)
        {
            return "t21__" + playerId.ToString() + "_0_0.fsh";
        }

        public string FaceTextureFileName()
        {
            // Uses this player's Id, so the result has the form given in the summary above.
            return FaceTextureFileName(Id);
        }
        #endregion
    }
}
