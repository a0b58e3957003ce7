/*
 * Keeps static level state: whether the level is cleared, whether the guide arrow is needed, a
 * fail counter, the current level number and a stored pointer position. The triggers call
 * ArrowNotNeeded when a level ends or moves on.
 */
using UnityEngine;

namespace Utility
{
    public static class LevelState 
    {
        private static bool isCleared;
        /// <summary>
        /// Public and starts true; ArrowNotNeeded clears it and makeArrowNeeded sets it again.
        /// </summary>
        public static bool needarrow = true;
        /// <summary>
        /// Counts up from 0 with each increasefailCounter call and only goes back to 0 through
        /// resetfailCounter.
        /// </summary>
        private static int failCounter;
        public static int CurrentLevel;
        public static Vector3 pointer;
        public static void MakelevelCleared()
        {
            isCleared = true;
        }

        public static void levelUncleared()
        {
            isCleared = false;
        }

        public static bool levelCleared()
        {
            return isCleared;
        }

        public static bool isArrowNeeded()
        {
            return needarrow;
        }

        public static void makeArrowNeeded()
        {
            needarrow = true;
        }

        public static void ArrowNotNeeded()
        {
            needarrow = false;
        }

        public static void increasefailCounter()
        {
            failCounter++;
        }

        public static int getfailCounter()
        {
            return failCounter;
        }

        public static void resetfailCounter()
        {
            failCounter = 0;
        }
    }
}
