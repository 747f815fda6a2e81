/*
 * Sorts athletes by competitions in descending order, so the athlete with more competitions comes
 * first and equal counts compare as 0.
 */
using System.Collections.Generic;

namespace SovietChallengeJavelin1980.Data
{
    public class OrderAthletesByCompetitions : IComparer<Athlete>
    {
        public OrderAthletesByCompetitions()
        {

        }
        public int Compare(Athlete player1, Athlete player2)
        {
            if (player1.competitions > player2.competitions)
                return -1;
            else if (player1.competitions < player2.competitions)
                return 1;
            return 0;
        }
    }
}
