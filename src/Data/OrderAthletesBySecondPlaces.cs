/*
 * Sorts athletes by secondPlaces in descending order: a higher count returns -1 and sorts first,
 * and equal counts compare as 0.
 */
using System.Collections.Generic;

namespace SovietChallengeJavelin1980.Data
{
    public class OrderAthletesBySecondPlaces : IComparer<Athlete>
    {
        public OrderAthletesBySecondPlaces()
        {
            
        }
        public int Compare(Athlete player1, Athlete player2)
        {
            if (player1.secondPlaces > player2.secondPlaces)
                return -1;
            else if (player1.secondPlaces < player2.secondPlaces)
                return 1; 
            return 0;
        }
    }
}
