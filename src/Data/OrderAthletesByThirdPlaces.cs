/*
 * A comparer that sorts athletes by thirdPlaces in descending order, with the highest count first
 * and ties returning zero.
 */
using System.Collections.Generic;

namespace SovietChallengeJavelin1980.Data
{
	public class OrderAthletesByThirdPlaces : IComparer<Athlete>
	{
		public int Compare(Athlete player1, Athlete player2)
		{
			if (player1.thirdPlaces > (player2.thirdPlaces))
				return -1;
			else
				if (player1.thirdPlaces < (player2.thirdPlaces))
					return 1;
				else
					return 0;
		}
	}
}
