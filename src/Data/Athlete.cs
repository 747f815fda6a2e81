/*
 * Holds one javelin competitor's identity, look, throw history and best marks, and saves or
 * restores all of it as a compact XML element. A throw enters through AddResult, or through
 * AddAIResult, which computes one, and sits in resultCache until MoveResultsFromCache commits it.
 * Committing appends the throw to results and sortedResults, updates the seasons, personal and
 * stadium bests, and may raise the shared stadium and world records held by DataManager.
 * DataManager.city selects the stadium slot, and DataManager.recordNow is set to the last kind of
 * mark the throw beat. The colour and texture getters map head and team to rendering values, and
 * the grayscale colour variants are derived from the colour ones.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using System.Xml.Linq;
using System.Globalization;
using Microsoft.Xna.Framework.Graphics;
using SovietChallengeJavelin1980.Managers;

namespace SovietChallengeJavelin1980.Data
{
    public class Athlete : IComparable
    {
        public bool delete = false;
        /// <summary>
        /// Each new instance gets a fresh Guid; the XML constructor replaces it with the stored
        /// one, so identity survives a save and load.
        /// </summary>
        public Guid guid = Guid.NewGuid();
        protected string name;
        public TEAM team = TEAM.NONE;
        /// <summary>
        /// Throws made but not yet committed; AddResult keeps at most one here, and
        /// MoveResultsFromCache empties it after committing.
        /// </summary>
        public List<float> resultCache = new List<float>();
        /// <summary>
        /// Every committed throw in the order it was made; GetResult and GetBestResultIdx index
        /// into this list.
        /// </summary>
        public List<float> results = new List<float>();
        /// <summary>
        /// The same committed throws, re-sorted largest first at the end of each
        /// MoveResultsFromCache, so index 0 is the best throw used by GetBestResult and CompareTo.
        /// </summary>
        public List<float> sortedResults = new List<float>();
        protected long[] positions;
        /// <summary>
        /// Selects the colour in GetSkinColor; values 0 to 11 map to a colour and anything else
        /// falls back to white.
        /// </summary>
        public int head;
        public DateTime lastActive;
        public DateTime creationTime;
        /// <summary>
        /// Seven best marks, one per stadium slot, indexed by DataManager.city in
        /// MoveResultsFromCache and by fixed indices in the stadium-best comparers.
        /// </summary>
        public Result[] stadiumBest = new Result[] { new Result(), new Result(), new Result(), new Result(), new Result(), new Result(), new Result() };
        public Result personalBest = new Result();
        /// <summary>
        /// Read through GetSeasonsBest, which swaps in a fresh Result once the stored time falls on
        /// an earlier UTC day, so reading this field directly can see an out-of-date mark.
        /// </summary>
        protected Result seasonsBest;
        public long competitions;
        public long firstPlaces;
        public long secondPlaces;
        public long thirdPlaces;
        public TYPE type;

        public List<Result> bestResults;

        /// <summary>
        /// These counters start at -1, the value of NOT_SYNCED; MoveResultsFromCache sets the sb
        /// and pb pairs back to -1 whenever the matching best improves.
        /// </summary>
        public long firstPlacesPosWeb = -1, firstPlacesCountWeb = -1, secondPlacesPosWeb = -1, secondPlacesCountWeb = -1, thirdPlacesPosWeb = -1, thirdPlacesCountWeb = -1, competitionsPosWeb = -1,
            competitionsCountWeb = -1, pbCountWeb = -1, pbPosWeb = -1, sbCountWeb = -1, sbPosWeb = -1;
        /// <summary>
        /// Per-stadium counterparts of the counters above, parallel to stadiumBest; a slot is set
        /// back to -1 when that stadium best improves.
        /// </summary>
        public long[] stbCountWeb = new long[7] { -1, -1, -1, -1, -1, -1, -1 }, stbPosWeb = new long[7] { -1, -1, -1, -1, -1, -1, -1 };

        public const long NOT_SYNCED = -1;
        public const long NOT_AVAILABLE = 0;
        /// <summary>
        /// Short element names shared by ToXml, GuidToXml and the XML constructor; renaming any of
        /// them stops previously saved data from loading.
        /// </summary>
        public const string X_ATHLETE = "at";
        public const string X_GUID = "id";
        protected const string X_NAME = "nm";
        protected const string X_TEAM = "tm";
        protected const string X_HEAD = "hd";
        protected const string X_LAST_ACTIVE = "ac";
        protected const string X_RESULT_CACHE = "rc";
        protected const string X_RESULT = "r";
        protected const string X_SORTED_RESULTS = "srs";
        protected const string X_RESULTS = "rs";
        protected const string X_CREATION_TIME = "cr";
        protected const string X_PERSONAL_BEST = "pb";
        protected const string X_SEASONS_BEST = "sb";
        protected const string X_STADIUM_BEST = "stb";
        protected const string X_COMPETITIONS = "co";
        protected const string X_FIRST_PLACES = "pl1";
        protected const string X_SECOND_PLACES = "pl2";
        protected const string X_THIRD_PLACES = "pl3";
        protected const string X_TYPE = "ty";

        /// <summary>
        /// Returns -1 when a is greater, so the larger value sorts first; sortedResults relies on
        /// this to keep its best throw at index 0.
        /// </summary>
        private class SortFloatDescending : IComparer<float>
        {
            int IComparer<float>.Compare(float a, float b)
            {
                if (a > b) return -1;
                if (a < b) return 1;
                return 0;
            }
        }

        /// <summary>
        /// A seasons best lasts only for the current UTC calendar day: when it is missing, or its
        /// time differs from now in day, month or year, a new Result replaces it and is both kept
        /// and returned. A mark set late on one UTC day is therefore gone on the first call after
        /// the next UTC midnight.
        /// </summary>
        public Result GetSeasonsBest ()
        {
            if (seasonsBest == null || seasonsBest.time.Day != DateTime.UtcNow.Day || seasonsBest.time.Month != DateTime.UtcNow.Month || seasonsBest.time.Year != DateTime.UtcNow.Year)
            {
                seasonsBest = new Result();
            }
            return seasonsBest;
        }

        /// <summary>
        /// Used for newly created athletes; of the two constructors, only this one allocates
        /// positions and bestResults.
        /// </summary>
        public Athlete()
        {
            positions = new long[12];
            bestResults = new List<Result>();
        }

        /// <summary>
        /// Rebuilds an athlete from an element in the shape ToXml writes. Every child read with
        /// Element must be present, since a missing one makes the Value access or the explicit cast
        /// throw; team and type names are parsed ignoring case.
        /// </summary>
        public Athlete(XElement xmlAthlete)
        {
            Name = xmlAthlete.Element(X_NAME).Value;
            Team = (TEAM)Enum.Parse(typeof(TEAM), xmlAthlete.Element(X_TEAM).Value, true);
            type = (TYPE)Enum.Parse(typeof(TYPE), xmlAthlete.Element(X_TYPE).Value, true);
            Guid = new Guid(xmlAthlete.Element(X_GUID).Value);
            head = (int)xmlAthlete.Element(X_HEAD);
            lastActive = new DateTime((long)xmlAthlete.Element(X_LAST_ACTIVE));
            creationTime = new DateTime((long)xmlAthlete.Element(X_CREATION_TIME));
            personalBest = new Result(xmlAthlete.Element(X_PERSONAL_BEST));
            // Stadium-best elements fill the slots in document order: fewer than seven leave the
            // remaining default Results in place, and more than seven throw
            // IndexOutOfRangeException.
            int idx = 0;
            foreach (XElement xmlSB in xmlAthlete.Elements(X_STADIUM_BEST))
            {
                stadiumBest[idx] = new Result(xmlSB);
                ++idx;
            }
            competitions = (long)xmlAthlete.Element(X_COMPETITIONS);
            firstPlaces = (long)xmlAthlete.Element(X_FIRST_PLACES);
            secondPlaces = (long)xmlAthlete.Element(X_SECOND_PLACES);
            thirdPlaces = (long)xmlAthlete.Element(X_THIRD_PLACES);
            // Loaded as stored; GetSeasonsBest discards it on first use if its time falls on an
            // earlier UTC day.
            seasonsBest = new Result(xmlAthlete.Element(X_SEASONS_BEST));
            // Each list is read from a wrapper element holding one r child per float in stored
            // order, so sortedResults comes back in the order it was saved.
            foreach (XElement xmlResult in xmlAthlete.Element(X_RESULT_CACHE).Elements(X_RESULT))
            {
                resultCache.Add((float)xmlResult);
            }
            foreach (XElement xmlResult in xmlAthlete.Element(X_RESULTS).Elements(X_RESULT))
            {
                results.Add((float)xmlResult);
            }
            foreach (XElement xmlResult in xmlAthlete.Element(X_SORTED_RESULTS).Elements(X_RESULT))
            {
                sortedResults.Add((float)xmlResult);
            }
        }
        /// <summary>
        /// Appends an athlete element carrying only the id; the XML constructor cannot read it
        /// back, because that constructor requires every other field as well.
        /// </summary>
        public void GuidToXml(XElement xmlRoot)
        {
            XElement xmlAthlete = new XElement(X_ATHLETE);
            xmlRoot.Add(xmlAthlete);
            XElement xmlGuid = new XElement(X_GUID, guid);
            xmlAthlete.Add(xmlGuid);
        }
        /// <summary>
        /// Appends a full athlete element to xmlRoot in the shape the XML constructor reads, with
        /// float results formatted through culture and both dates stored as tick counts.
        /// </summary>
        public void ToXml(XElement xmlRoot, CultureInfo culture)
        {
            XElement xmlAthlete = new XElement(X_ATHLETE);
            xmlRoot.Add(xmlAthlete);
            XElement xmlName = new XElement(X_NAME, name);
            xmlAthlete.Add(xmlName);
            XElement xmlTeam = new XElement(X_TEAM, team);
            xmlAthlete.Add(xmlTeam);
            XElement xmlGuid = new XElement(X_GUID, guid);
            xmlAthlete.Add(xmlGuid);
            XElement xmlHead = new XElement(X_HEAD, head);
            xmlAthlete.Add(xmlHead);
            XElement xmlLA = new XElement(X_LAST_ACTIVE, lastActive.Ticks);
            xmlAthlete.Add(xmlLA);
            XElement xmlC = new XElement(X_CREATION_TIME, creationTime.Ticks);
            xmlAthlete.Add(xmlC);
            XElement xmlType = new XElement(X_TYPE, type);
            xmlAthlete.Add(xmlType);
            XElement xmlCompetitions = new XElement(X_COMPETITIONS, competitions);
            xmlAthlete.Add(xmlCompetitions);
            XElement xmlFirstPlaces = new XElement(X_FIRST_PLACES, firstPlaces);
            xmlAthlete.Add(xmlFirstPlaces);
            XElement xmlSecondPlaces = new XElement(X_SECOND_PLACES, secondPlaces);
            xmlAthlete.Add(xmlSecondPlaces);
            XElement xmlThirdPlaces = new XElement(X_THIRD_PLACES, thirdPlaces);
            xmlAthlete.Add(xmlThirdPlaces);
            XElement xmlPB = new XElement(X_PERSONAL_BEST);
            xmlAthlete.Add(xmlPB);
            personalBest.ToXml(xmlPB, culture);
            for (int k = 0; k < stadiumBest.Length; ++k)
            {
                XElement xmlSB = new XElement(X_STADIUM_BEST);
                xmlAthlete.Add(xmlSB);
                stadiumBest[k].ToXml(xmlSB, culture);
            }
            XElement xmlSeasonsBest = new XElement(X_SEASONS_BEST);
            // Refreshes seasonsBest first, so a mark from an earlier UTC day is saved as a fresh
            // Result instead of the out-of-date one.
            GetSeasonsBest();
            xmlAthlete.Add(xmlSeasonsBest);
            seasonsBest.ToXml(xmlSeasonsBest, culture);
            XElement xmlRC = new XElement(X_RESULT_CACHE);
            xmlAthlete.Add(xmlRC);
            foreach (float result in resultCache)
            {
                XElement xmlResult = new XElement(X_RESULT, result.ToString(culture));
                xmlRC.Add(xmlResult);
            }
            XElement xmlResults = new XElement(X_RESULTS);
            xmlAthlete.Add(xmlResults);
            foreach (float result in results)
            {
                XElement xmlResult = new XElement(X_RESULT, result.ToString(culture));
                xmlResults.Add(xmlResult);
            }
            XElement xmlSortedResults = new XElement(X_SORTED_RESULTS);
            xmlAthlete.Add(xmlSortedResults);
            foreach (float result in sortedResults)
            {
                XElement xmlResult = new XElement(X_RESULT, result.ToString(culture));
                xmlSortedResults.Add(xmlResult);
            }
        }

        /// <summary>
        /// Compares best throws pairwise down both sorted lists; a longer throw sorts first, for
        /// example 80 vs 75 gives -1 for the 80. A tie across the shorter length puts the athlete
        /// with more throws first, and equal lists compare as 0.
        /// </summary>
        public int CompareTo(object otherObject)
        {
            // A non-Athlete argument makes this cast throw InvalidCastException, and a null one
            // fails when its sortedResults is read.
            Athlete other = (Athlete)otherObject;
            for (int i = 0; i < other.sortedResults.Count && i < sortedResults.Count; ++i)
            {
                if (other.sortedResults[i] < sortedResults[i]) return -1;
                if (other.sortedResults[i] > sortedResults[i]) return 1;
            }
            return other.sortedResults.Count.CompareTo(sortedResults.Count);
        }

        public Guid Guid { get { return guid; } set { guid = value; } }
        public string Name { get { return name; } set { name = value; } }
        public TEAM Team { get { return team; } set { team = value; } }

        /// <summary>
        /// Generates a computer throw and commits it at once. The random part runs from 0.00 to
        /// 16.99, drawn from DataManager's shared random, and is raised by a base of 85, 75, 65 or
        /// 55 for the four AI types; any other type keeps only the random part.
        /// </summary>
        public void AddAIResult()
        {
            float bonus = DataManager.GetInstance().random.Next(1700) / 100f;
            switch (type)
            {
                case TYPE.AI_STAR: bonus += 85; break;
                case TYPE.AI_PRO: bonus += 75; break;
                case TYPE.AI_AMAT: bonus += 65; break;
                case TYPE.AI_TRAINEE: bonus += 55; break;
            }
            // A first throw is used unblended. A lower draw keeps two thirds of the weight on the
            // previous throw and a higher draw only a quarter, so form falls slowly and rises
            // quickly: last 90 with draw 84 gives (180+84)/3 = 88, and last 80 with draw 92 gives
            // (80+276)/4 = 89.
            if (results.Count > 0)
            {
                if (results[results.Count - 1] > bonus)
                {
                    bonus = (results[results.Count - 1] * 2 + bonus) / 3;
                }
                else
                {
                    bonus = (results[results.Count - 1] + bonus * 3) / 4;
                }
            }
            // AddResult replaces whatever was pending, so any uncommitted throw already in the
            // cache is dropped here before the commit.
            AddResult(bonus);
            MoveResultsFromCache();
        }

        /// <summary>
        /// Clears first, so the cache holds only this throw; nothing counts toward results or
        /// records until MoveResultsFromCache runs.
        /// </summary>
        public void AddResult (float result)
        {
            resultCache.Clear();
            resultCache.Add(result);
        }

        /// <summary>
        /// Returns the live list itself, so changes made by the caller affect what
        /// MoveResultsFromCache commits.
        /// </summary>
        public List<float> GetResultCache()
        {
            return resultCache;
        }

        /// <summary>
        /// Each cached throw is checked with strict greater-than against the seasons, personal and
        /// stadium bests and then the shared stadium and world records, so a throw that only equals
        /// a mark changes nothing. Each check that succeeds overwrites DataManager.recordNow, so
        /// the last one reached wins, and recordNow is left untouched when no mark falls.
        /// DataManager.city must be 0 to 6 to index the seven-slot arrays.
        /// </summary>
        public void MoveResultsFromCache()
        {
            DataManager dataManager = DataManager.GetInstance();
            foreach (float result in resultCache)
            {
                results.Add(result);
                sortedResults.Add(result);
                // Every mark set by this throw shares this one timestamp.
                DateTime time = DateTime.UtcNow;
                // GetSeasonsBest may swap in a fresh Result here, so the lines that follow write
                // to the current day's seasonsBest.
                if (result > GetSeasonsBest().distance)
                {
                    seasonsBest.distance = result;
                    seasonsBest.time = time;
                    sbCountWeb = -1;
                    sbPosWeb = -1;
                    dataManager.recordNow = Records.SEASONS_BEST;
                }
                if (result > personalBest.distance)
                {
                    personalBest.distance = result;
                    personalBest.time = time;
                    dataManager.recordNow = Records.PERSONAL_BEST;
                    pbCountWeb = -1;
                    pbPosWeb = -1;
                }
                if (result > stadiumBest[dataManager.city].distance)
                {
                    stadiumBest[dataManager.city].distance = result;
                    stadiumBest[dataManager.city].time = time;
                    // A new stadium best reports PERSONAL_BEST, and a later stadium-record or
                    // world-record check in this pass can still overwrite it.
                    dataManager.recordNow = Records.PERSONAL_BEST;
                    stbCountWeb[dataManager.city] = -1;
                    stbPosWeb[dataManager.city] = -1;
                }
                // Only TYPE.HUMAN can set stadium or world records; computer throws never change
                // them.
                if (result > dataManager.stadiumRecord[dataManager.city].distance && type == TYPE.HUMAN)
                {
                    // The wwwStadiumRecord slot for this stadium is replaced by an empty Result
                    // whenever the local stadium record is beaten.
                    dataManager.wwwStadiumRecord[dataManager.city] = new Result();
                    dataManager.stadiumRecord[dataManager.city].distance = result;
                    dataManager.stadiumRecord[dataManager.city].name = name;
                    dataManager.stadiumRecord[dataManager.city].team = team;
                    dataManager.stadiumRecord[dataManager.city].time = time;
                    dataManager.recordNow = Records.STADIUM_RECORD;
                }
                if (result > dataManager.worldRecord.distance && type == TYPE.HUMAN)
                {
                    dataManager.wwwWorldRecord = new Result();
                    dataManager.worldRecord.distance = result;
                    dataManager.worldRecord.name = name;
                    dataManager.worldRecord.team = team;
                    dataManager.worldRecord.time = time;
                    dataManager.recordNow = Records.WORLD_RECORD;
                }
            }

            // One sort after the loop is enough because nothing inside the loop reads
            // sortedResults; clearing the cache afterwards stops a second call from committing the
            // same throws again.
            sortedResults.Sort(new SortFloatDescending());
            resultCache.Clear();
        }

        public int GetResultCount()
        {
            return results.Count;
        }

        public float GetResult(int idx)
        {
            return results[idx];
        }

        /// <summary>
        /// Returns -1 when no throw has been committed yet.
        /// </summary>
        public float GetBestResult()
        {
            if (sortedResults.Count > 0)
            {
                return sortedResults[0];
            }
            return -1;
        }

        /// <summary>
        /// Scans results in throw order and, because ties use strict greater-than, keeps the first
        /// index of the largest value: [70, 82, 82] gives 1. Returns -1 when there are no results.
        /// </summary>
        public int GetBestResultIdx()
        {
            int idx = -1;
            for (int i = 0; i < results.Count; ++i)
                if (idx == -1 || results[i] > results[idx])
                    idx = i;
            return idx;
        }

        /// <summary>
        /// Weighted sum of red, green and blue, truncated to an int and copied into all three
        /// channels: (192, 0, 0) gives 57.6, stored as 57.
        /// </summary>
        protected Color ConvertToGrayscale(Color color)
        {
            int targetgs = (int)(color.R * 0.3f + color.G * 0.59f + color.B * 0.11f);
            return new Color(targetgs, targetgs, targetgs);
        }

        public Color GetShirtColorGrayscale()
        {
            return ConvertToGrayscale(GetShirtColor());
        }

        public Color GetTrunkColorGrayscale()
        {
            return ConvertToGrayscale(GetTrunkColor());
        }

        public Color GetSkinColorGrayscale()
        {
            return ConvertToGrayscale(GetSkinColor());
        }

        public Color GetSkinColor()
        {
            switch (head)
            {
                case 0: return new Color(251, 215, 187);
                case 1: return new Color(255, 179, 128);
                case 2: return new Color(255, 179, 128);
                case 3: return new Color(160, 90, 44);
                case 4: return new Color(211, 141, 95);
                case 5: return new Color(242, 199, 170);
                case 6: return new Color(118, 62, 29);
                case 7: return new Color(211, 142, 95);
                case 8: return new Color(139, 59, 52);
                case 9: return new Color(251, 188, 153);
                case 10: return new Color(241, 173, 128);
                case 11: return new Color(236, 180, 145);
            }
            return Color.White;
        }

        /// <summary>
        /// Same mapping as GetFlag except for CCCP, which uses teamSmallCccp2 instead of
        /// teamSmallCccp; TEAM.NONE and any unlisted team give null, so callers that draw this
        /// texture must handle null.
        /// </summary>
        public Texture2D GetChestLogo()
        {
            SpriteManager spriteManager = SpriteManager.GetInstance();
            switch (team)
            {
                case TEAM.CCCP: return spriteManager.teamSmallCccp2;
                case TEAM.DDR: return spriteManager.teamSmallDdr;
                case TEAM.UK: return spriteManager.teamSmallUk;
                case TEAM.USA: return spriteManager.teamSmallUsa;
                case TEAM.ESP: return spriteManager.teamSmallEsp;
                case TEAM.FIN: return spriteManager.teamSmallFin;
                case TEAM.FRA: return spriteManager.teamSmallFra;
                case TEAM.FRG: return spriteManager.teamSmallFrg;
                case TEAM.DK: return spriteManager.teamSmallDk;
                case TEAM.SWE: return spriteManager.teamSmallSwe;
                case TEAM.NOR: return spriteManager.teamSmallNor;
                case TEAM.ITA: return spriteManager.teamSmallIta;
                case TEAM.AUS: return spriteManager.teamSmallAus;
                case TEAM.AUT: return spriteManager.teamSmallAut;
                case TEAM.BEL: return spriteManager.teamSmallBel;
                case TEAM.CAN: return spriteManager.teamSmallCan;
                case TEAM.CZE: return spriteManager.teamSmallCze;
                case TEAM.NED: return spriteManager.teamSmallNed;
                case TEAM.POL: return spriteManager.teamSmallPol;
                case TEAM.SUI: return spriteManager.teamSmallSui;
            }
            return null;
        }

        /// <summary>
        /// Grayscale counterpart of GetChestLogo, taken from separate bw textures rather than
        /// converted by ConvertToGrayscale; unlisted teams, including NONE, give null.
        /// </summary>
        public Texture2D GetChestLogoGrayscale()
        {
            SpriteManager spriteManager = SpriteManager.GetInstance();
            switch (team)
            {
                case TEAM.CCCP: return spriteManager.bwChestLogoUssr2;
                case TEAM.DDR: return spriteManager.bwChestLogoDdr;
                case TEAM.UK: return spriteManager.bwChestLogoUk;
                case TEAM.USA: return spriteManager.bwChestLogoUsa;
                case TEAM.ESP: return spriteManager.bwChestLogoEsp;
                case TEAM.FIN: return spriteManager.bwChestLogoFin;
                case TEAM.FRA: return spriteManager.bwChestLogoFra;
                case TEAM.FRG: return spriteManager.bwChestLogoFrg;
                case TEAM.DK: return spriteManager.bwChestLogoDk;
                case TEAM.SWE: return spriteManager.bwChestLogoSwe;
                case TEAM.NOR: return spriteManager.bwChestLogoNor;
                case TEAM.ITA: return spriteManager.bwChestLogoIta;
                case TEAM.AUS: return spriteManager.bwChestLogoAus;
                case TEAM.AUT: return spriteManager.bwChestLogoAut;
                case TEAM.BEL: return spriteManager.bwChestLogoBel;
                case TEAM.CAN: return spriteManager.bwChestLogoCan;
                case TEAM.CZE: return spriteManager.bwChestLogoCze;
                case TEAM.NED: return spriteManager.bwChestLogoNed;
                case TEAM.POL: return spriteManager.bwChestLogoPol;
                case TEAM.SUI: return spriteManager.bwChestLogoSui;
            }
            return null;
        }

        /// <summary>
        /// Unlisted teams, including the default TEAM.NONE, fall back to white;
        /// GetShirtColorGrayscale converts whatever this returns.
        /// </summary>
        public Color GetShirtColor()
        {
            switch (team)
            {
                case TEAM.CCCP: return new Color(192, 0, 0);
                case TEAM.DDR: return new Color(58, 74, 158);
                case TEAM.UK: return new Color(255, 255, 255);
                case TEAM.USA: return new Color(0, 34, 89);
                case TEAM.FIN: return new Color(37, 101, 201);
                case TEAM.FRA: return new Color(27, 68, 149);
                case TEAM.FRG: return Color.White;
                case TEAM.ESP: return new Color(213, 12, 4);
                case TEAM.ITA: return Color.White;
                case TEAM.SWE: return new Color(254, 203, 0);
                case TEAM.DK: return new Color(207, 17, 53);
                case TEAM.NOR: return new Color(239, 43, 45);
                case TEAM.AUS: return Color.White;
                case TEAM.AUT: return new Color(237, 41, 57);
                case TEAM.CAN: return Color.White;
                case TEAM.CZE: return Color.White;
                case TEAM.BEL: return Color.White;
                case TEAM.NED: return new Color(249, 122, 29);
                case TEAM.POL: return Color.White;
                case TEAM.SUI: return new Color(213, 43, 30);
            }
            return Color.White;
        }

        /// <summary>
        /// Returns null for TEAM.NONE and for any other unlisted team.
        /// </summary>
        public Texture2D GetFlag()
        {
            SpriteManager spriteManager = SpriteManager.GetInstance();
            switch (team)
            {
                case TEAM.CCCP: return spriteManager.teamSmallCccp;
                case TEAM.DDR: return spriteManager.teamSmallDdr;
                case TEAM.UK: return spriteManager.teamSmallUk;
                case TEAM.USA: return spriteManager.teamSmallUsa;
                case TEAM.ESP: return spriteManager.teamSmallEsp;
                case TEAM.FIN: return spriteManager.teamSmallFin;
                case TEAM.FRA: return spriteManager.teamSmallFra;
                case TEAM.FRG: return spriteManager.teamSmallFrg;
                case TEAM.ITA: return spriteManager.teamSmallIta;
                case TEAM.SWE: return spriteManager.teamSmallSwe;
                case TEAM.NOR: return spriteManager.teamSmallNor;
                case TEAM.DK: return spriteManager.teamSmallDk;
                case TEAM.AUS: return spriteManager.teamSmallAus;
                case TEAM.AUT: return spriteManager.teamSmallAut;
                case TEAM.BEL: return spriteManager.teamSmallBel;
                case TEAM.CAN: return spriteManager.teamSmallCan;
                case TEAM.CZE: return spriteManager.teamSmallCze;
                case TEAM.NED: return spriteManager.teamSmallNed;
                case TEAM.POL: return spriteManager.teamSmallPol;
                case TEAM.SUI: return spriteManager.teamSmallSui;
            }
            return null;
        }

        /// <summary>
        /// Teams not listed fall back to white, the same way GetShirtColor does;
        /// GetTrunkColorGrayscale converts this result.
        /// </summary>
        public Color GetTrunkColor()
        {
            switch (team)
            {
                case TEAM.CCCP: return Color.White;
                case TEAM.DDR: return Color.White;
                case TEAM.UK: return new Color(0, 34, 89);
                case TEAM.USA: return new Color(0, 0, 0);
                case TEAM.FIN: return new Color(37, 101, 201);
                case TEAM.FRA: return new Color(216, 7, 24);
                case TEAM.FRG: return Color.White;
                case TEAM.ESP: return new Color(56, 52, 178);
                case TEAM.SWE: return new Color(0, 82, 147);
                case TEAM.DK: return new Color(207, 17, 53);
                case TEAM.NOR: return new Color(0, 40, 104);
                case TEAM.ITA: return new Color(0, 145, 69);
                case TEAM.AUS: return new Color(32, 53, 56);
                case TEAM.AUT: return Color.White;
                case TEAM.CAN: return new Color(255, 0, 0);
                case TEAM.CZE: return Color.White;
                case TEAM.BEL: return Color.White;
                case TEAM.NED: return new Color(249, 122, 29);
                case TEAM.POL: return new Color(220, 20, 60);
                case TEAM.SUI: return new Color(213, 43, 30);
            }
            return Color.White;
        }
    }
}
