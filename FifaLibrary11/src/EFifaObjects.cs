/*
 * Each member is its own power of two, from bit 0 to bit 23, so callers can join kinds with | and
 * test for them with &.
 */
using System;

namespace FifaLibrary11
{
    /// <summary>The kinds of object lists that LoadLists and SaveLists handle, one bit each.</summary>
    [Flags]
    public enum EFifaObjects
    {
        FifaAdboard = 1 << 0,
        FifaBall = 1 << 1,
        FifaColor = 1 << 2,
        FifaCountry = 1 << 3,
        FifaFixtures = 1 << 4,
        FifaFormation = 1 << 5,
        FifaGrass = 1 << 6,
        FifaJerseyFont = 1 << 7,
        FifaKit = 1 << 8,
        FifaLeague = 1 << 9,
        FifaManager = 1 << 10,
        FifaMowingPattern = 1 << 11,
        FifaNet = 1 << 12,
        FifaPlayer = 1 << 13,
        FifaReferee = 1 << 14,
        FifaReward = 1 << 15,
        FifaRole = 1 << 16,
        FifaShoes = 1 << 17,
        FifaShortsFont = 1 << 18,
        FifaSponsor = 1 << 19,
        FifaStadium = 1 << 20,
        FifaTeam = 1 << 21,
        FifaTournament = 1 << 22,
        /// <summary>
        /// This is the highest bit, so the mask of all 24 kinds is (1 &lt;&lt; 24) - 1.
        /// </summary>
        FifaWeather = 1 << 23
    }
}
