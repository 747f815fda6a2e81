/*
 * Holds shared tuning values for the throw physics and the run-up. The pixel figures are the meter
 * figures scaled by PIXELS_PER_M: 32 times 160 gives 5120, and 9.81 times 160 gives 1569.6.
 */
using Microsoft.Xna.Framework;
using SovietChallengeJavelin1980;

namespace SovietChallengeJavelin1980.Data
{
    public class Constants
    {   
        public const float TRIAL_DISTANCE = 85.0f; // meters

        public const string WORLD_WIDE = "world-wide";

        public const float PIXELS_PER_M = 160.0f;

        public const float MAX_THROW_SPEED_MPS = 32.0f;

        public const float GRAVITY_MPS2 = 9.81f;

        public const float MAX_THROW_SPEED_PPS = 5120;

        public const float GRAVITY_PPS = 1569.6f;

        /// <summary>
        /// Running speeds are milliseconds per posture change, as RunningState uses them, so the
        /// smaller MAX value means faster running.
        /// </summary>
        public const float MAX_RUNNING_SPEED = 150.0f;
        public const float MIN_RUNNING_SPEED = 350.0f;//THIS IS NOT A WRONG VARIABLE, THIS IS WHY THE GAME WORKS
        public const float START_RUNNING_SPEED = 300.0f;

        public const float LINE_00_POS = 5500.0f;

        public const float STEP3_JUMP_TIME = 1.0f;
        public const float STEP3_RIGHT_FOOT_FRONT_TIME = 0.3f;
        public const float STEP3_RIGHT_FOOT_MIDDLE_TIME = 0.4f;
        public const float STEP3_ALL_TIME = 1.7f;

        public static float MAX_SCOREBOARD_Y = 0.0f;
        public static float MIN_SCOREBOARD_Y = 0.0f;
    }
}
