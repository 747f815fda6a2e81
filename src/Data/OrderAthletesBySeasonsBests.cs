/*
 * Sorts athletes by seasons-best distance, longest first. Each comparison calls GetSeasonsBest,
 * which resets an athlete's seasons best to a fresh Result when it dates from an earlier UTC day.
 */
using System.Collections.Generic;

namespace SovietChallengeJavelin1980.Data
{
    public class OrderAthletesBySeasonsBests : IComparer<Athlete>
    {
        public OrderAthletesBySeasonsBests()
        {

        }
        public int Compare(Athlete player1, Athlete player2)
        {
            if (player1.GetSeasonsBest().distance > player2.GetSeasonsBest().distance)
                return -1;
            else if (player1.GetSeasonsBest().distance < player2.GetSeasonsBest().distance)
                return 1;
            return 0;
        }
    }
}
