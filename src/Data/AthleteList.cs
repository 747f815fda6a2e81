/*
 * Keeps three lists of athletes: the full roster, the competitors in throwing order, and a
 * separate ranking list. The turn and round counters that index these lists live in DataManager.
 * ProcessAI advances those counters and lets every non-human competitor throw on its own, stopping
 * at a human's turn or when the competition ends at round 6. SortCompetitors reorders the ranking
 * by recorded results. XML persistence stores full athlete data only in the roster and writes the
 * two competitor lists as athlete GUIDs, which are resolved back through the roster on load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Xml.Linq;
using SovietChallengeJavelin1980.Managers;

namespace SovietChallengeJavelin1980.Data
{
    public class AthleteList
    {
        public class CompetitorComparer : IComparer<Athlete>
        {
            public int Compare(Athlete one, Athlete two)
            {
                return 1;
            }
        }
        /// <summary>
        /// Acts only when the round counter is 2, which ProcessAI reaches after the third pass
        /// through the competitors.
        /// </summary>
        public void DoFinalRoundsJustification()
        {
            if (DataManager.GetInstance().competitionRound == 2)
            {
                competitors.Sort();
                List<Athlete> list = new List<Athlete>();

                foreach (Athlete a in competitors)
                {
                    // Inserting each athlete at index 0 reverses the sorted list, so competitors
                    // ends up in the opposite order to Athlete's own comparison.
                    list.Insert(0, a);
                }
                competitors = list;

                // Assumes at least four competitors. The first four after the reversal each get
                // three results of -1 recorded. From round 3 on, ProcessAI starts each round at
                // turn 4, so these four throw no more.
                for(int i = 0; i < 4; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        competitors[i].AddResult(-1.0f);
                        competitors[i].MoveResultsFromCache();
                    }
                }

            }

        }

        public void ClearRobotPlayers(List<Athlete> original)
        {
            // Removal happens in a second pass because removing items inside the first foreach
            // would break its enumeration.
            List<Athlete> remove = new List<Athlete>();
            foreach (Athlete a in original) // Loop through List with foreach.
            {
                if (a.type != TYPE.HUMAN)
                {
                    remove.Add(a);
                }
            }
            foreach (Athlete a in remove) // Loop through List with foreach.
            {
                original.Remove(a);
            }

        }

#region XML

        public const string X_ATHLETES = "aths";
        public const string X_COMPETITORS = "comps";
        public const string X_SORTED_COMPETITORS = "sort_comps";

        public List<Athlete> competitors = new List<Athlete>();
        public List<Athlete> sortedCompetitors = new List<Athlete>();
        public List<Athlete> athletes = new List<Athlete>();
        protected Athlete currentCompetitor;

        /// <summary>
        /// The roster must be read first, because competitor entries hold only a GUID looked up
        /// with Get. Existing list contents are kept, and loaded entries are appended after them.
        /// </summary>
        public void FromXml(XElement xmlRoot)
        {
 	        var _athletes = from one in xmlRoot.Element(X_ATHLETES).Elements(Athlete.X_ATHLETE) select one;
            foreach (XElement _xel in _athletes)
            {
                athletes.Add(new Athlete(_xel));
            }
            var _competitors = from one in xmlRoot.Element(X_COMPETITORS).Elements(Athlete.X_ATHLETE) select one;
            foreach (XElement _xel in _competitors)
            {
                // Casting to Guid? and taking Value throws if the GUID element is absent, and Get
                // returns null for a GUID not in the roster, which then enters the list as null.
                competitors.Add(Get(((Guid?)_xel.Element(Athlete.X_GUID)).Value));
            }
            var _sortedCompetitors = from one in xmlRoot.Element(X_SORTED_COMPETITORS).Elements(Athlete.X_ATHLETE) select one;
            foreach (XElement _xel in _sortedCompetitors)
            {
                sortedCompetitors.Add(Get(((Guid?)_xel.Element(Athlete.X_GUID)).Value));
            }
        }

        /// <summary>
        /// Writes the roster in full and then both competitor lists as GUIDs in their current
        /// order, matching what FromXml reads back.
        /// </summary>
        public void ToXml(XElement xmlRoot, CultureInfo culture)
        {
            XElement _athletes = new XElement(X_ATHLETES);
            xmlRoot.Add(_athletes);
            foreach (Athlete one in athletes)
            {
                one.ToXml(_athletes, culture);
            }
            XElement _competitors = new XElement(X_COMPETITORS);
            xmlRoot.Add(_competitors);
            foreach (Athlete one in competitors)
            {
                one.GuidToXml(_competitors);
            }
            XElement _sortedCompetitors = new XElement(X_SORTED_COMPETITORS);
            xmlRoot.Add(_sortedCompetitors);
            foreach (Athlete one in sortedCompetitors)
            {
                one.GuidToXml(_sortedCompetitors);
            }
        }
        #endregion 

        /// <summary>
        /// Linear search of the roster that returns the first match, or null when no athlete has
        /// that GUID.
        /// </summary>
        public Athlete Get(Guid guid)
        {
            foreach (Athlete one in athletes)
            {
                if (one.guid == guid)
                {
                    return one;
                }
            }
            return null;
        }
        public bool Contains(string name)
        {
            foreach (Athlete one in athletes)
            {
                if (one.Name == name)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Every competitor goes into both lists, so the ranking always holds the same athletes as
        /// the turn order.
        /// </summary>
        public void AddCompetitor(Athlete competitor)
        {
            competitors.Add(competitor);
            sortedCompetitors.Add(competitor);
        }
        public void ClearCompetitors()
        {
            competitors.Clear();
            sortedCompetitors.Clear();
        }
        public int CountCompetitors()
        {
            return competitors.Count;
        }
        public Athlete GetCurrentCompetitor()
        {
            // Throws if competitionTurn has moved past the last competitor, so callers rely on
            // ProcessAI keeping it in range.
            return competitors[DataManager.GetInstance().competitionTurn];
        }
        public float GetOpponentAheadResult(Athlete current)
        {
            Athlete opponentAhead = GetOpponentAhead(current);
            // -1 means nobody is ahead, for example when current already leads the ranking.
            float result = -1.0f;
            if (opponentAhead != null)
            {
                result = opponentAhead.GetBestResult();
            }
            return result;
        }

        public Athlete GetOpponentAhead(Athlete current)
        {
            // The opponent ahead is the one a single place higher in the ranking; the leader at
            // index 0 has none.
            int index = sortedCompetitors.IndexOf(current);
            if (index == 0)
            {
                return null;
            }
            return sortedCompetitors[index - 1];
        }
        /// <summary>
        /// Selection sort: each pass takes the best remaining athlete, appends it, and removes it,
        /// then the ranking is rebuilt from the collected order.
        /// </summary>
        public void SortCompetitors()
        {
            List<Athlete> list = new List<Athlete>();
            while ( sortedCompetitors.Count > 0 )
            {

                Athlete max = sortedCompetitors[0];
                foreach (Athlete one in sortedCompetitors)
                {
                    // Results are compared lexicographically over the length both athletes share.
                    // Example: [80, 70] against [80, 75] ties at 0 and loses at 1, so the second
                    // becomes max. An exact tie or a prefix match keeps the earlier athlete.
                    for (int i = 0; i < max.sortedResults.Count && i < one.sortedResults.Count; i++)
                    {
                        if (one.sortedResults[i] > max.sortedResults[i])
                        {
                            max = one;
                            break;
                        }
                        else if (one.sortedResults[i] < max.sortedResults[i]) break;
                    }
                }
                list.Add(max);
                sortedCompetitors.Remove(max);
            }
            foreach (Athlete one in list)
            {
                sortedCompetitors.Add(one);
            }
        }
        public int GetPosition(Athlete competitor)
        {
            return sortedCompetitors.IndexOf(competitor);
        }
        public int GetCurrentRound()
        {
            return DataManager.GetInstance().competitionRound;
        }

        /// <summary>
        /// Loops until a human must act or the competition is over, throwing for each AI competitor
        /// in turn.
        /// </summary>
        public void ProcessAI()
        {
            DataManager data = DataManager.GetInstance();

            while (true)
            {

            // Past the last competitor a round ends. Rounds 0 to 2 restart at turn 0. From round
            // 3, turns start at 4, which skips the four competitors DoFinalRoundsJustification
            // filled with -1 results.
            if (data.competitionTurn >= competitors.Count)
            {
                if (data.competitionRound == 2)
                {
                    // The call goes through DataManager's athletes list rather than this instance.
                    data.athletes.DoFinalRoundsJustification();
                }
                data.competitionRound++;
                if (data.competitionRound < 3)
                {
                    data.competitionTurn = 0;
                }
                else
                {
                    data.competitionTurn = 4;
                }

            }
            // Six rounds end the competition; IsCompetitionCompleted uses the same threshold.
            if (data.competitionRound >= 6)
            {
                break;
            }

                if (competitors[data.competitionTurn].type == TYPE.HUMAN)
            {
                    break;
            }
                // An AI throw records its result and passes the turn on, after which the round-end
                // check above runs again.
                competitors[data.competitionTurn].AddAIResult();
                data.competitionTurn++;
            }
        }
        public void PrepareForNextTurn()
        {

        }
        public bool IsCompetitionCompleted()
        {
            return (DataManager.GetInstance().competitionRound >= 6);
        }
    }
}
