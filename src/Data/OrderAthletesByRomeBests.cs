/*
 * A comparer that sorts athletes by stadiumBest slot 6 distance in descending order, so the
 * longest comes first and equal distances return zero.
 */
using System.Collections.Generic;

namespace SovietChallengeJavelin1980.Data
{
	public class OrderAthletesByRomeBests : IComparer<Athlete>
	{
		public int Compare(Athlete player1, Athlete player2)
		{
			int index = 6;
			if (player1.stadiumBest[index].distance > (player2.stadiumBest[index].distance))
				return -1;
			else
				if (player1.stadiumBest[index].distance < (player2.stadiumBest[index].distance))
					return 1;
				else
					return 0;
		}
	}
}
