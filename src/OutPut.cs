/*
 * Combines two cut-type values into the type a cell has after a new cut is applied. Each value is
 * treated as a 4-bit mask from 0 to 15. A current value of 15 yields the new type unchanged.
 * Otherwise a chain of explicit pairs is tried in order, and any unmatched pair falls through to
 * the bitwise AND of the two values. Every reachable explicit pair returns exactly that AND, so
 * for inputs within 0 to 15 the method always yields current & new. It is static and keeps no
 * state, so calls may come in any order.
 */
using LitJson;
using UnityEngine;
[System.Serializable]
public class OutPut
{





     /// <summary>
     /// Merges the current cut type with a newly applied one; a full cell (15) simply takes the new
     /// type.
     /// </summary>
     public static int GetIndex(int currentInex,int NewIndex)
    {
        // For NewIndex between 0 and 15, 15 & NewIndex equals NewIndex, so this early return
        // agrees with the AND at the end; a NewIndex above 15 or below 0 comes back as given, not
        // masked to four bits.
        if (currentInex == 15)
        {
            return NewIndex;
        }
        // Pairs are matched in order, so the first matching rule wins; order matters only if a
        // pair is listed twice.
        if (currentInex == 7 && NewIndex == 11)
        {
            // Worked example: 7 is 0111 and 11 is 1011; the bits set in both are 0011, which is 3.
            return 3;
        }
        if (currentInex == 14 && NewIndex == 13)
        {
            // 14 is 1110 and 13 is 1101; they share 1100, so the result is 12.
            return 12;
        }

        if (currentInex == 7 && NewIndex == 13)
        {
            return 5;
        }
        if (currentInex == 14 && NewIndex == 11)
        {
            return 10;
        }
        if (currentInex == 10 && NewIndex == 7)
        {
            return 2;
        }
        if (currentInex == 5 && NewIndex == 11)
        {
            // 5 (0101) with 11 (1011) keeps only the lowest bit, giving 1.
            return 1;
        }
        // Pair (6,3) also appears further down with result 3, but that later rule is never reached
        // because this one returns first.
        if (currentInex == 6 && NewIndex ==3)
        {
            return 2;
        }
        if (currentInex == 12 && NewIndex == 9)
        {
            // 12 (1100) and 9 (1001) share only the top bit, so the result is 8.
            return 8;
        }
        if (currentInex == 9 && NewIndex == 11)
        {
            return 9;
        }
        if (currentInex == 6 && NewIndex == 7)
        {
            return 6;
        }
        if (currentInex == 14 && NewIndex == 6)
        {
            return 6;
        }
        if (currentInex == 13 && NewIndex == 9)
        {
            return 9;
        }
        if (currentInex == 7 && NewIndex == 6)
        {
            return 6;
        }
        if (currentInex == 11 && NewIndex == 9)
        {
            return 9;
        }
        if (currentInex == 9 && NewIndex == 13)
        {
            return 9;
        }
        if (currentInex == 6 && NewIndex == 14)
        {
            return 6;
        }
        if (currentInex == 3 && NewIndex == 9)
        {
            // 3 (0011) and 9 (1001) share only bit 0, giving 1; swapping the arguments does not
            // change the result, as the (9,3) pair further down also returns 1.
            return 1;
        }
        if (currentInex == 6 && NewIndex == 12)
        {
            return 4;
        }
        if (currentInex == 3 && NewIndex == 6)
        {
            return 2;
        }
        if (currentInex == 9 && NewIndex == 12)
        {
            return 8;
        }
        if (currentInex == 12 && NewIndex== 6)
        {
            return 4;
        }
        if (currentInex == 9 && NewIndex == 3)
        {
            return 1;
        }
        if (currentInex == 6 && NewIndex== 3)
        {
            return 3;
        }
        if (currentInex == 11 && NewIndex == 13)
        {
            return 9;
        }
        if (currentInex == 13 && NewIndex == 11)
        {
            return 9;
        }
        if (currentInex == 7 && NewIndex == 14)
        {
            return 6;
        }
        if (currentInex == 14 && NewIndex == 7)
        {
            return 6;
        }
        if (currentInex == 6 && NewIndex == 11)
        {
            return 2;
        }
        if (currentInex == 6 && NewIndex == 13)
        {
            return 4;
        }
        if (currentInex == 9 && NewIndex == 7)
        {
            return 1;
        }
        if (currentInex == 11 && NewIndex == 7)
        {
            return 3;
        }
        if (currentInex == 13 && NewIndex == 14)
        {
            return 12;
        }
        if (currentInex == 7 && NewIndex == 3)
        {
            return 3;
        }
        if (currentInex == 14 && NewIndex== 12)
        {
            return 12;
        }
        if (currentInex == 11 && NewIndex == 3)
        {
            return 3;
        }
        if (currentInex == 13 && NewIndex == 12)
        {
            return 12;
        }
        if (currentInex == 1 && NewIndex == 7)
        {
            // A single-bit current value such as 1 survives whenever the new type also has that
            // bit set, as 7 (0111) does, so the result stays 1.
            return 1;
        }
        if (currentInex == 4 && NewIndex == 13)
        {
            return 4;
        }
        if (currentInex == 8 && NewIndex == 14)
        {
            return 8;
        }
        if (currentInex == 2 && NewIndex == 11)
        {
            return 2;
        }
        if (currentInex == 3 && NewIndex == 13)
        {
            return 1;
        }
        if (currentInex == 3 && NewIndex == 14)
        {
            return 2;
        }
        if (currentInex == 12 && NewIndex == 11)
        {
            return 8;
        }
        if (currentInex == 12 && NewIndex == 7)
        {
            return 4;
        }
        if (currentInex == 3 && NewIndex == 11)
        {
            return 3;
        }
        if (currentInex == 12 && NewIndex == 13)
        {
            return 12;
        }
        if (currentInex == 3 && NewIndex == 7)
        {
            return 3;
        }
        if (currentInex == 12 && NewIndex == 14)
        {
            return 12;
        }
        if (currentInex == 1 && NewIndex == 13)
        {
            return 1;
        }
        if (currentInex == 2 && NewIndex == 14)
        {
            return 2;
        }
        if (currentInex == 8 && NewIndex == 11)
        {
            return 8;
        }
        if (currentInex == 4 && NewIndex == 7)
        {
            return 4;
        }
        if (currentInex == 14 && NewIndex == 3)
        {
            // 14 (1110) with 3 (0011) keeps only bit 1, giving 2.
            return 2;
        }
        if (currentInex == 13 && NewIndex == 3)
        {
            return 1;
        }
        if (currentInex == 7 && NewIndex == 12)
        {
            return 4;
        }
        if (currentInex == 11 && NewIndex == 12)
        {
            return 8;
        }
        if (currentInex == 7 && NewIndex == 9)
        {
            return 1;
        }

        if (currentInex == 11 && NewIndex == 6)
        {
            return 2;
        }
        if (currentInex == 13 && NewIndex == 6)
        {
            return 4;
        }
        if (currentInex == 14 && NewIndex == 9)
        {
            return 8;
        }
        if (currentInex == 9 && NewIndex == 14)
        {
            // 9 (1001) and 14 (1110) share only bit 3, so the result is 8; for inputs within 0 to
            // 15 no pair returns a bit missing from either argument, so the result is never larger
            // than either one.
            return 8;
        }
        // Any pair not listed, including every pair starting from 1 or 2 other than those above,
        // keeps the corners the two types share, as the listed pairs do.
        return currentInex & NewIndex;
    }
}
