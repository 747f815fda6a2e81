/*
 * Names every national team an athlete can have, plus NONE.
 */
using Microsoft.Xna.Framework;

namespace SovietChallengeJavelin1980.Data
{
    public enum TEAM { CCCP, DDR, UK, USA, FIN, FRA, FRG, ESP, ITA, DK, SWE, NOR, POL, SUI, CAN, AUS, AUT, CZE, BEL, NED, NONE }
}
