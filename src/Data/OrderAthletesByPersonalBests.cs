/*
 * Sorts athletes by personal-best distance, longest first: 80 against 75 returns -1, and equal
 * distances compare as 0.
 */
using System.Collections.Generic;

namespace SovietChallengeJavelin1980.Data
{
    public class OrderAthletesByPersonalBests : IComparer<Athlete>
    {
        public OrderAthletesByPersonalBests()
        {

        }
        public int Compare(Athlete player1, Athlete player2)
        {
            if (player1.personalBest.distance > player2.personalBest.distance)
                return -1;
            else if (player1.personalBest.distance < player2.personalBest.distance)
                return 1;
            return 0;
        }
    }
}
