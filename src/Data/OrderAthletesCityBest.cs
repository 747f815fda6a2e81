/*
 * Five comparers sort athletes by the distance held in one fixed slot of stadiumBest, longest
 * first, returning -1 when the first athlete's mark is greater, 1 when it is smaller and 0 on a
 * tie. They differ only in the literal idx, 1 through 5, which must match the DataManager.city
 * value under which MoveResultsFromCache writes that stadium's best. Slots 0 and 6 of the
 * seven-slot array have no comparer here. An athlete who never threw in a slot is compared by the
 * distance a default Result holds.
 */
using System.Collections.Generic;

namespace SovietChallengeJavelin1980.Data
{
    public class OrderAthletesByMoscowBests : IComparer<Athlete>
    {
        public OrderAthletesByMoscowBests()
        {

        }
        public int Compare(Athlete player1, Athlete player2)
        {
            // Valid values run from 0 to 6; any other value makes the stadiumBest access throw
            // IndexOutOfRangeException.
            int idx = 1;
            if (player1.stadiumBest[idx].distance > player2.stadiumBest[idx].distance)
                return -1;
            else if (player1.stadiumBest[idx].distance < player2.stadiumBest[idx].distance)
                return 1;
            return 0;
        }
    }
    public class OrderAthletesByNewYorkBests : IComparer<Athlete>
    {
        public OrderAthletesByNewYorkBests()
        {

        }
        public int Compare(Athlete player1, Athlete player2)
        {
            // Compares slot 2; swapping the -1 and 1 returns would sort shortest first.
            int idx = 2;
            if (player1.stadiumBest[idx].distance > player2.stadiumBest[idx].distance)
                return -1;
            else if (player1.stadiumBest[idx].distance < player2.stadiumBest[idx].distance)
                return 1;
            return 0;
        }
    }
    public class OrderAthletesByLondonBests : IComparer<Athlete>
    {
        public OrderAthletesByLondonBests()
        {

        }
        public int Compare(Athlete player1, Athlete player2)
        {
            // Compares slot 3 with the same descending rule as the other comparers here.
            int idx = 3;
            if (player1.stadiumBest[idx].distance > player2.stadiumBest[idx].distance)
                return -1;
            else if (player1.stadiumBest[idx].distance < player2.stadiumBest[idx].distance)
                return 1;
            return 0;
        }
    }
    public class OrderAthletesByParisBests : IComparer<Athlete>
    {
        public OrderAthletesByParisBests()
        {

        }
        public int Compare(Athlete player1, Athlete player2)
        {
            // Compares slot 4; a tie returns 0, so the sort decides the order of the tied
            // athletes.
            int idx = 4;
            if (player1.stadiumBest[idx].distance > player2.stadiumBest[idx].distance)
                return -1;
            else if (player1.stadiumBest[idx].distance < player2.stadiumBest[idx].distance)
                return 1;
            return 0;
        }
    }
    public class OrderAthletesByTokyoBests : IComparer<Athlete>
    {
        public OrderAthletesByTokyoBests()
        {

        }
        public int Compare(Athlete player1, Athlete player2)
        {
            // Compares slot 5, the highest slot that has a comparer in this file.
            int idx = 5;
            if (player1.stadiumBest[idx].distance > player2.stadiumBest[idx].distance)
                return -1;
            else if (player1.stadiumBest[idx].distance < player2.stadiumBest[idx].distance)
                return 1;
            return 0;
        }
    }
}
