/*
 * The explicit values 0 to 31 let a stored position number be cast straight to ERole and back.
 */
namespace FifaLibrary11
{
    /// <summary>
    /// The playing roles of a formation. Team positions below 32 are roles, 32 is the bench and
    /// 33 the reserve.
    /// </summary>
    public enum ERole
    {
        /// <summary>
        /// The lines run from the goalkeeper at 0 through defence, midfield and attack up to 27.
        /// Within a line the order mostly goes right, centre, left.
        /// </summary>
        Goalkeeper = 0,
        Sweeper = 1,
        RightWingBack = 2,
        RightBack = 3,
        RightCentralBack = 4,
        CentralBack = 5,
        LeftCentralBack = 6,
        LeftBack = 7,
        LeftWingBack = 8,
        RightDefensiveMidfielder = 9,
        CentralDefensiveMidfielder = 10,
        LeftDefensiveMidfielder = 11,
        RightMidfielder = 12,
        RightCentralMidfielder = 13,
        CentralMidfielder = 14,
        LeftCentralMidfielder = 15,
        LeftMidfielder = 16,
        RightAttackingMidfielder = 17,
        CentralAttackingMidfielder = 18,
        LeftAttackingMidfielder = 19,
        RightForward = 20,
        CentralForward = 21,
        LeftForward = 22,
        RightWing = 23,
        RightStriker = 24,
        Striker = 25,
        LeftStriker = 26,
        LeftWing = 27,
        /// <summary>
        /// Role28 to Role31 carry only their number and fill the range up to 31.
        /// </summary>
        Role28 = 28,
        Role29 = 29,
        Role30 = 30,
        Role31 = 31
    }
}
