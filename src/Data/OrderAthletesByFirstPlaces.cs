/*
 * Sorts athletes by firstPlaces in descending order: a higher count returns -1 and comes first,
 * and equal counts compare as 0.
 */
using System.Collections.Generic;

namespace SovietChallengeJavelin1980.Data
{
    public class OrderAthletesByFirstPlaces : IComparer<Athlete>
    {
        public OrderAthletesByFirstPlaces()
        {

        }
        public int Compare(Athlete player1, Athlete player2)
        {
            if (player1.firstPlaces > player2.firstPlaces)
                return -1;
            else if (player1.firstPlaces < player2.firstPlaces)
                return 1;
            return 0;
        }
    }
}
