/*
 * Holds one throw result (distance, time, athlete name and team) and converts it to and from XML:
 * ToXml appends one child element per field to a supplied element, and the XElement constructor
 * reads the same child names back.
 */
using System;
using System.Xml.Linq;
using System.Globalization;

namespace SovietChallengeJavelin1980.Data
{
    public class Result
    {
        protected const string X_RESULT = "result";
        protected const string X_DISTANCE = "distance";
        protected const string X_TIME = "time";
        protected const string X_NAME = "name";
        protected const string X_TEAM = "team";

        /// <summary>
        /// Stays -1 until a distance is assigned.
        /// </summary>
        public float distance = -1;
        public DateTime time;
        public string name;
        public TEAM team = TEAM.NONE;

        public void ToXml(XElement xResult, CultureInfo culture)
        {
            xResult.Add(new XElement(X_DISTANCE, distance.ToString(culture)));
            // Time is written as its tick count so the XML constructor can rebuild it with new
            // DateTime(long).
            xResult.Add(new XElement(X_TIME, time.Ticks));
            xResult.Add(new XElement(X_NAME, name));
            xResult.Add(new XElement(X_TEAM, team));
        }
        public Result()
        {
        }
        public Result(XElement xResult)
        {
            distance = (float)xResult.Element(X_DISTANCE);
            time = new DateTime((long)xResult.Element(X_TIME));
            name = xResult.Element(X_NAME).Value;
            // The team is parsed by enum name, ignoring case, matching the name ToXml writes.
            team = (TEAM)Enum.Parse(typeof(TEAM), xResult.Element(X_TEAM).Value, true);
        }
    }
}
