/*
 * One human value and four AI values, in that order.
 */
using SovietChallengeJavelin1980.Managers;

namespace SovietChallengeJavelin1980.Data
{
    public enum TYPE { HUMAN, AI_STAR, AI_PRO, AI_AMAT, AI_TRAINEE }
}
